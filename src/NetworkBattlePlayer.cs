using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The networked player object of an online duel: carries this player's id, deck and the cards it
/// picks each turn to the other side, where SceneMatching and SceneBattle read them from
/// /NetworkPlayer1 (the host's player) or /NetworkPlayer2 (the client's). The values reach the
/// server by Commands and both clients as SyncVars.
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
	/// 選択したカード: "front,rear;" a turn, in turn order (unit 0-3, -1 where the engine picks).
	/// </summary>
	[SyncVar]
	public string select_list;

	/// <summary>
	/// 自分のプレイヤー情報を設定
	/// </summary>
	public override void OnStartLocalPlayer()
	{
		CmdSetPlayer(Singleton<HttpConnectionManager>.Instance.GetMyNativeUserId(), GameManager.Instance.SelectedDeckNo);
	}

	[Command]
	void CmdSetPlayer(string id, int deck)
	{
		player_id = id;
		deck_id = deck;
	}

	/// <summary>
	/// このターンに選択したカードを追加
	/// </summary>
	[Command]
	public void CmdAddSelect(int front, int rear)
	{
		select_list += front + "," + rear + ";";
	}

	void Start()
	{
		name = (isServer == isLocalPlayer) ? "NetworkPlayer1" : "NetworkPlayer2";
	}
}
