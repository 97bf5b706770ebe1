/*
 * Fills one ranking row with a rank badge or text, score, title, level, name, an avatar loaded
 * from a URL, and an optional deck of four unit cards and one SP card whose details open on click.
 * SetPlayerInfo hides the avatar and the deck, so SetDeck must come after it for the deck to show.
 * Update starts the avatar fetch once SetAvatarUrl has stored a URL. OnEnable clears the request
 * flag while the avatar is still hidden, so re-enabling the row retries a load that was cut off
 * when the object was deactivated.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class RankingPlayerController : MonoBehaviour {
	public GameObject rank_1;
	public GameObject rank_2;
	public GameObject rank_3;
	public Text rank_text;
	public Text score_text;
	public Text player_title_text;
	public Text level_text;
	public Text name_text;
	public Image avatar_image;

	/// <summary>
	/// Set once a load has started, so Update does not start another one each frame.
	/// </summary>
	private bool isAvatarRequest = false;
	public GameObject deck;
	public Image unit1_i;
	public Image unit2_i;
	public Image unit3_i;
	public Image unit4_i;
	public Image sp_i;

	/// <summary>
	/// Kept by SetDeck so OnClick_dispCardInfo can open the matching card; indices 0 to 3 are the
	/// unit slots.
	/// </summary>
	public int[] unit_card_id;
	public int[] unit_card_level;
	public int sp_card_id;
	public int sp_card_level;

	private string avatar_url = string.Empty;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!isAvatarRequest) {
			if (avatar_url != string.Empty) {
				StartCoroutine (ImageLoad (avatar_url));
				isAvatarRequest = true;
			}
		}
	}

	public void SetPlayerInfo( int rank, long score, string player_title, int level, bool level_plus, string name ) {
		rank_1.SetActive (false);
		rank_2.SetActive (false);
		rank_3.SetActive (false);
		rank_text.text = string.Empty;

		// Ranks 1 to 3 use their badge objects; any other rank, including 0 or negatives, is
		// written as text.
		if (rank == 1) {
			rank_1.SetActive (true);
		} else if (rank == 2) {
			rank_2.SetActive (true);
		} else if (rank == 3) {
			rank_3.SetActive (true);
		} else {
			rank_text.text = string.Empty + rank + "位";
		}

		score_text.text = string.Empty + score;
		player_title_text.text = player_title;
		level_text.text = "Lv." + level;
		if( level_plus ) {
			level_text.text += "+";
		}
		name_text.text = name;
		avatar_image.enabled = false;




		deck.SetActive (false);
		
	}
	public void SetDeck( GameManager gameManagerComponent,
		int unit1_id, int unit2_id, int unit3_id, int unit4_id, int sp_id,
		int unit1_level, int unit2_level, int unit3_level, int unit4_level, int sp_level ) {
		deck.SetActive (true);

		unit_card_id = new int[4];
		unit_card_id [0] = unit1_id;
		unit_card_id [1] = unit2_id;
		unit_card_id [2] = unit3_id;
		unit_card_id [3] = unit4_id;
		sp_card_id = sp_id;

		unit_card_level = new int[4];
		unit_card_level [0] = unit1_level;
		unit_card_level [1] = unit2_level;
		unit_card_level [2] = unit3_level;
		unit_card_level [3] = unit4_level;
		sp_card_level = sp_level;

		// Sprites are looked up through GameUtil with the given GameManager.
		unit1_i.sprite = GameUtil.getUnitCardMSprite (gameManagerComponent,unit1_id);
		unit2_i.sprite = GameUtil.getUnitCardMSprite (gameManagerComponent,unit2_id);
		unit3_i.sprite = GameUtil.getUnitCardMSprite (gameManagerComponent,unit3_id);
		unit4_i.sprite = GameUtil.getUnitCardMSprite (gameManagerComponent,unit4_id);
		sp_i.sprite = GameUtil.getSpCardMSprite (gameManagerComponent,sp_id);
	}
	public void SetAvatarUrl( string url ) {
		avatar_url = url;
	}
	IEnumerator ImageLoad (string url)
	{
		// Only URLs containing http are fetched; otherwise the avatar stays hidden.
		if (url.IndexOf ("http") >= 0) {
			WWW www = new WWW (url);
			do {
				yield return www;
			} while (!www.isDone);
			if (www.error == null) {
				// Wraps the downloaded texture in a centred sprite at one pixel per unit; on a
				// download error nothing changes and the image stays disabled.
				avatar_image.sprite = Sprite.Create (
					www.texture, 
					new Rect (0, 0, www.texture.width, www.texture.height), 
					new Vector2 (0.5f, 0.5f),1f);
				avatar_image.enabled = true;
			}
		}
	}
	void OnEnable () {
		if (avatar_image.enabled == false) {
			isAvatarRequest = false;
		}
	}
	public void OnClick_dispCardInfo( int card_index ) {
		// Index 4 is the SP card; any other index is read from the unit arrays.
		if (card_index != 4) {
			GameObject detail = Instantiate (Resources.Load ("Prefab/UnitDetail", typeof(GameObject))) as GameObject;
			// The detail view is parented under a fixed path in the ranking scene's canvas, and
			// its position and size delta are zeroed relative to that parent.
			detail.transform.SetParent (this.transform.Find ("/SceneRankingMenu/uGUI/CanvasCardDetail/card_detail"));
			detail.transform.GetComponent<RectTransform> ().localPosition = Vector2.zero;
			detail.transform.GetComponent<RectTransform> ().sizeDelta = Vector2.zero;
			detail.GetComponent<UnitDetail> ().InitUnit (unit_card_id [card_index], 2, unit_card_level [card_index], false, true);
		} else {
			GameObject detail = Instantiate (Resources.Load ("Prefab/SPCardDetail", typeof(GameObject))) as GameObject;
			detail.transform.SetParent (this.transform.Find ("/SceneRankingMenu/uGUI/CanvasCardDetail/card_detail"));
			detail.transform.GetComponent<RectTransform> ().localPosition = Vector2.zero;
			detail.transform.GetComponent<RectTransform> ().sizeDelta = Vector2.zero;
			detail.GetComponent<SPCardDetail> ().InitSPCard (sp_card_id, 2, sp_card_level, false, true);
		}
	}
}
