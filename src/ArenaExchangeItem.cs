using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the arena point exchange, on the prefab "Prefab/ButtonArenaExchange", showing the
/// lineup entry index of the GameManager pvp_arena_point_exchange_lineup_info_* arrays. Name and
/// description come from the ArenaShopMasterData whose ArenaShopItemID is the lineup uniq id.
/// A tap goes through ScrollViewContentEX to MainFrame, which buys the entry.
/// </summary>
public class ArenaExchangeItem : MonoBehaviour {

	private int index;

	/// <summary>
	/// Shows lineup entry index; a sold-out entry can't be tapped.
	/// </summary>
	public void Initialize( int index ) {
		this.index = index;
		GameManager gameManagerComponent = GameManager.Instance;

		string title = string.Empty;
		string description = string.Empty;
		for(int i = 0; i < gameManagerComponent.ArenaShopMasterDataList.Length; i++) {
			if(gameManagerComponent.ArenaShopMasterDataList[i].ArenaShopItemID == gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_lineup_uniq_id[index]) {
				title = gameManagerComponent.ArenaShopMasterDataList[i].ArenaShopItemName;
				description = gameManagerComponent.ArenaShopMasterDataList[i].ArenaShopItemDescription;
				break;
			}
		}
		// MainFrame builds its purchase question from this Title text.
		transform.Find("Title").GetComponent<Text>().text = title;
		transform.Find("Description").GetComponent<Text>().text = description;
		transform.Find("Num").GetComponent<Text>().text = "x" + gameManagerComponent.pvp_arena_point_exchange_lineup_info_amount[index];
		transform.Find("Price").GetComponent<Text>().text = "価格：" + gameManagerComponent.pvp_arena_point_exchange_lineup_info_price[index] + "pt";

		// Limit type 0 means no limit, so no count is shown.
		if(gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_limit_type[index] == (int)PvpArenaPointExchangeLimitType.NONE) {
			transform.Find("Limit").gameObject.SetActive(false);
		} else {
			transform.Find("Limit").gameObject.SetActive(true);
			transform.Find("Limit").GetComponent<Text>().text = "残り" + gameManagerComponent.pvp_arena_point_exchange_lineup_info_remain_buyable_count[index] + "/" + gameManagerComponent.pvp_arena_point_exchange_lineup_info_total_buyable_count[index];
		}

		bool is_sold_out = gameManagerComponent.pvp_arena_point_exchange_lineup_info_sold_out_flag[index] == 1;
		transform.Find("SoldOut").gameObject.SetActive(is_sold_out);
		GetComponent<Button>().interactable = !is_sold_out;
	}

	/// <summary>
	/// Called by MainFrame once the server answered the purchase of this row. The lineup is not
	/// fetched again, so a successful purchase counts down the kept entry here; the last one
	/// marks it sold out.
	/// </summary>
	public void Buy() {
		GameManager gameManagerComponent = GameManager.Instance;
		if(Singleton<HttpConnectionManager>.Instance.IsConnectionSuccess()
		   && gameManagerComponent.pvp_arena_point_exchange_lineup_info_pvp_arena_point_exchange_limit_type[index] != (int)PvpArenaPointExchangeLimitType.NONE) {
			gameManagerComponent.pvp_arena_point_exchange_lineup_info_remain_buyable_count[index]--;
			if(gameManagerComponent.pvp_arena_point_exchange_lineup_info_remain_buyable_count[index] <= 0) {
				gameManagerComponent.pvp_arena_point_exchange_lineup_info_sold_out_flag[index] = 1;
			}
		}
		Initialize(index);
	}
}
