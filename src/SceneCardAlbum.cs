/*
 * Runs a card album screen with two views: a scrollable list of album categories built from
 * CardAlbumMasterDataList, and a nine-slot page of unit or SP cards for one category or for all
 * cards. Update initializes the scene once, then turns taps into raycasts and reacts by the hit
 * object's name. A category or "all" tap calls setAlbumPage, which counts the released cards to
 * get page_max and then calls setCard. setCard fills disp_card_id, have_disp_card and the nine
 * images for the current page, and the tap handler and page buttons read that state back. The mode
 * field records which view is open so the back button knows whether to return to the menu or leave
 * the scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;

public class SceneCardAlbum : SceneObject{

	public Image background_image;

	public GameObject AlbumMenu;
	public GameObject AlbumPage;

	public Text album_title;
	public Text album_page;

	/// <summary>
	/// Slot arrays indexed 0 to 8; setCard writes up to index 8, so each needs at least nine
	/// elements.
	/// </summary>
	public Image[] card_image;
	public Text[] card_no;

	public Image unit_button;
	public Image sp_button;

	public Sprite unit_on;
	public Sprite unit_off;
	public Sprite sp_on;
	public Sprite sp_off;

	/// <summary>
	/// 0 while the category menu is shown, 1 while a card page is shown; set by menu taps and read
	/// by ButtonActionBack.
	/// </summary>
	private int mode;
	/// <summary>
	/// While true, taps, the back button and the page buttons are ignored; the page buttons set it
	/// and clear it within the same call.
	/// </summary>
	private bool isConnectionWait;
	private GameObject MainMenu;
	/// <summary>
	/// Screen position at mouse-down, compared at mouse-up to tell a tap from a drag.
	/// </summary>
	Vector2 touchPosition0;

	/// <summary>
	/// Number of category entries built by setAlbumMenu; it bounds both the rebuild loop and the
	/// "albumMenu" name check.
	/// </summary>
	private int menu_num;
	private GameObject[] parts;
	/// <summary>
	/// -1 means all cards, otherwise an index into CardAlbumMasterDataList; kept so the unit/SP
	/// toggle can rebuild the same album.
	/// </summary>
	private int category_index;
	/// <summary>
	/// CategoryID used to filter cards, or -1 for no filter.
	/// </summary>
	private int category_id;
	private int category_card_num;
	private int page_max;
	private int page;
	/// <summary>
	/// 0 shows unit cards, 1 shows SP cards.
	/// </summary>
	private int card_type;

	/// <summary>
	/// Card ID in each of the nine slots of the current page, with -1 marking an empty slot that
	/// taps ignore.
	/// </summary>
	private int[] disp_card_id;
	/// <summary>
	/// Whether the player owns the card in each slot; it drives the dimming and is passed negated
	/// to the detail view.
	/// </summary>
	private bool[]	have_disp_card;

	/// <summary> 開始メソッド </summary>
	public override void Start(){
		base.Start ();
		this.background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_008");
		this.mainFrameComponent.SetHeaderDisp(true);
		this.mainFrameComponent.SetFooterDisp(false);
		criManagerComponent.PlayBGM("main_page");
	}

	/// <summary>初期化メソッド.</summary>
	protected override void initialize(){

		// カードの詳細
		this.gameObject.transform.Find("uGUI/CanvasCardDetail").GetComponent<Canvas> ().worldCamera = Camera.main;

		// フッター
		this.MainMenu = this.transform.Find("/MainFrame/uGUI/SubCanvas/Menu").gameObject;

		// アルバムメニュー作成
		this.setAlbumMenu ();

		// Nine entries, one per grid slot, matching the card1 to card9 object names checked in
		// Update.
		this.disp_card_id = new int[9];
		this.have_disp_card = new bool[9];

		// Starts on the category menu, which matches mode's default of 0.
		this.AlbumMenu.SetActive (true);
		this.AlbumPage.SetActive (false);

		base.initialize();	// 基底クラスの初期化を実行
	}

	/// <summary>更新メソッド.</summary>
	public void Update(){
		// The first Update call runs initialize and returns, so tap handling starts on the next
		// frame.
		if(!this.isInitialized){
			if( !this.isStartInitialize ){
				this.isStartInitialize = true;
				this.initialize();
				this.isInitialized = true;
			}
			return;
		}

		// すでに実行中は排他チェック
		if(this.isActive){
			// 通信中（排他中）は処理しない
			if(this.isConnectionWait){
				return;
			}

			// フッター表示中は処理しない
			if(this.MainMenu.activeSelf == true ){
				return;
			}

			// タッチ処理
			if (Input.GetMouseButtonDown(0)){
				// Remembers where the press began; the check below uses it at release.
				this.touchPosition0 = Input.mousePosition;
			}
			if (Input.GetMouseButtonUp(0)){
				// A release within 20 pixels of the press counts as a tap, so a 25 pixel scroll
				// drag opens nothing.
				float diff = Vector3.Distance(touchPosition0, Input.mousePosition);
				if (diff < 20) {
					Ray toWorldRay = Camera.main.ScreenPointToRay(Input.mousePosition);

					// Casts a 2D ray from the camera ray's origin along the x and y of its
					// direction, reaching up to 10000 units, to find the tapped collider.
					RaycastHit2D hit = Physics2D.Raycast(new Vector2(toWorldRay.origin.x, toWorldRay.origin.y), new Vector2(toWorldRay.direction.x, toWorldRay.direction.y), 10000);
					if ( hit.transform != null ){
						GameObject hitGameobj = hit.transform.gameObject;

						// カードタップ
						for( int i = 1; i <= 9; i++ ){
							if( hitGameobj.name == "card" + i ){
								if( this.disp_card_id[i-1] != -1 ){
									if( this.card_type == 0 ){
										// Each tap creates a new detail instance under card_detail
										// and zeroes its local position and sizeDelta.
										GameObject consumeObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/UnitDetail", typeof(GameObject)));
										consumeObj.transform.SetParent( this.transform.Find("uGUI/CanvasCardDetail/card_detail") );
										consumeObj.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
										consumeObj.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

										// The fourth argument is true when the card is not owned.
										consumeObj.GetComponent<UnitDetail>().InitUnit( this.disp_card_id[i-1], 2, 20, !this.have_disp_card[i-1], true );
									}else{
										GameObject consumeObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/SPCardDetail", typeof(GameObject)));
										consumeObj.transform.SetParent( this.transform.Find("uGUI/CanvasCardDetail/card_detail") );
										consumeObj.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
										consumeObj.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;

										consumeObj.GetComponent<SPCardDetail>().InitSPCard( this.disp_card_id[i-1], 2, 20, !this.have_disp_card[i-1], true );
									}

									this.criManagerComponent.PlaySE ("menu_kettei2");
								}
							}
						}

						// メニュータップ
						for( int i = 0; i < this.menu_num; i++ ){
							// A menu entry named albumMenu<i> opens category i, always starting on
							// unit cards.
							if(hitGameobj.name == "albumMenu" + i ){
								this.mode = 1;
								this.card_type = 0;
								this.setAlbumPage(i);

								AlbumMenu.SetActive(false);
								AlbumPage.SetActive(true);
								this.unit_button.sprite = this.unit_on;
								this.sp_button.sprite = this.sp_off;
								this.criManagerComponent.PlaySE ("menu_kettei");
							}
						}

						// 全てのカード
						if(hitGameobj.name == "all" ){
							this.mode = 1;
							this.card_type = 0;
							// -1 selects the all-cards album in setAlbumPage.
							this.setAlbumPage(-1);

							AlbumMenu.SetActive(false);
							AlbumPage.SetActive(true);
							this.unit_button.sprite = this.unit_on;
							this.sp_button.sprite = this.sp_off;
							this.criManagerComponent.PlaySE ("menu_kettei");
						}

						// ユニット
						if(hitGameobj.name == "select_unit" ){
							this.card_type = 0;
							// Rebuilds the same album as units, which also resets the view to page
							// 1.
							this.setAlbumPage(this.category_index);

							this.unit_button.sprite = this.unit_on;
							this.sp_button.sprite = this.sp_off;
							this.criManagerComponent.PlaySE ("menu_kettei2");
						}

						// ＳＰカード
						if(hitGameobj.name == "select_sp" ){
							this.card_type = 1;
							// Same as the unit toggle but for SP cards, also going back to page 1.
							this.setAlbumPage(this.category_index);

							this.unit_button.sprite = this.unit_off;
							this.sp_button.sprite = this.sp_on;
							this.criManagerComponent.PlaySE ("menu_kettei2");
						}
					}
				}
			}
		}
	}

	/// <summary>戻るボタン：アクション.</summary>
	public override void ButtonActionBack(){
		// 通信中（排他中）は処理しない
		if(this.isConnectionWait){
			return ;
		}

		// From a card page, back returns to the category menu; from the menu it moves on to
		// SceneCardTop.
		if (mode == 1){
			this.AlbumPage.SetActive(false);
			this.AlbumMenu.SetActive(true);
			mode = 0;
		}else{
			this.sceneControllerComponent.SetNextSceneName("SceneCardTop");
		}
		this.criManagerComponent.PlaySE ("menu_kettei2");
	}


	/// <summary> シーンオブジェクトの有効化イベント </summary>
	public override void SceneEnable(){
		base.SceneEnable ();
	}

	/// <summary> シーンオブジェクトの無効化イベント </summary>
	public override void SceneDisable(){
		base.SceneDisable ();
	}

	/// <summary>
	/// アルバムメニュー
	/// </summary>
	private void setAlbumMenu(){
		// メニュー作成済みの場合は破棄
		for (int i = 0; i < this.menu_num; i++) {
			// Destroys any entries from an earlier build; on the first call menu_num is still 0,
			// so parts is never read.
			Destroy (this.parts[i],0);
		}

		// One entry per record in CardAlbumMasterDataList.
		this.menu_num = this.gameManagerComponent.CardAlbumMasterDataList.Length;

		this.parts = new GameObject[this.menu_num];
		for (int i = 0; i < this.menu_num; i++) {
			this.parts[i] = (GameObject)Instantiate (Resources.Load ("Prefab/AlbumMenuParts", typeof(GameObject)));
			this.parts[i].transform.parent = this.transform.Find("uGUI/Canvas/album_menu/ScrollView/Viewport/Content");
			// Each entry sits 145 units below the last: entry 0 at y -75 and entry 2 at y -365.
			this.parts[i].transform.localPosition = new Vector3 (300,-75-(145*i), -1);
			this.parts[i].name = "albumMenu" + i;
			this.parts[i].GetComponent<Image>().sprite = ResourceDownloadManager.GetSpriteFromAssetBundle( "cardalbum", this.gameManagerComponent.CardAlbumMasterDataList[i].CategoryFileName );
		}

		// The content height of 145 per entry matches that spacing so the scroll range covers
		// every entry.
		this.transform.Find ("uGUI/Canvas/album_menu/ScrollView/Viewport/Content").GetComponent<RectTransform> ().sizeDelta = new Vector2 (640, 145*this.menu_num);
		// A value of 1 scrolls the list to the top.
		this.transform.Find ("uGUI/Canvas/album_menu/ScrollView").GetComponent<ScrollRect> ().verticalNormalizedPosition = 1;
	}

	/// <summary>
	/// アルバムのページのセット
	/// </summary>
	private void setAlbumPage( int index ){
		// Stored before anything else so the unit/SP toggle can call this again with the same
		// album.
		this.category_index = index;

		if(index >= 0 ){
			this.album_title.text = this.gameManagerComponent.CardAlbumMasterDataList[index].CategoryName;
			this.category_id = this.gameManagerComponent.CardAlbumMasterDataList[index].CategoryID;
		}else{
			// The all-cards album uses a fixed title and category_id -1, which turns off category
			// filtering below.
			this.album_title.text = "全てのカード";
			this.category_id = -1;
		}


	
		// 総ページ数取得
		this.category_card_num = 0;
		this.page = 1;
		// Counts only released cards of the current type that match category_id, or every released
		// card when it is -1; setCard must use the same filter so its running count matches this
		// total.
		if( this.card_type == 0 ){	//カードタイプユニット
			if( this.category_id != -1 ){	// カテゴリあり
				for (int i = 0; i < this.gameManagerComponent.UnitMasterDataList.Length; i++) {
					if(this.category_id == this.gameManagerComponent.UnitMasterDataList[i].CardAlbumCategory){
						// 配信前の場合は表示しない
						if(this.gameManagerComponent.UnitMasterDataList[i].IsRelease == false){
							continue;
						}
						this.category_card_num++;
					}
				}
			}else{
				for (int i = 0; i < this.gameManagerComponent.UnitMasterDataList.Length; i++) {
					// 配信前の場合は表示しない
					if(this.gameManagerComponent.UnitMasterDataList[i].IsRelease == false){
						continue;
					}
					this.category_card_num++;
				}
			}
		}else{	// カードタイプＳＰ
			if( this.category_id != -1 ){	// カテゴリあり
				for (int i = 0; i < this.gameManagerComponent.SPCardMasterDataList.Length; i++) {
					if(this.category_id == this.gameManagerComponent.SPCardMasterDataList[i].CardAlbumCategory){
						// 配信前の場合は表示しない
						if(this.gameManagerComponent.SPCardMasterDataList[i].IsRelease == false){
							continue;
						}
						this.category_card_num++;
					}
				}
			}else{
				for (int i = 0; i < this.gameManagerComponent.SPCardMasterDataList.Length; i++) {
					// 配信前の場合は表示しない
					if(this.gameManagerComponent.SPCardMasterDataList[i].IsRelease == false){
						continue;
					}
					this.category_card_num++;
				}
			}
		}
		// Ceiling division by nine: 10 cards gives 9/9+1 = 2 pages, 9 cards gives 1, and 0 cards
		// gives -1/9+1 = 1 because integer division truncates toward zero.
		this.page_max = (this.category_card_num - 1)/9 + 1;
		if( this.page_max <= 0 ){
			this.page_max = 1;
		}

		this.page = 1;

		// Draws page 1 of the newly selected album.
		this.setCard();
	}

	/// <summary>
	/// カードの表示
	/// </summary>
	private void setCard(){
		// 表示データの初期化
		for( int i = 0; i < 9; i++ ){
			// Clears every slot so cards from the previous page or album can't remain.
			this.disp_card_id[i] = -1;
			this.have_disp_card[i] = false;
		}

		// c counts the released cards that pass the filter, in list order, independent of the list
		// index i.
		int c = 0;

		if( this.card_type == 0 ){	//カードタイプユニット
			if( this.category_id != -1 ){	// カテゴリあり
				for (int i = 0; i < this.gameManagerComponent.UnitMasterDataList.Length; i++) {
					if(this.category_id == this.gameManagerComponent.UnitMasterDataList[i].CardAlbumCategory){
						// 配信前の場合は表示しない
						if(this.gameManagerComponent.UnitMasterDataList[i].IsRelease == false){
							continue;
						}
						// Only cards whose count falls in this page's window are placed, at slot
						// c-(page-1)*9; on page 2, counts 9 to 17 fill slots 0 to 8.
						if( c >= ((this.page-1)*9) && c < (this.page*9) ){
							this.disp_card_id[c-((this.page-1)*9)] = this.gameManagerComponent.UnitMasterDataList[i].Identification;

							this.card_image[c-((this.page-1)*9)].sprite = GameUtil.getUnitCardMSprite( gameManagerComponent, this.gameManagerComponent.UnitMasterDataList[i].Identification );
							this.card_image[c-((this.page-1)*9)].enabled = true;
							// The label is "U" plus the ID padded to four digits, so ID 37 shows
							// as "U0037".
							this.card_no[c-((this.page-1)*9)].text = "U" + this.gameManagerComponent.UnitMasterDataList[i].Identification.ToString("D4");


							// Scans the owned unit ID list and stops at the first match; an owned
							// card gets full color.
							for( int j = 0; j < this.gameManagerComponent.unit_info_unit_id.Length; j++ ){
								if( this.gameManagerComponent.UnitMasterDataList[i].Identification == this.gameManagerComponent.unit_info_unit_id[j] ){
									this.have_disp_card[c-((this.page-1)*9)] = true;
									this.card_image[c-((this.page-1)*9)].color = new Color(1.0f,1.0f,1.0f);
									break;
								}
							}
						}
						// Incremented for every matching released card, even one outside the page,
						// so the window offset stays correct.
						c++;
					}
				}
			}else{
				for (int i = 0; i < this.gameManagerComponent.UnitMasterDataList.Length; i++) {
					// 配信前の場合は表示しない
					if(this.gameManagerComponent.UnitMasterDataList[i].IsRelease == false){
						continue;
					}
					if( c >= ((this.page-1)*9) && c < (this.page*9) ){
						this.disp_card_id[c-((this.page-1)*9)] = this.gameManagerComponent.UnitMasterDataList[i].Identification;

						this.card_image[c-((this.page-1)*9)].sprite = GameUtil.getUnitCardMSprite( gameManagerComponent, this.gameManagerComponent.UnitMasterDataList[i].Identification );
						this.card_image[c-((this.page-1)*9)].enabled = true;
						this.card_no[c-((this.page-1)*9)].text = "U" + this.gameManagerComponent.UnitMasterDataList[i].Identification.ToString("D4");

						for( int j = 0; j < this.gameManagerComponent.unit_info_unit_id.Length; j++ ){
							if( this.gameManagerComponent.UnitMasterDataList[i].Identification == this.gameManagerComponent.unit_info_unit_id[j] ){
								this.have_disp_card[c-((this.page-1)*9)] = true;
								this.card_image[c-((this.page-1)*9)].color = new Color(1.0f,1.0f,1.0f);
								break;
							}
						}
					}
						c++;
				}
			}
		}else{
			if( this.category_id != -1 ){	// カテゴリあり
				for (int i = 0; i < this.gameManagerComponent.SPCardMasterDataList.Length; i++) {
					if(this.category_id == this.gameManagerComponent.SPCardMasterDataList[i].CardAlbumCategory){
						// 配信前の場合は表示しない
						if(this.gameManagerComponent.SPCardMasterDataList[i].IsRelease == false){
							continue;
						}
						if( c >= ((this.page-1)*9) && c < (this.page*9) ){
							this.disp_card_id[c-((this.page-1)*9)] = this.gameManagerComponent.SPCardMasterDataList[i].Identification;

							// SP cards use the SP sprite lookup, the "S" prefix and the owned list
							// sp_info_sp_id, but follow the same window logic as units.
							this.card_image[c-((this.page-1)*9)].sprite = GameUtil.getSpCardMSprite( gameManagerComponent, this.gameManagerComponent.SPCardMasterDataList[i].Identification );
							this.card_image[c-((this.page-1)*9)].enabled = true;
							this.card_no[c-((this.page-1)*9)].text = "S" + this.gameManagerComponent.SPCardMasterDataList[i].Identification.ToString("D4");


							for( int j = 0; j < this.gameManagerComponent.sp_info_sp_id.Length; j++ ){
								if( this.gameManagerComponent.SPCardMasterDataList[i].Identification == this.gameManagerComponent.sp_info_sp_id[j] ){
									this.have_disp_card[c-((this.page-1)*9)] = true;
									this.card_image[c-((this.page-1)*9)].color = new Color(1.0f,1.0f,1.0f);
									break;
								}
							}
						}
						c++;
					}
				}
			}else{
				for (int i = 0; i < this.gameManagerComponent.SPCardMasterDataList.Length; i++) {
					// 配信前の場合は表示しない
					if(this.gameManagerComponent.SPCardMasterDataList[i].IsRelease == false){
						continue;
					}
					if( c >= ((this.page-1)*9) && c < (this.page*9) ){
						this.disp_card_id[c-((this.page-1)*9)] = this.gameManagerComponent.SPCardMasterDataList[i].Identification;

						this.card_image[c-((this.page-1)*9)].sprite = GameUtil.getSpCardMSprite( gameManagerComponent, this.gameManagerComponent.SPCardMasterDataList[i].Identification );
						this.card_image[c-((this.page-1)*9)].enabled = true;
						this.card_no[c-((this.page-1)*9)].text = "S" + this.gameManagerComponent.SPCardMasterDataList[i].Identification.ToString("D4");


						for( int j = 0; j < this.gameManagerComponent.sp_info_sp_id.Length; j++ ){
							if( this.gameManagerComponent.SPCardMasterDataList[i].Identification == this.gameManagerComponent.sp_info_sp_id[j] ){
								this.have_disp_card[c-((this.page-1)*9)] = true;
								this.card_image[c-((this.page-1)*9)].color = new Color(1.0f,1.0f,1.0f);
								break;
							}
						}
					}
					c++;
				}
			}
		}

		// 所持していない場合は表示を変える
		for (int i = 0; i < 9; i++) {
			// Slots past the last card on the final page are hidden and their labels cleared.
			if(this.disp_card_id[i] == -1){
				this.card_image[i].enabled = false;
				this.card_no[i].text = "";
			}
			if(this.have_disp_card[i] == false){
				// Unowned cards, and the empty slots too, are tinted half-grey; owned slots were
				// set to white above, so neither state carries over from an earlier page.
				this.card_image[i].color = new Color(0.5f,0.5f,0.5f);
			}
		}

		// ページセット
		this.album_page.text = page + " / " + this.page_max;
	}

	/// <summary>
	/// アルバム画像：右
	/// </summary>
	public void OnClick_right(){
		// 通信中は処理しない
		if(this.isConnectionWait){
			return ;
		}
		// Set for the length of the call so a second page tap can't run setCard on top of this
		// one.
		this.isConnectionWait = true;

		this.page++;
		// Moving past the last page wraps to page 1.
		if( this.page > this.page_max ){
			this.page = 1;
		}
		this.setCard();
		this.criManagerComponent.PlaySE ("menu_select");

		this.isConnectionWait = false;
	}
	/// <summary>
	/// アルバム画像：左
	/// </summary>
	public void OnClick_left(){
		// 通信中は処理しない
		if(this.isConnectionWait){
			return ;
		}
		this.isConnectionWait = true;

		this.page--;
		// Moving before page 1 wraps to the last page.
		if( this.page < 1 ){
			this.page = this.page_max;
		}
		this.setCard();
		this.criManagerComponent.PlaySE ("menu_select");

		this.isConnectionWait = false;
	}
}
