using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// The networked player object of an online duel: carries this player's id and deck to the other
/// side, where SceneMatching reads them from /NetworkPlayer1 or /NetworkPlayer2.
/// </summary>
public class NetworkBattlePlayer : MonoBehaviour {

	public string player_id;
	public int deck_id;
}
