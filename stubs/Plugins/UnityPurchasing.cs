// Stand-in for Unity IAP (UnityEngine.Purchasing, UnityEngine.Purchasing.Extension): a billing service that answers every purchase unpaid; only a test's own call to UnityPurchasing.PayNextPurchaseForTest makes one succeed.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable
	}

	public enum PurchaseProcessingResult
	{
		Complete,
		Pending
	}

	public enum PurchaseFailureReason
	{
		UserCancelled,
		PaymentDeclined
	}

	public enum InitializationFailureReason
	{
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		internal ProductDefinition(string id)
		{
			this.id = id;
			this.storeSpecificId = id;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }

		/// <summary>
		/// The store's receipt of a paid purchase, else null.
		/// </summary>
		public string receipt { get; internal set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			this.availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		private List<Product> products;

		internal ProductCollection(List<Product> products)
		{
			this.products = products;
		}

		public Product WithID(string id)
		{
			return products.Find(product => product.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct)
		{
			this.purchasedProduct = purchasedProduct;
		}
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
	}

	public interface IExtensionProvider
	{
	}

	public interface IGooglePlayConfiguration
	{
		void SetPublicKey(string key);
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal List<string> productIds = new List<string>();

		public static ConfigurationBuilder Instance(IPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			productIds.Add(id);
			return this;
		}

		public T Configure<T>()
		{
			// Returns the Google Play configuration whatever T is asked for, so any other T throws
			// InvalidCastException, unlike Unity IAP, which returns the store extension of that
			// type.
			return (T)(object)new GooglePlayConfiguration();
		}

		private class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			public void SetPublicKey(string key)
			{
			}
		}
	}

	/// <summary>
	/// Starts the store. It is ready at once with every product asked for; a purchase is declined
	/// unless PayNextPurchaseForTest was called before it.
	/// </summary>
	public static class UnityPurchasing
	{
		private static bool payNextPurchase;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			List<Product> products = new List<Product>();
			foreach (string id in builder.productIds)
			{
				products.Add(new Product(new ProductDefinition(id)));
			}
			StoreController controller = new StoreController(listener, new ProductCollection(products));
			// Reports success at once, before Initialize returns, while Unity IAP initializes
			// asynchronously and may report failure instead.
			listener.OnInitialized(controller, controller);
		}

		/// <summary>
		/// For tests only: the next InitiatePurchase is paid and handed to ProcessPurchase with a
		/// receipt instead of failing.
		/// </summary>
		public static void PayNextPurchaseForTest()
		{
			payNextPurchase = true;
		}

		internal static bool TakePayNextPurchase()
		{
			bool paid = payNextPurchase;
			payNextPurchase = false;
			return paid;
		}
	}

	internal class StoreController : IStoreController, IExtensionProvider
	{
		private IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal StoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public void InitiatePurchase(Product product)
		{
			if (!UnityPurchasing.TakePayNextPurchase())
			{
				Debug.Log("IAP: purchase of " + product.definition.id + " not paid");
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			Debug.Log("IAP: purchase of " + product.definition.id + " paid");
			product.receipt = makeReceipt(product);
			// The returned result is ignored, whereas Unity IAP keeps a Pending purchase open
			// until ConfirmPendingPurchase; here confirming only logs.
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		public void ConfirmPendingPurchase(Product product)
		{
			Debug.Log("IAP: purchase of " + product.definition.id + " confirmed");
		}

		/// <summary>
		/// A Google Play receipt: {"Store", "TransactionID", "Payload"}, the payload holding the
		/// purchase "json" and its "signature" as strings.
		/// </summary>
		private static string makeReceipt(Product product)
		{
			string transactionId = Guid.NewGuid().ToString("N");
			string purchaseJson = JsonSerializer.Serialize(new Dictionary<string, object> {
				{ "orderId", "GPA." + transactionId },
				{ "productId", product.definition.storeSpecificId },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
				{ "purchaseState", 0 },
				{ "purchaseToken", transactionId },
			});
			string payload = JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "json", purchaseJson },
				{ "signature", "TEST-SIGNATURE" },
			});
			return JsonSerializer.Serialize(new Dictionary<string, string> {
				{ "Store", "GooglePlay" },
				{ "TransactionID", transactionId },
				{ "Payload", payload },
			});
		}
	}
}

namespace UnityEngine.Purchasing.Extension
{
	public interface IPurchasingModule
	{
	}
}
