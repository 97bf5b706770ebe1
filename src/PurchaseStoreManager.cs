/*
 * Sets up Unity IAP with consumable product ids, starts purchases and receives the store's
 * callbacks through IStoreListener. Initialize must come first. Purchases can start only after
 * OnInitialized stores the controller, and their outcome arrives later in ProcessPurchase or
 * OnPurchaseFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class PurchaseStoreManager : MonoBehaviour, IStoreListener
{
    private bool isInitializeStarted = false;
    private bool isInitialized = false;
    
    /// <summary>
    /// These are static, so one initialization's controller is shared by every instance, while the
    /// two flags above are per instance.
    /// </summary>
    private static IStoreController			iStoreControllerComponent = null;
    private static IExtensionProvider		iExtensionProviderComponent = null;
    
    /// <summary>
    /// Initialize does not fill this list. PurchaseCurrency(int) and ProcessPurchase read only this
    /// list, so it must match the ids registered there.
    /// </summary>
    public static string[] ProductIDList = null;

    public void Initialize(string[] productID)
    {
        // Both flags block repeat calls. After OnInitializeFailed the started flag stays set, so
        // this instance cannot start again.
        if( isInitializeStarted == false && isInitialized == false )
        {
            isInitializeStarted = true;
            
            ConfigurationBuilder builder = ConfigurationBuilder.Instance( StandardPurchasingModule.Instance() ); 
			for( int i = 0; i < productID.Length; i++ )
            {
                builder.AddProduct( productID[ i ], ProductType.Consumable );
            }

            UnityPurchasing.Initialize( this, builder );
        }
    }

    public bool IsInitialized()
    {
        return isInitialized;
    }

    public bool PurchaseCurrency(int index)
    {
        bool isProcessStarted = false;
        
        if( iStoreControllerComponent != null &&
            ProductIDList != null &&
            0 <= index && index < ProductIDList.Length )
        {
            isProcessStarted = PurchaseCurrency( ProductIDList[index] );
        }
        
        return isProcessStarted;
    }
    
    /// <summary>
    /// A true result only means the store's purchase flow began. WithID gives null for an id not
    /// registered at initialization, and products not available to purchase are refused.
    /// </summary>
    public bool PurchaseCurrency(string productID)
    {
        bool isProcessStarted = false;
        
        if( iStoreControllerComponent != null )
        {
            Product product = iStoreControllerComponent.products.WithID( productID );
            
            if( product != null && product.availableToPurchase )
            {
                 iStoreControllerComponent.InitiatePurchase(product);
                 isProcessStarted = true;
            }
        }	
        
        return isProcessStarted;
    }
    
    public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
    {
        // Store references
        iStoreControllerComponent = controller;
        iExtensionProviderComponent = extensions;
        
        isInitialized = true;
    }
    
    public void OnInitializeFailed (InitializationFailureReason error)
    {
        Debug.Log( "OnInitializeFailed( " + error + " )" );
    }
    
    /// <summary>
    /// Only logs the index of the exactly matching id. Returning Complete tells Unity IAP the
    /// transaction is finished, so it is not delivered again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
    {
        if( ProductIDList != null )
        {
            for( int i = 0; i < ProductIDList.Length; i++ )
            {
                if( String.Equals( args.purchasedProduct.definition.id, ProductIDList[ i ], StringComparison.Ordinal ) )
                {
                    Debug.Log( "ProductIDList["+i+"] = "+ProductIDList[ i ] );
                    break;
                }
            }
        }
        return PurchaseProcessingResult.Complete
                ;
    }
    
    public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log (string.Format ("OnPurchaseFailed( '{0}', {1} )",
		                          product.definition.storeSpecificId, failureReason
		                          ));
    }
}
