using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Detail of one unit card, on the prefab "Prefab/UnitDetail". mode 1 shows the player's own card
/// of that id, with its level and stats; mode 2, or a card the player does not have, shows the
/// master data raised to the given level (at least 1). As a popup it also shows the large
/// illustration and a close button; otherwise only the texts, for a screen's text area.
/// </summary>
public class UnitDetail : MonoBehaviour {

	public void InitUnit( long unit_id, int mode, int level, bool is_not_have, bool is_popup ) {
		GameManager gameManagerComponent = GameManager.Instance;
		int id = (int)unit_id;
		UnitMasterData unit_master_data = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, id)];

		int unit_index = -1;
		if(mode == 1) {
			for(int i = 0; i < gameManagerComponent.unit_info_unit_id.Length; i++) {
				if(gameManagerComponent.unit_info_unit_id[i] == id) {
					unit_index = i;
					break;
				}
			}
		}

		int disp_level;
		int hp;
		int front_attack;
		int back_attack;
		int speed;
		if(unit_index != -1) {
			disp_level = gameManagerComponent.unit_info_level[unit_index];
			hp = gameManagerComponent.unit_info_hp[unit_index];
			front_attack = gameManagerComponent.unit_info_front_atp[unit_index];
			back_attack = gameManagerComponent.unit_info_rear_atp[unit_index];
			speed = gameManagerComponent.unit_info_agility[unit_index];
		} else {
			// GetUnitUpParam kinds: 0 hp, 1 front attack, 2 back attack, 3 speed.
			disp_level = Mathf.Max(1, level);
			hp = unit_master_data.HP + GameUtil.GetUnitUpParam(1, disp_level, unit_master_data.LevelupType, 0);
			front_attack = unit_master_data.FrontAttack + GameUtil.GetUnitUpParam(1, disp_level, unit_master_data.LevelupType, 1);
			back_attack = unit_master_data.RearAttack + GameUtil.GetUnitUpParam(1, disp_level, unit_master_data.LevelupType, 2);
			speed = unit_master_data.Speed + GameUtil.GetUnitUpParam(1, disp_level, unit_master_data.LevelupType, 3);
		}

		transform.Find("cardName/Text").GetComponent<Text>().text = unit_master_data.Name;
		transform.Find("cardNo/Text").GetComponent<Text>().text = "U" + id.ToString("D4");
		transform.Find("rarity/Text").GetComponent<Text>().text = new string('★', unit_master_data.Rarity);
		transform.Find("series/Text").GetComponent<Text>().text = unit_master_data.SeriesName;
		transform.Find("levelBack/Text").GetComponent<Text>().text = "Lv." + disp_level;
		transform.Find("hp/Text").GetComponent<Text>().text = "" + hp;
		transform.Find("frontAttack/Text").GetComponent<Text>().text = "" + front_attack;
		transform.Find("backAttack/Text").GetComponent<Text>().text = "" + back_attack;
		transform.Find("speed/Text").GetComponent<Text>().text = "" + speed;
		for(int i = 0; i < 3; i++) {
			transform.Find("zokuseiBack/Zokusei" + i).gameObject.SetActive(i == unit_master_data.AttributeType);
		}
		for(int i = 0; i < 6; i++) {
			transform.Find("shuzokuBack/Shuzoku" + i).gameObject.SetActive(i == unit_master_data.RaceType);
		}
		transform.Find("point_base/abilityName/Text").GetComponent<Text>().text = unit_master_data.SpecialAttackName;
		transform.Find("point_base/abilityText/Text").GetComponent<Text>().text = unit_master_data.SpecialAttackText;
		transform.Find("flavorText/Text").GetComponent<Text>().text = unit_master_data.FlavorText;
		transform.Find("illustrator/Text").GetComponent<Text>().text = unit_master_data.IllustratorName;

		// A card the player does not have is dimmed, as in the album.
		Image card_image = transform.Find("card").GetComponent<Image>();
		card_image.sprite = GameUtil.getUnitCardLSprite(gameManagerComponent, id);
		card_image.color = is_not_have ? new Color(0.5f,0.5f,0.5f) : new Color(1.0f,1.0f,1.0f);
		card_image.gameObject.SetActive(is_popup);
		transform.Find("ButtonClose").gameObject.SetActive(is_popup);
	}

	public void ButtonActionClose() {
		GameObject.Find("/MainFrame").GetComponentInChildren<CRIManager>().PlaySE("menu_kettei2");
		Destroy(gameObject);
	}
}
