// Stand-in for UNET (UnityEngine.Networking, its matchmaker UnityEngine.Networking.Match, UnityEngine.Network): for now only a compiling skeleton; it connects nobody.
using System;
using System.Collections.Generic;
using UnityEngine.Networking.Match;

namespace UnityEngine
{
	/// <summary>
	/// The legacy network interface; only this device's address.
	/// </summary>
	public static class Network
	{
		public static NetworkPlayer player
		{
			get { return new NetworkPlayer(); }
		}
	}

	public struct NetworkPlayer
	{
		public string ipAddress
		{
			get { return "127.0.0.1"; }
		}
	}
}

namespace UnityEngine.Networking
{
	public class NetworkMessage
	{
	}

	/// <summary>
	/// The network session of this client.
	/// </summary>
	public class NetworkManager : MonoBehaviour
	{
		public static NetworkManager singleton;

		public string networkAddress = "localhost";
		public int networkPort = 7777;

		private void Awake()
		{
			singleton = this;
		}

		public void StartHost()
		{
		}

		public void StartClient()
		{
		}

		public void StopHost()
		{
		}

		public void StopClient()
		{
		}

		public virtual void OnMatchCreate(bool success, string extendedInfo, MatchInfo matchInfo)
		{
		}

		public virtual void OnMatchList(bool success, string extendedInfo, List<MatchInfoSnapshot> matchList)
		{
		}

		public virtual void OnMatchJoined(bool success, string extendedInfo, MatchInfo matchInfo)
		{
		}
	}
}

namespace UnityEngine.Networking.Match
{
	public class MatchInfo
	{
	}

	public class MatchInfoSnapshot
	{
		public ulong networkId { get; private set; }
		public string name { get; private set; }
	}

	/// <summary>
	/// The matchmaker client. Its requests are not answered yet.
	/// </summary>
	public class NetworkMatch : MonoBehaviour
	{
		public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

		public Uri baseUri;

		public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
		{
		}

		public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
		}

		public void JoinMatch(ulong netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
		{
		}
	}
}
