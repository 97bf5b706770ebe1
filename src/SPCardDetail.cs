using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Detail of one SP card, on the prefab "Prefab/SPCardDetail". mode 1 shows the player's own card
/// of that id at its level; mode 2, or a card the player does not have, shows it at the given
/// level (at least 1). The ability text is the level's entry of GameUtil.SPECIAL_ATTACK_TEXT
/// (SPCardLevelMasterData). As a popup it also shows the large illustration and a close button;
/// otherwise only the texts.
/// </summary>
public class SPCardDetail : MonoBehaviour {

	public void InitSPCard( long sp_id, int mode, int level, bool is_not_have, bool is_popup ) {
		GameManager gameManagerComponent = GameManager.Instance;
		int id = (int)sp_id;
		SPCardMasterData sp_master_data = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, id)];

		int disp_level = Mathf.Max(1, level);
		if(mode == 1) {
			for(int i = 0; i < gameManagerComponent.sp_info_sp_id.Length; i++) {
				if(gameManagerComponent.sp_info_sp_id[i] == id) {
					disp_level = gameManagerComponent.sp_info_level[i];
					break;
				}
			}
		}

		transform.Find("cardName/Text").GetComponent<Text>().text = sp_master_data.Name;
		transform.Find("cardNo/Text").GetComponent<Text>().text = "S" + id.ToString("D4");
		transform.Find("rarity/Text").GetComponent<Text>().text = new string('★', sp_master_data.Rarity);
		transform.Find("levelBack/Text").GetComponent<Text>().text = "Lv." + disp_level;
		transform.Find("cp/Text").GetComponent<Text>().text = "チャージ " + sp_master_data.NeedCP;
		// SP text table is indexed [sp_id-1, level-1]; a level past the table shows its last entry.
		int text_level = Mathf.Min(disp_level, GameUtil.SPECIAL_ATTACK_TEXT.GetLength(1));
		transform.Find("point_base/abilityText/Text").GetComponent<Text>().text = GameUtil.SPECIAL_ATTACK_TEXT[id - 1, text_level - 1];
		transform.Find("flavorText/Text").GetComponent<Text>().text = sp_master_data.FlavorText;
		transform.Find("illustrator/Text").GetComponent<Text>().text = sp_master_data.IllustratorName;

		// A card the player does not have is dimmed, as in the album.
		Image card_image = transform.Find("card").GetComponent<Image>();
		card_image.sprite = GameUtil.getSpCardLSprite(gameManagerComponent, id);
		card_image.color = is_not_have ? new Color(0.5f,0.5f,0.5f) : new Color(1.0f,1.0f,1.0f);
		card_image.gameObject.SetActive(is_popup);
		transform.Find("ButtonClose").gameObject.SetActive(is_popup);
	}

	public void ButtonActionClose() {
		GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>().PlaySE("menu_kettei2");
		Destroy(gameObject);
	}
}
