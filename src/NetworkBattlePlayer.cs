using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The networked player object of an online duel: carries this player's id and deck to the other
/// side, where SceneMatching reads them from /NetworkPlayer1 (the host's player) or
/// /NetworkPlayer2 (the client's).
/// </summary>
public class NetworkBattlePlayer : NetworkBehaviour {

	/// <summary>
	/// プレイヤーID
	/// </summary>
	[SyncVar]
	public string player_id;

	/// <summary>
	/// デッキID
	/// </summary>
	[SyncVar]
	public int deck_id;

	/// <summary>
	/// 自分のプレイヤー情報を設定
	/// </summary>
	public override void OnStartLocalPlayer()
	{
		player_id = Singleton<HttpConnectionManager>.Instance.GetMyNativeUserId();
		deck_id = GameManager.Instance.SelectedDeckNo;
	}

	void Start()
	{
		name = (isServer == isLocalPlayer) ? "NetworkPlayer1" : "NetworkPlayer2";
	}
}
