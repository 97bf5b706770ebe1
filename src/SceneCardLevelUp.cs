/*
 * Runs a card screen with two working modes. In mode 0 the player picks an owned unit or SP card
 * from a scrolling list and spends enhancement points on it with hold-to-accelerate plus and minus
 * buttons, and the screen previews the new level, exp bars and stat gains. In mode 1 the same list
 * fills the four unit slots and one SP slot of the shown deck. Update polls the mouse each frame,
 * raycasts 2D colliders and dispatches on the hit object's name, while the public OnClick handlers
 * serve UI buttons. Server requests finish in callbacks that clear isConnectionWait, which blocks
 * input until then.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The manager references (gameManagerComponent, criManagerComponent,
/// httpConnectionManagerComponent, sceneControllerComponent, mainFrameComponent) and the isActive,
/// isInitialized and isStartInitialize flags are used here without being declared, so they come
/// from SceneObject.
/// </summary>
public class SceneCardLevelUp : SceneObject
{
	public Image	background_image;

	/// <summary>
	/// title_0 is shown in mode 0 and title_1 in mode 1; setMode switches them, and mode 2 hides
	/// both.
	/// </summary>
	public GameObject	title_0;
	public GameObject	title_1;

	//詳細表示
	public GameObject	level_back;
	/// <summary>
	/// These four stat rows slide in and out in dispCardDetail only when a unit card is selected
	/// (select_card_type 0); SP cards have no such rows.
	/// </summary>
	public GameObject	detail_hp;
	public GameObject	detail_front;
	public GameObject	detail_back;
	public GameObject	detail_speed;

	/// <summary>
	/// setMode gives this panel a SlideAnimation base position of y -680 in mode 0 and y -480 in
	/// mode 1, and setFooterMode slides it up or down only in mode 0.
	/// </summary>
	public GameObject	card_select_base;
	/// <summary>
	/// setDeck picks select_tab_sprite[deck_id-1], so the array needs one sprite per deck number 1
	/// to 5.
	/// </summary>
	public Image		select_tab;
	public Sprite[]		select_tab_sprite;

	//デッキ表示
	public Text deck_hp_text;
	public InputField	deck_name_input;
	/// <summary>
	/// Shows the SP card's NeedCP value from the master data with a label prefix; it is set by
	/// setDeck and again when a new SP card is placed in the deck.
	/// </summary>
	public Text		cp;
	/// <summary>
	/// Each of these arrays is indexed by deck slot 0 to 3, matching the unit ids held in
	/// disp_deck[0..3].
	/// </summary>
	public Text[]	unit_hp;
	public Text[]	unit_front;
	public Text[]	unit_back;
	public Text[]	unit_speed;

	/// <summary>
	/// card_exp_meter shows 0.6 times the current level's exp fraction; card_exp_bar shows the
	/// previewed exp after spending points, and card_exp_bar_base shows the current exp behind it
	/// only while the previewed level equals the current level.
	/// </summary>
	public Image card_exp_meter;
	public Image card_exp_bar;
	public Image card_exp_bar_base;

	/// <summary>
	/// Set before every server request and by OnClick_back and OnClick_DeckAuto; while true, Update
	/// returns early and each guarded OnClick handler returns at once.
	/// </summary>
	private bool	isConnectionWait = false;

	/// <summary>
	/// Prefab spawned by EnhanceConnectionCallback when a level was gained; the live instance is
	/// kept in LevelupEffect_o so that the previous one can be destroyed before a new one is
	/// created.
	/// </summary>
	public GameObject	LevelupEffect;
	private GameObject	LevelupEffect_o;

	/// <summary>
	/// deck_auto and card_powerup are shown only in mode 1 and deck_edit only in mode 0, so each
	/// button is visible in the mode it leaves or works in.
	/// </summary>
	public GameObject	deck_auto;
	public GameObject	deck_edit;
	public GameObject	card_powerup;

	/// <summary>
	/// setFooterMode writes the footer's open or close label here.
	/// </summary>
	public Text tag_text;

	/// <summary>
	/// Shown in mode 0 and after an enhance whenever open_event_info_card_event_info_is_open is
	/// non-zero, the same flag that doubles point value in Update.
	/// </summary>
	public GameObject card_event;

	/// <summary>
	/// Images of the deck's SP slot and four unit slots; object names "card_sp" and "card_unit1" to
	/// "card_unit4" are what the raycast handlers match.
	/// </summary>
	public Image		card_sp;
	public Image[]		card_unit;

	/// <summary>
	/// In mode 1, Update switches these backgrounds according to the card type and whether a card
	/// is selected; sortSelectCard turns both on.
	/// </summary>
	public GameObject	unit_bg;
	public GameObject	sp_bg;
	/// <summary>
	/// Parents for the small detail prefab created by dispUnitCardDetailSmall and
	/// dispSpCardDetailSmall; only the one matching select_card_type is shown in mode 1.
	/// </summary>
	public GameObject	unit_text_area;
	public GameObject	sp_text_area;

	/// <summary>
	/// Tab images for unit and SP mode; setUnitMode and setSpMode swap the on and off sprites.
	/// </summary>
	public Image select_unit;
	public Image select_sp;
	public Sprite select_unit_on;
	public Sprite select_unit_off;
	public Sprite select_sp_on;
	public Sprite select_sp_off;

	public Text deck_info_bg1_text1;
	public Text deck_info_bg1_text2;
	public Text deck_info_bg1_text3;
	public Text deck_info_bg1_text4;
	public Text deck_info_bg1_text5;
	public Text deck_info_bg1_text6;
	public Text deck_info_bg1_text7;
	public Text deck_info_bg1_text8;
	public Text deck_info_bg1_text9;
	public Text deck_info_bg1_text10;
	public Text deck_info_bg1_text11;
	public Text deck_info_bg1_text12;
	public Text deck_info_bg1_text13;
	public Text deck_info_bg2_text1;
	public Text deck_info_bg2_text2;
	public Text deck_info_bg2_text3;
	public Text deck_info_bg2_text4;
	public Text deck_info_bg2_text5;

	/// <summary>
	/// Highlight frames for deck slots; index 0 to 3 matches disp_deck[0..3], and the SP frame
	/// matches disp_deck[4].
	/// </summary>
	public GameObject deck_sp_focus;
	public GameObject[] deck_unit_focus;

	//パス用デッキ情報
	private int[] disp_deck = new int[5];
	/// <summary>
	/// disp_deck above holds the unit ids for slots 0 to 3 and the SP id at index 4. disp_deck_id
	/// is the deck number (1 to 5) whose contents disp_deck holds. next_deck_id tells
	/// DeckUpdateConnectionCallback what to do after an upload: 0 leaves the scene, 99 returns to
	/// mode 0, any other value is the deck to show next.
	/// </summary>
	private int disp_deck_id = 1;
	private int next_deck_id = 1;

	public SceneCardLevelUp()
	{

	}

	/// <summary>
	/// Calls the base Start first, then sets the background sprite, shows the header, hides the
	/// footer and starts the BGM.
	/// </summary>
	public override void Start()
	{
		base.Start();

		//Background
		background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_008");

		//Header,Footer
		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(false);

		// BGM
		criManagerComponent.PlayBGM("main_page");
	}

	/// <summary>
	/// Builds the sprite caches, enters the stored mode, copies the owned card ids, builds the unit
	/// list and resets points. The sprite caches must exist before setMode, because setMode calls
	/// setDeck, which looks up slot sprites through getLocalSpCardMSprite and
	/// getLocalUnitCardMSprite.
	/// </summary>
	protected override void initialize()
	{
		// The detail canvas gets Camera.main as its worldCamera, which is the camera a Screen
		// Space - Camera or World Space canvas renders with.
		GameObject	canvas_card_detail = gameObject.transform.Find("uGUI/CanvasCardDetail").gameObject;
		Canvas	canvas = canvas_card_detail.GetComponent<Canvas>();
		canvas.worldCamera = Camera.main;

		// メニュー取得
		MainMenu = transform.Find("/MainFrame/uGUI/SubCanvas/Menu").gameObject;

		//ユニットのスプライトを登録
		unit_id_list = new int[gameManagerComponent.unit_info_unit_id.Length];
		unit_sprite_list = new Sprite[gameManagerComponent.unit_info_unit_id.Length];
		// Builds parallel arrays: unit_sprite_list[i] is the sprite for unit_id_list[i].
		// getLocalUnitCardMSprite searches them instead of calling GameUtil for every display.
		for(int i = 0; i < gameManagerComponent.unit_info_unit_id.Length; i++)
		{
			unit_id_list[i] = gameManagerComponent.unit_info_unit_id[i];
			unit_sprite_list[i] = GameUtil.getUnitCardMSprite(gameManagerComponent,unit_id_list[i]);
		}

		//SPカードのスプライトを登録
		sp_id_list = new int[gameManagerComponent.sp_info_sp_id.Length];
		sp_sprite_list = new Sprite[gameManagerComponent.sp_info_sp_id.Length];
		for(int i = 0; i < gameManagerComponent.sp_info_sp_id.Length; i++)
		{
			sp_id_list[i] = gameManagerComponent.sp_info_sp_id[i];
			sp_sprite_list[i] = GameUtil.getSpCardMSprite(gameManagerComponent,sp_id_list[i]);
		}

		// Runs setMode before the list exists. setDeck then calls focus_off while parts is still
		// null; selectCardIndex starts at its default of 0, so the null check on parts in
		// focus_off is what keeps this first call from failing.
		setMode(gameManagerComponent.SceneCardLevelUpState);

		//所持ユニットのuniq_idをコピー
		local_unit_list = new long[gameManagerComponent.unit_info_unit_uniq_id.Length];
		// Starts as an unfiltered copy of every owned unit; sortSelectCard replaces it with the
		// filtered and sorted list that the list indices refer to.
		for(int i = 0; i < gameManagerComponent.unit_info_unit_uniq_id.Length; i++)
		{
			local_unit_list[i] = gameManagerComponent.unit_info_unit_uniq_id[i];
		}

		//所持SPのsp_uniq_idをコピー
		local_sp_list = new long[gameManagerComponent.sp_info_sp_uniq_id.Length];
		for(int i = 0; i < gameManagerComponent.sp_info_sp_uniq_id.Length; i++)
		{
			local_sp_list[i] = gameManagerComponent.sp_info_sp_uniq_id[i];
		}

		// Starts in unit mode, so the first list built is the unit list.
		select_card_type = 0;
		sortSelectCard();

		select_unit.sprite = select_unit_on;
		select_sp.sprite = select_sp_off;

		//強化ポイントを設定
		resetPoint();

		// Clears the animation lock so that the first active Update frame handles input.
		isAnimWait = false;
		animTimer = 0;
		animTime = 0;

		// Runs last so that the base class sees a fully set-up scene.
		base.initialize();
	}

	// Update is called once per frame
	public void Update()
	{
		//初期化が終わっていない時は初期化する
		if(!isInitialized)
		{
			// On the first frame, initialization runs once and the frame returns, so input
			// handling starts on the next frame.
			if(!isStartInitialize)
			{
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			return;
		}
		
		/******************************/
		/*         ここから下はアクティブ時の更新      */
		/******************************/
		if(isActive)
		{
			//通信中は処理を飛ばす
			if(isConnectionWait)
			{
				return;
			}

			// メニューボタンが押されていたら、操作させない
			if( MainMenu.activeSelf == true )
			{
				// The connection wait above and this menu check both skip all input, timers and
				// display updates for the frame, so held plus or minus timers are frozen while
				// either is true.
				return;
			}

			//アニメーション中は処理を飛ばす
			if(isAnimWait)
			{
				// While an animation set by setAnim runs, input is ignored. Once animTimer passes
				// animTime, the lock clears and the effect for animType is turned off. Example:
				// setAnim(1,2) blocks input for about 2 seconds after a level-up.
				animTimer += Time.deltaTime;
				if(animTimer > animTime)
				{
					isAnimWait = false;
					switch(animType)
					{
					// Type 1 is the level-up effect started by EnhanceConnectionCallback.
					case 1:	transform.Find("uGUI/Canvas/effect/levelup_effect").gameObject.SetActive(false);	break;	//レベルアップエフェクト
					}
				}
				return;
			}

			//ユニット押下時のカード情報ポップアップ
			if(Input.GetMouseButtonDown(0))
			{
				// Starts a long-press check on the card under the pointer; the card id and type
				// are recorded now, and the popup opens only if the press lasts past the threshold
				// below.
				press_pos = Input.mousePosition;
				press_timer = 0;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit2D	hit_2d = Physics2D.Raycast(ray.origin, ray.direction, 10000.0f);

				if (hit_2d.transform != null) {
					GameObject obj = hit_2d.transform.gameObject;

					if(obj.name == "card_sp")
					{
						// Deck slots resolve directly from disp_deck: the SP slot reads index 4,
						// and "card_unitN" reads index N-1.
						press_card_id = disp_deck[4];
						press_card_type = 1;
						isPress = true;
					}

					for(int i=1; i<=4; i++) {
						if(obj.name == "card_unit"+i)
						{
							press_card_id = disp_deck[i-1];
							press_card_type = 0;
							isPress = true;
						}
					}

					// List cards are named "selectCard"+index, and the index refers to
					// local_unit_list or local_sp_list, whichever matches select_card_type. The
					// uniq id is turned into an info index and then into the card id that the
					// detail popup needs.
					for(int i=0; i<card_num; i++) {
						if(obj.name == "selectCard"+i) {
							if(select_card_type == 0) {
								long  unit_uniq_id = local_unit_list[i];
								int   unit_index = GameUtil.GetUnitIndex(gameManagerComponent,unit_uniq_id);
								int   unit_id    = gameManagerComponent.unit_info_unit_id[unit_index];
								press_card_id = unit_id;
								press_card_type = 0;
								isPress = true;
							} else {
								long sp_uniq_id = local_sp_list[i];
								int   sp_index = GameUtil.GetSpIndex(gameManagerComponent,sp_uniq_id);
								int   sp_id    = gameManagerComponent.sp_info_sp_id[sp_index];
								press_card_id = sp_id;
								press_card_type = 1;
								isPress = true;
							}
						}
					}
				}
 			}
			//タッチ開放時に、ポップアップ表示を止める
			if(Input.GetMouseButtonUp(0))
			{
				// Releasing before the threshold cancels the popup.
				isPress = false;
			}
			if(isPress)
			{
				press_timer += Time.deltaTime;
				// After more than 1.0 second of holding, one detail popup opens and isPress
				// clears, so a single press opens at most one popup.
				if(press_timer > 1.0f)
				{
					isPress = false;
					// カード詳細表示
					if(press_card_type == 0) {
						// Loads the detail prefab and places it under CanvasCardDetail/card_detail
						// at zero position and size delta; unit and SP cards use different prefabs
						// and init calls.
						GameObject work = Instantiate(Resources.Load("Prefab/UnitDetail",typeof(GameObject))) as GameObject;
						work.transform.SetParent(gameObject.transform.Find("uGUI/CanvasCardDetail/card_detail"));
						work.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
						work.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
						work.GetComponent<UnitDetail>().InitUnit(press_card_id,1,1,false,true);
					} else {
						GameObject work = Instantiate(Resources.Load("Prefab/SPCardDetail",typeof(GameObject))) as GameObject;
						work.transform.SetParent(gameObject.transform.Find("uGUI/CanvasCardDetail/card_detail"));
						work.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
						work.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
						work.GetComponent<SPCardDetail>().InitSPCard(press_card_id,1,1,false,true);
					}
					// Clears slot and list focus and closes the detail panel so that the popup is
					// not shown over a half-made selection.
					focus_off();
				}
			}

			//クリックの判定
			if(Input.GetMouseButtonDown(0))
			{
				// Second handling of the same mouse-down, after the long-press check above; it
				// handles the plus and minus buttons, which act on press rather than on release.
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit2D	hit_2d = Physics2D.Raycast(ray.origin, ray.direction, 10000.0f);

				if (hit_2d.transform != null) {
					GameObject obj = hit_2d.transform.gameObject;
					touchPosition0 = Input.mousePosition;

					if(gameManagerComponent.open_event_info_card_event_info_is_open != 0) {
						// Records the level at press time; the hold logic below stops at
						// touch_base_level+1 and resumes after a pause. During an event each point
						// counts as 2 exp, so the level uses disp_use_point*2.
						touch_base_level = getCardLevel(base_exp + disp_use_point*2);	
					} else {
						touch_base_level = getCardLevel(base_exp + disp_use_point);
					}
					// selectCardID is -1 when no card is selected (see dispCardParam), so the
					// point buttons do nothing then.
					if(selectCardID >= 0)
					{
						//未使用ボタン
						if(obj.name == "point_plus")
						{
							// A tap moves exactly one point, capped by what is available. Example:
							// disp_have_point 0 gives change_point 0 and nothing moves;
							// disp_have_point 10 becomes 9 and disp_use_point goes up by 1.
							change_point = 1;
							//現在所持してるポイント以上に加算されないようにする
							if(change_point > disp_have_point) {
								change_point = disp_have_point;
							}
							disp_have_point -= change_point;
							disp_use_point += change_point;
							change_point = 0;
							// Any positive value marks the plus button as held; starting from
							// deltaTime, not 0, makes the hold block below run from this same
							// frame.
							touchTimer_plus = Time.deltaTime;
							autoIncrementTimer = 0;
						}
						//使用済みボタン
						if(obj.name == "point_minus")
						{
							change_point = 1;
							//使用済みポイント以上に戻されないようにする
							if(change_point > disp_use_point) {
								change_point = disp_use_point;
							}
							disp_have_point += change_point;
							disp_use_point -= change_point;
							change_point = 0;
							touchTimer_minus = Time.deltaTime;
						}
					}
				}
			}
			//加算タッチ中の時
			if(touchTimer_plus > 0) {
				// Hold acceleration per frame: nothing for the first 0.5 s, then 5 points, 20 from
				// 1.0 s, 100 from 1.5 s and 500 from 2.0 s. The amount is per frame, so the speed
				// also depends on frame rate.
				touchTimer_plus += Time.deltaTime;
				if(touchTimer_plus < 0.5f) {
					change_point = 0;
				} else if(touchTimer_plus < 1.0f) {
					if(change_point == 0) {
						// Plays the sound when the previous frame moved nothing, which includes
						// the first frame of the 5-point band and the first frame after a pause at
						// a level boundary.
						criManagerComponent.PlaySE("bar");
					}
					change_point = 5;
				} else if(touchTimer_plus < 1.5f) {
					change_point = 20;
				} else if(touchTimer_plus < 2.0f) {
					change_point = 100;
				} else {
					change_point = 500;
				}

				//検証MODE：最大レベル取得処理
				int max_level = (httpConnectionManagerComponent.GetApplicationAPIVersion() == "0.1") ? 10 : GameUtil.GetMaxLevel(selectCardRarity, selectCardNumberOfCards ) ;

				//現在所持してるポイント以上に加算されないようにする
				if(change_point > disp_have_point) {
					// Caps the step at the points the player still has and stops the sound once
					// the supply runs out.
					change_point = disp_have_point;
					criManagerComponent.StopSE("bar");
				}

				//イベント中の強化ポイントの補正処理を挟む
				if(gameManagerComponent.open_event_info_card_event_info_is_open != 0) {

					//C：アビリティレベルが限度値に到達期待値を超するのを抑制
					if( max_level <= getCardLevel(base_exp + disp_use_point*2 + change_point*2) ) {
						// Event case C. max_level is 10 when GetApplicationAPIVersion returns
						// "0.1" and otherwise comes from GameUtil.GetMaxLevel(rarity, number of
						// cards). If this step would reach max_level, the exp needed to land
						// exactly on CARD_EXP_TABLE[max_level-1] is turned into points at 2 exp
						// each. Example: max 10 (46200), base 46000, use 50: raw 46200-100-46000 =
						// 100, which gives 50 points, and the exp ends at exactly 46200.
						change_point = (int)(CARD_EXP_TABLE[max_level-1] - disp_use_point*2 - base_exp);
						if(change_point < 0) {
							// A negative raw value (already past the threshold) is halved with
							// C#'s truncation toward zero, so the step takes points back. A
							// positive value is rounded up, so an odd exp gap is still reached.
							change_point = (change_point)/2;
						} else {
							change_point = (change_point + 1)/2;	//切り上げ
						}
						criManagerComponent.StopSE("bar");
					//D：アビリティレベルが限度値に到達した時の挙動
					} else if (touch_base_level+1 <= getCardLevel(base_exp + disp_use_point*2 + change_point*2) ) {
						// Event case D. The step is clamped so that the exp lands on the next
						// level's threshold. Example: base 190, use 3 (exp 196), level 1, step 20:
						// 196+40 reaches level 2, so raw = 200-6-190 = 4, which gives (4+1)/2 = 2
						// points and exp 200.
						change_point = (int)(CARD_EXP_TABLE[touch_base_level]-disp_use_point*2-base_exp);
						change_point = (change_point + 1)/2;	//切り上げ
						criManagerComponent.StopSE("bar");
					}
				//通常時の強化ポイントの補正処理を挟む
				} else {

					//A：アビリティレベルが限度値に到達期待値を超するのを抑制
					if( max_level <= getCardLevel(base_exp + disp_use_point + change_point) ) {
						// Case A. The step is clamped so that the exp lands exactly on the max
						// level's threshold. Example: max 10 (46200), base 46000, use 150, step
						// 100 would make 46250, so change_point = 46200-150-46000 = 50 and use
						// becomes 200.
						change_point = (int)(CARD_EXP_TABLE[max_level-1]-disp_use_point-base_exp);
						criManagerComponent.StopSE("bar");

					//B：アビリティレベルが限度値に到達した時の挙動
					} else if (touch_base_level+1 <= getCardLevel(base_exp + disp_use_point + change_point) ) {
						// Case B. The step is clamped so that the exp stops exactly at the next
						// level's threshold. Example: base 250 (level 2), use 400, step 100 would
						// reach 750 (level 3), so change_point = 700-400-250 = 50 and the exp
						// stops at 700. Later frames give 0 until the pause below ends.
						change_point = (int)(CARD_EXP_TABLE[touch_base_level]-disp_use_point-base_exp);
						criManagerComponent.StopSE("bar");

						//長押し中のレベル更新処理
						autoIncrementTimer += Time.deltaTime;
						// autoIncrementTimer counts time spent held at a level boundary. After 0.5
						// s the hold resumes: the timer drops back to the start of the 5-point
						// band, and touch_base_level moves to the level just reached, so the next
						// boundary is one level higher.
						if(autoIncrementTimer > 0.5f) {
							autoIncrementTimer = 0;
							// Setting 0.5 instead of 0 skips the initial dead time and starts
							// again at 5 points per frame.
							touchTimer_plus = 0.5f;
							touchTimer_minus = 0;
							change_point = 0;
							if(gameManagerComponent.open_event_info_card_event_info_is_open != 0) {
								touch_base_level = getCardLevel(base_exp + disp_use_point*2);
							} else {
								touch_base_level = getCardLevel(base_exp + disp_use_point);
							}
						}
					}
				}

				// Applies the clamped step; the sum of disp_have_point and disp_use_point stays
				// equal to the count set by resetPoint.
				disp_have_point -= change_point;
				disp_use_point += change_point;
			}
			//減算タッチ中の時
			if(touchTimer_minus > 0) {
				// The minus hold uses the same acceleration bands but is capped only by
				// disp_use_point; it has no level-boundary pauses.
				touchTimer_minus += Time.deltaTime;
				if(touchTimer_minus < 0.5f) {
					change_point = 0;
				} else if(touchTimer_minus < 1.0f) {
					if(change_point == 0) {
						criManagerComponent.PlaySE("bar");
					}
					change_point = 5;
				} else if(touchTimer_minus < 1.5f) {
					change_point = 20;
				} else if(touchTimer_minus < 2.0f) {
					change_point = 100;
				} else {
					change_point = 500;
				}

				//使用済みポイント以上に戻されないようにする
				if(change_point > disp_use_point) {
					// Caps the step at the points already assigned, so disp_use_point never goes
					// below 0 here.
					change_point = disp_use_point;
					criManagerComponent.StopSE("bar");
				}
				disp_have_point += change_point;
				disp_use_point -= change_point;
			}

			//決定ボタンの制御
			if(disp_use_point > 0) {
				// The confirm button is shown only while at least one point is assigned;
				// dispCardDetail hides it and this line shows it again on the next frame.
				transform.Find("uGUI/Canvas/CardDetail/point_base/point_ok").gameObject.SetActive(true);
			} else {
				transform.Find("uGUI/Canvas/CardDetail/point_base/point_ok").gameObject.SetActive(false);
			}

			//クリック開放後の処理
			if(Input.GetMouseButtonUp(0))
			{
				// Any release ends both holds and stops the sound, whatever the pointer is over.
				criManagerComponent.StopSE("bar");
				touchTimer_plus = 0;
				touchTimer_minus = 0;
				change_point = 0;

				// A release within 20 pixels of the last press that hit a collider counts as a
				// click; a larger move is treated as a scroll and ignored.
				float distance = Vector3.Distance(touchPosition0, Input.mousePosition);
				//一定量、指が動いていなければクリックと判定する
				if(distance < 20.0f) {
					Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
					RaycastHit2D	hit_2d = Physics2D.Raycast(ray.origin, ray.direction, 10000.0f);

					if (hit_2d.transform != null) {
						GameObject obj = hit_2d.transform.gameObject;

						for(int i=0; i<card_num; i++) {
							if(obj.name == "selectCard"+i) {
								// Clears the focus frame of the previously selected list card
								// before the new choice is handled.
								if(selectCardIndex != -1) {
									//直近で選んでいたカードの枠表示を消す
									parts[selectCardIndex].transform.Find("focus").gameObject.SetActive(false);
								}
								//同じカードをタップしたときは、focusを消す
								if(selectCardIndex == i) {
									selectCardIndex = -1;
									dispCardParam(-1);
								} else {
									// Selecting a list card clears all deck slot highlights so
									// that only one thing is marked as chosen.
									deck_sp_focus.SetActive(false);
									deck_unit_focus[0].SetActive(false);
									deck_unit_focus[1].SetActive(false);
									deck_unit_focus[2].SetActive(false);
									deck_unit_focus[3].SetActive(false);
									selectCardIndex = i;
									parts[i].transform.Find("focus").gameObject.SetActive(true);
									dispCardParam(i);
									criManagerComponent.PlaySE("card_set");
								}

							}
						}

						//並び替え
						//ability
						if(obj.name == "ability002") {
							// ability002 to ability017 set limit_type_ability to 1 through 16, and
							// ability018 clears it to 0. Each closes the window and rebuilds the
							// list through sortSelectCard.
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 1;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability003") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 2;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability004") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 3;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability005") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 4;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability006") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 5;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability007") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 6;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability008") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 7;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability009") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 8;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability010") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 9;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability011") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 10;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability012") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 11;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability013") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 12;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability014") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 13;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability015") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 14;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability016") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 15;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability017") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 16;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "ability018") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_ability = 0;
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						
						//zokusei
						if(obj.name == "zokusei002") {
							// zokusei002 to zokusei004 set limit_type_attribute to 1 to 3, and
							// zokusei005 clears it; sortSelectCard keeps cards whose attr_id
							// equals the value minus 1.
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_attribute = 1;
							transform.Find("uGUI/Canvas/sortWindow/zokuseiWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "zokusei003") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_attribute = 2;
							transform.Find("uGUI/Canvas/sortWindow/zokuseiWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "zokusei004") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_attribute = 3;
							transform.Find("uGUI/Canvas/sortWindow/zokuseiWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "zokusei005") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_attribute = 0;
							transform.Find("uGUI/Canvas/sortWindow/zokuseiWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						
						//shuzoku
						if(obj.name == "shuzoku002") {
							// shuzoku002 to shuzoku007 set limit_type_race to 1 to 6, and
							// shuzoku008 clears it; the filter compares race_id with the value
							// minus 1.
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_race = 1;
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "shuzoku003") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_race = 2;
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "shuzoku004") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_race = 3;
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "shuzoku005") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_race = 4;
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "shuzoku006") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_race = 5;
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "shuzoku007") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_race = 6;
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "shuzoku008") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_race = 0;
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						
						//rare
						if(obj.name == "rare002") {
							// The rarity buttons map in reverse: rare002 sets 5 and rare006 sets
							// 1, while rare007 clears the filter. The filter compares rarity with
							// the value directly.
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_rarity = 5;
							transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "rare003") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_rarity = 4;
							transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "rare004") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_rarity = 3;
							transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "rare005") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_rarity = 2;
							transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "rare006") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_rarity = 1;
							transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						if(obj.name == "rare007") {
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_rarity = 0;
							transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(false);
							sortSelectCard();
						}
						
						//narabi
						if(obj.name == "narabi002") {
							// narabi002 to narabi008 set sort_type 0 to 6, and both sort windows
							// are closed, since either may be open.
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
							transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
							sort_type = 0;
							sortSelectCard();
						}
						if(obj.name == "narabi003") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
							transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
							sort_type = 1;
							sortSelectCard();
						}
						if(obj.name == "narabi004") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
							transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
							sort_type = 2;
							sortSelectCard();
						}
						if(obj.name == "narabi005") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
							transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
							sort_type = 3;
							sortSelectCard();
						}
						if(obj.name == "narabi006") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
							transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
							sort_type = 4;
							sortSelectCard();
						}
						if(obj.name == "narabi007") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
							transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
							sort_type = 5;
							sortSelectCard();
						}
						if(obj.name == "narabi008") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
							transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
							sort_type = 6;
							sortSelectCard();
						}
						
						if(obj.name == "sort1") {
							// sort1 to sort5 only open the matching filter or sort window; the
							// choice made inside it triggers the rebuild.
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/zokuseiWindow").gameObject.SetActive(true);
						}
						if(obj.name == "sort2") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(true);
						}
						if(obj.name == "sort3") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(true);
						}
						if(obj.name == "sort4") {
							criManagerComponent.PlaySE("menu_kettei2");
							transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(true);
						}
						if(obj.name == "sort5") {
							criManagerComponent.PlaySE("menu_kettei2");
							if(select_card_type == 0) {
								transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(true);
							} else {
								transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(true);
							}
						}
						if(obj.name == "sortReset") {
							// Clears all filters and the sort order and rebuilds, like
							// OnClick_reset.
							criManagerComponent.PlaySE("menu_kettei2");
							limit_type_attribute = 0;
							limit_type_race = 0;
							limit_type_rarity = 0;
							limit_type_ability = 0;
							sort_type = 0;
							sortSelectCard();
						}

						//UI
						if(disp_use_point > 0) {
							// Sends the enhance request for the selected card's uniq id with
							// disp_use_point. The unit or SP request is picked by
							// select_card_type, and both end in EnhanceConnectionCallback.
							if(obj.name == "point_ok") {
								criManagerComponent.PlaySE("menu_kettei");
								StartCoroutine(sceneControllerComponent.StartConnectingScene());
								// Blocks input until EnhanceConnectionCallback clears the flag.
								isConnectionWait = true;
								if(select_card_type == 0) {
									httpConnectionManagerComponent.UnitEnhanceConnection(EnhanceConnectionCallback, selectCardUniqID, disp_use_point);
								} else {
									httpConnectionManagerComponent.SpEnhanceConnection(EnhanceConnectionCallback, selectCardUniqID, disp_use_point);
								}
							}
						}
						//対象切り替え
						if(obj.name == "select_unit") {
							// While the footer is open (footer_mode 1), the tabs do nothing.
							if(footer_mode !=  0)
							{
							}
							else
							{
								criManagerComponent.PlaySE("menu_kettei2");
								// The mode switch runs only on an actual change of type, because
								// setUnitMode and setSpMode reset the filters and rebuild the
								// list.
								if(select_card_type != 0) {
									setUnitMode();
								}
							}
						}
						if(obj.name == "select_sp") {
							if(footer_mode !=  0)
							{
							}
							else
							{
								criManagerComponent.PlaySE("menu_kettei2");
								if(select_card_type != 1) {
									setSpMode();
								}
							}
						}

						//カード編集
						if(obj.name == "card_sp") {
							// In SP mode with a list card selected, tapping the SP slot places
							// that card. Without a selection, the tap shows the slot's card and
							// highlights the slot. In unit mode, the tap first switches to SP
							// mode.
							if(select_card_type == 1) {
								//カード選択中
								if(selectCardID >= 0) {
									int sp_id = selectCardID;
									card_sp.sprite = getLocalSpCardMSprite(sp_id);
									// Only disp_deck changes here; nothing is sent until
									// checkDeckChange finds the difference on a deck switch, on
									// leaving edit mode or on back.
									disp_deck[4] = sp_id;
									cp.text = "チャージ "+gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent,sp_id)].NeedCP;

									dispCardParam(-1);
									if(selectCardIndex != -1) {
										parts[selectCardIndex].transform.Find("focus").gameObject.SetActive(false);
										selectCardIndex = -1;
									}
									criManagerComponent.PlaySE("card_set");
									deck_sp_focus.SetActive(false);
								} else {
									// With no list selection, dispCardParam receives a card id
									// rather than a list index; this works because selectCardIndex
									// is -1 then.
									dispCardParam(disp_deck[4]);
									criManagerComponent.PlaySE("card_set");
									deck_sp_focus.SetActive(true);
								}
							} else {
								// setSpMode rebuilds the list, which clears any list selection
								// before the slot's card is shown.
								setSpMode();
								dispCardParam(disp_deck[4]);
								criManagerComponent.PlaySE("card_set");
								deck_sp_focus.SetActive(true);
							}
						}
						for(int i=1; i<=4; i++) {
							if(obj.name == "card_unit"+i) {
								if(select_card_type == 0) {
									//カード選択中
									if(selectCardID >= 0) {
										// Places the selected unit in slot i. If the same unit id
										// already sits in another slot j, slot j takes slot i's
										// old card, so a unit id is never in two slots.
										int unit_id = selectCardID;
										for(int j=1; j<=4; j++) {
											//同じやつの自分自身は切り替えをしない
											if(i == j) {
												continue;
											}
											//同じものを選択した場合は、選択先だったものを、現在選択しているものに入れ替える
											if(disp_deck[j-1] == unit_id) {
												// Swap example: deck [A,B,C,D] with C selected and
												// slot 1 tapped. Slot 3 holds C, so it gets A with
												// A's HP and stats, then slot 1 gets C, giving
												// [C,B,A,D].
												deck_unit_focus[j-1].SetActive(false);
												disp_deck[j-1] = disp_deck[i-1];
												deck_hp[j-1] = deck_hp[i-1];
												card_unit[j-1].sprite = getLocalUnitCardMSprite(disp_deck[j-1]);
												unit_hp[j-1].text = ""+gameManagerComponent.unit_info_hp[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[j-1]))];
												unit_front[j-1].text = ""+gameManagerComponent.unit_info_front_atp[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[j-1]))];
												unit_back[j-1].text = ""+gameManagerComponent.unit_info_rear_atp[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[j-1]))];
												unit_speed[j-1].text = ""+gameManagerComponent.unit_info_agility[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[j-1]))];
											}
										}
										// Fills slot i with the selected unit's sprite and stats,
										// and stores its HP in deck_hp for the total below.
										card_unit[i-1].sprite = getLocalUnitCardMSprite(unit_id);
										disp_deck[i-1] = unit_id;
										unit_hp[i-1].text = ""+gameManagerComponent.unit_info_hp[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,unit_id))];
										unit_front[i-1].text = ""+gameManagerComponent.unit_info_front_atp[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,unit_id))];
										unit_back[i-1].text = ""+gameManagerComponent.unit_info_rear_atp[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,unit_id))];
										unit_speed[i-1].text = ""+gameManagerComponent.unit_info_agility[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,unit_id))];
										deck_hp[i-1] = gameManagerComponent.unit_info_hp[GameUtil.GetUnitIndex(gameManagerComponent,GameUtil.GetUnitUniqId(gameManagerComponent,unit_id))];

										// The total HP shown is the sum of the four deck_hp
										// entries, updated after every placement or swap.
										int work_hp = deck_hp[0]+deck_hp[1]+deck_hp[2]+deck_hp[3];
										deck_hp_text.text = ""+work_hp;

										dispCardParam(-1);
										if(selectCardIndex != -1) {
											parts[selectCardIndex].transform.Find("focus").gameObject.SetActive(false);
											selectCardIndex = -1;
										}
										criManagerComponent.PlaySE("card_set");
										deck_unit_focus[i-1].SetActive(false);
									} else {
										// Without a selection, tapping a unit slot shows that
										// unit's details and highlights the slot.
										dispCardParam(disp_deck[i-1]);
										criManagerComponent.PlaySE("card_set");
										deck_unit_focus[i-1].SetActive(true);
									}
								} else {
									// Tapping a unit slot while in SP mode first switches to unit
									// mode.
									setUnitMode();
									dispCardParam(disp_deck[i-1]);
									criManagerComponent.PlaySE("card_set");
									deck_unit_focus[i-1].SetActive(true);
								}
							}
						}

						//デッキ番号切り替え
						for(int i=1; i<=5; i++) {
							// Deck tabs named "deck1" to "deck5"; tapping the deck already shown
							// does nothing.
							if(obj.name == "deck"+i && disp_deck_id != i) {
								criManagerComponent.PlaySE("menu_kettei");
								//変更後に保存するものがあるかどうか
								if(checkDeckChange()) {
									next_deck_id = i;
									StartCoroutine(sceneControllerComponent.StartConnectingScene());
									isConnectionWait = true;
									// disp_deck holds card ids, so each slot is converted to a
									// uniq id through GameUtil before upload.
									long[] deck_unit_uniq_id = new long[4]{GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[0]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[1]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[2]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[3])};
									long[] deck_sp_uniq_id = new long[1]{GameUtil.GetSpUniqId(gameManagerComponent,disp_deck[4])};
									httpConnectionManagerComponent.DeckUpdateConnection(DeckUpdateConnectionCallback, disp_deck_id, tmp_name, deck_unit_uniq_id, deck_sp_uniq_id,0);
								} else {
									setDeck(i);
								}
							}
						}
					}
				}
			}

			//設定モード時の強化ポイント表示
			if(mode == 0) {
				// The preview runs every frame while a card is selected, so it follows the hold
				// logic above without extra calls.
				if(selectCardID >= 0) {
					int after_level = getCardLevel(base_exp + disp_use_point);
					int after_next_point = (int)getNextPoint(after_level, base_exp + disp_use_point);
					// During an event, the level and remaining exp use disp_use_point*2, matching
					// the doubling in the hold logic.
					if(gameManagerComponent.open_event_info_card_event_info_is_open != 0) {
						after_level = getCardLevel(base_exp + disp_use_point*2);
						after_next_point = (int)getNextPoint(after_level, base_exp + disp_use_point*2);
					}
					transform.Find("uGUI/Canvas/CardDetail/point_base/point/use_point").GetComponent<Text>().text = ""+disp_use_point;

					long bar_exp;
					long bar_max;
					//レベルが変わらない時は現在の経験値をベースのバーに表示する
					if(after_level == getCardLevel(base_exp)) {
						// When the level does not change, the base bar shows current progress in
						// that level. Example: base_exp 250 (level 2): getNextPointMax(2) = 500
						// and getNextPoint(2,250) = 450, so the fill is 50/500 = 0.1.
						bar_exp = getNextPointMax(after_level) - getNextPoint(after_level, base_exp);
						bar_max = getNextPointMax(after_level);
						card_exp_bar_base.fillAmount = (float)bar_exp/(float)bar_max;
						card_exp_bar_base.enabled = true;
					} else {
						card_exp_bar_base.enabled = false;
					}
					// The preview bar shows progress after spending. Example: base 250 plus 100
					// gives 350, still level 2: (500-350)/500 = 0.3, and the text shows 350 left.
					// Spending 500 gives 750 (level 3): the base bar hides and the fill is
					// (1200-1150)/1200, about 0.04.
					bar_exp = getNextPointMax(after_level) - after_next_point;
					bar_max = getNextPointMax(after_level);
					card_exp_bar.fillAmount = (float)bar_exp/(float)bar_max;
					transform.Find("uGUI/Canvas/CardDetail/point_base/exp/next").GetComponent<Text>().text = "次のレベルまであと"+after_next_point;
					transform.Find("uGUI/Canvas/CardDetail/point_base/exp/next_back").GetComponent<Text>().text = "次のレベルまであと"+after_next_point;

					//上昇するレベルとパラメータを表示する
					plus_lv = 0;
					// plus_lv is the number of levels gained by the points assigned so far;
					// EnhanceConnectionCallback reads it to decide whether to play the level-up
					// effect.
					if(after_level > base_lv) {
						plus_lv = after_level - base_lv;
						transform.Find("uGUI/Canvas/CardDetail/levelBack/Add/num_2digits").GetComponent<NumImageUguiController>().SetNum(plus_lv,0.1f);
						transform.Find("uGUI/Canvas/CardDetail/levelBack/Add/num_2digits2").GetComponent<NumImageUguiController>().SetNum(plus_lv,0.1f);
						transform.Find("uGUI/Canvas/CardDetail/levelBack/Add").gameObject.SetActive(true);
						if(select_card_type == 0) {
							// GameUtil.GetUnitUpParam gets the gain between the two levels for the
							// unit's levelup_type; the last argument selects the stat: 0 for HP, 1
							// for front attack, 2 for back attack, 3 for speed. A gain is shown
							// only when it is positive.
							int up_hp = GameUtil.GetUnitUpParam(base_lv, after_level, levelup_type, 0);
							if(up_hp > 0) {
								transform.Find("uGUI/Canvas/CardDetail/hp/Add/num_2digits").GetComponent<NumImageUguiController>().SetNum(up_hp,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/hp/Add/num_2digits2").GetComponent<NumImageUguiController>().SetNum(up_hp,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/hp/Add").gameObject.SetActive(true);
							} else {
								transform.Find("uGUI/Canvas/CardDetail/hp/Add").gameObject.SetActive(false);
							}
							int up_front = GameUtil.GetUnitUpParam(base_lv, after_level, levelup_type, 1);
							if(up_front > 0) {
								transform.Find("uGUI/Canvas/CardDetail/frontAttack/Add/num_2digits").GetComponent<NumImageUguiController>().SetNum(up_front,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/frontAttack/Add/num_2digits2").GetComponent<NumImageUguiController>().SetNum(up_front,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/frontAttack/Add").gameObject.SetActive(true);
							} else {
								transform.Find("uGUI/Canvas/CardDetail/frontAttack/Add").gameObject.SetActive(false);
							}
							int up_back = GameUtil.GetUnitUpParam(base_lv, after_level, levelup_type, 2);
							if(up_back > 0) {
								transform.Find("uGUI/Canvas/CardDetail/backAttack/Add/num_2digits").GetComponent<NumImageUguiController>().SetNum(up_back,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/backAttack/Add/num_2digits2").GetComponent<NumImageUguiController>().SetNum(up_back,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/backAttack/Add").gameObject.SetActive(true);
							} else {
								transform.Find("uGUI/Canvas/CardDetail/backAttack/Add").gameObject.SetActive(false);
							}
							int up_speed = GameUtil.GetUnitUpParam(base_lv, after_level, levelup_type, 3);
							if(up_speed > 0) {
								transform.Find("uGUI/Canvas/CardDetail/speed/Add/num_2digits").GetComponent<NumImageUguiController>().SetNum(up_speed,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/speed/Add/num_2digits2").GetComponent<NumImageUguiController>().SetNum(up_speed,0.1f);
								transform.Find("uGUI/Canvas/CardDetail/speed/Add").gameObject.SetActive(true);
							} else {
								transform.Find("uGUI/Canvas/CardDetail/speed/Add").gameObject.SetActive(false);
							}
						} else {
							// For SP cards, the ability text is swapped for the text at the
							// previewed level; the table is indexed by sp_id-1 and level-1, so
							// both are 1-based.
							transform.Find("uGUI/Canvas/CardDetail/point_base/abilityText/Text").GetComponent<Text>().text = GameUtil.SPECIAL_ATTACK_TEXT[selectCardID-1 , after_level-1];
						}
					} else {
						transform.Find("uGUI/Canvas/CardDetail/levelBack/Add").gameObject.SetActive(false);
						transform.Find("uGUI/Canvas/CardDetail/hp/Add").gameObject.SetActive(false);
						transform.Find("uGUI/Canvas/CardDetail/frontAttack/Add").gameObject.SetActive(false);
						transform.Find("uGUI/Canvas/CardDetail/backAttack/Add").gameObject.SetActive(false);
						transform.Find("uGUI/Canvas/CardDetail/speed/Add").gameObject.SetActive(false);
					}
				}
				// Remaining points are shown in mode 0 even with no card selected.
				transform.Find("uGUI/Canvas/CardDetail/point_base/point/have_point").GetComponent<Text>().text = ""+disp_have_point;
			}

			//編集モード時の背景表示
			if(mode == 1) {
				// Mode 1 backgrounds: in unit mode with a selection, only sp_bg shows; in SP mode
				// with a selection, only unit_bg shows; with no selection, both show.
				if(select_card_type == 0) {
					if(selectCardID != -1) {
						unit_bg.SetActive(false);
						sp_bg.SetActive(true);
					} else {
						unit_bg.SetActive(true);
						sp_bg.SetActive(true);
					}
				} else if(selectCardID != -1) {
					unit_bg.SetActive(true);
					sp_bg.SetActive(false);
				} else {
					unit_bg.SetActive(true);
					sp_bg.SetActive(true);
				}
			}

			//デッキに入っているカードの表示
			for(int i=0; i<card_num; i++) {
				// Marks list cards that are in the shown deck. Each list uniq id is compared with
				// the uniq id that GameUtil.GetUnitUniqId or GetSpUniqId returns for each slot's
				// card id.
				if(select_card_type == 0) {
					parts[i].transform.Find("deck_in").gameObject.SetActive(false);
					for(int j=0; j<4; j++) {
						if(local_unit_list[i] == GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[j])) {
							parts[i].transform.Find("deck_in").gameObject.SetActive(true);
						}
					}
				} else if(local_sp_list[i] == GameUtil.GetSpUniqId(gameManagerComponent,disp_deck[4])) {
					parts[i].transform.Find("deck_in").gameObject.SetActive(true);
				} else {
					parts[i].transform.Find("deck_in").gameObject.SetActive(false);
				}
			}

			//画面外のカードは非表示にする
			for(int i=0; i<card_num; i++) {
				// A card's x position in the viewport is its own local x plus the scrolled
				// Content's local x. Cards outside -100 to 1380 are deactivated, and a card coming
				// back into range restarts its add animation timer.
				float pos_x = parts[i].transform.localPosition.x + parts[i].transform.parent.localPosition.x;
				if(pos_x > 1380.0f || pos_x < -100.0f) {
					if(parts[i].activeSelf) {
						parts[i].SetActive(false);
					}
				} else if(!parts[i].activeSelf) {
					parts[i].SetActive(true);
					parts[i].GetComponent<SelectCardAddAnimation>().ResetTimer();
				}
			}
		}
	}
	
	// タップ処理（固有）
	public override void ButtonActionBack() {
		// The shared back button uses the same path as the on-screen back button, including its
		// guards.
		OnClick_back();
	}

	public override void SceneEnable()
	{
		base.SceneEnable();
	}
	
	/// <summary>
	/// シーンを無効にします
	/// </summary>
	public override void SceneDisable()
	{
		// Stops the hold sound in case the scene is disabled while a button is held.
		criManagerComponent.StopSE("bar");

		base.SceneDisable();
	}

	//カード詳細表示処理
	private void dispCardDetail(bool flag) {

		// Opens (flag true) or closes the detail panel. The level block always animates; the four
		// stat rows animate only for unit cards. Open and close use the same positions, offsets
		// and rotations with different start calls.
		if(flag) {
			level_back.GetComponent<SlideAnimation>().startOpenAnimation(0.3f,new Vector3(-158,-270,0),new Vector3(158,0,0),new Vector3(0,0,19.2f),new Vector3(0,0,-19.2f),new Vector3(1,1,1),new Vector3(0,0,0));
			if(select_card_type == 0) {
				detail_hp.GetComponent<SlideAnimation>().startOpenAnimation(0.15f,new Vector3(192,-259,0),new Vector3(-107,-56,0),new Vector3(0,0,38),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
				detail_front.GetComponent<SlideAnimation>().startOpenAnimation(0.15f,new Vector3(215,-329,0),new Vector3(-116,-16,0),new Vector3(0,0,19),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
				detail_back.GetComponent<SlideAnimation>().startOpenAnimation(0.15f,new Vector3(213,-401,0),new Vector3(-116,21,0),new Vector3(0,0,0),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
				detail_speed.GetComponent<SlideAnimation>().startOpenAnimation(0.15f,new Vector3(186,-470,0),new Vector3(-100,56,0),new Vector3(0,0,-20),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
			}
		} else {
			level_back.GetComponent<SlideAnimation>().startCloseAnimation(0.3f,new Vector3(-158,-270,0),new Vector3(158,0,0),new Vector3(0,0,19.2f),new Vector3(0,0,-19.2f),new Vector3(1,1,1),new Vector3(0,0,0));
			if(select_card_type == 0) {
				detail_hp.GetComponent<SlideAnimation>().startCloseAnimation(0.15f,new Vector3(192,-259,0),new Vector3(-107,-56,0),new Vector3(0,0,38),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
				detail_front.GetComponent<SlideAnimation>().startCloseAnimation(0.15f,new Vector3(215,-329,0),new Vector3(-116,-16,0),new Vector3(0,0,19),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
				detail_back.GetComponent<SlideAnimation>().startCloseAnimation(0.15f,new Vector3(213,-401,0),new Vector3(-116,21,0),new Vector3(0,0,0),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
				detail_speed.GetComponent<SlideAnimation>().startCloseAnimation(0.15f,new Vector3(186,-470,0),new Vector3(-100,56,0),new Vector3(0,0,-20),new Vector3(0,0,0),new Vector3(1,1,1),new Vector3(-0.55f,-0.55f,0));
			}
		}

		// Name, number and card image follow flag; the level digits and bar are only hidden here,
		// because dispCardParam decides which digit widget to show when opening.
		transform.Find("uGUI/Canvas/CardDetail/cardName/Text").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/cardNo/Text").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/card").gameObject.SetActive(flag);

		// The digit widgets and bar are hidden only when closing, because dispCardParam already
		// chose which of them to show before it calls this method with true.
		if(!flag) {
			transform.Find("uGUI/Canvas/CardDetail/levelBack/num_1digits").gameObject.SetActive(flag);
			transform.Find("uGUI/Canvas/CardDetail/levelBack/num_2digits").gameObject.SetActive(flag);
			transform.Find("uGUI/Canvas/CardDetail/levelBack/num_3digits").gameObject.SetActive(flag);
			transform.Find("uGUI/Canvas/CardDetail/levelBack/Bar").gameObject.SetActive(flag);
		}
		card_exp_meter.enabled = flag;
		transform.Find("uGUI/Canvas/CardDetail/frontAttack/num_3digits").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/backAttack/num_3digits").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/hp/num_3digits").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/speed/num_3digits").gameObject.SetActive(flag);
		
		transform.Find("uGUI/Canvas/CardDetail/point_base/abilityName/Text").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/point_base/abilityText/Text").gameObject.SetActive(flag);
		
		// The confirm button is hidden on every open and close; Update shows it again once points
		// are assigned.
		transform.Find("uGUI/Canvas/CardDetail/point_base/point_ok").gameObject.SetActive(false);
		transform.Find("uGUI/Canvas/CardDetail/point_base/point_plus").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/point_base/point_minus").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/point_base/exp").gameObject.SetActive(flag);
		transform.Find("uGUI/Canvas/CardDetail/point_base/point/use_point").gameObject.SetActive(flag);
		if(!flag) {
			// Closing clears the selection and returns all assigned points, so nothing
			// half-assigned carries over to the next card.
			selectCardID = -1;
			resetPoint();
			transform.Find("uGUI/Canvas/CardDetail/zokuseiBack/Zokusei0").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/zokuseiBack/Zokusei1").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/zokuseiBack/Zokusei2").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku0").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku1").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku2").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku3").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku4").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku5").gameObject.SetActive(false);

			transform.Find("uGUI/Canvas/CardDetail/levelBack/Add").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/hp/Add").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/frontAttack/Add").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/backAttack/Add").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/speed/Add").gameObject.SetActive(false);
		}
		// Attribute, race, stat rows and ability name are unit-only sections; they are set by card
		// type whether the panel opens or closes.
		if(select_card_type == 0) {
			transform.Find("uGUI/Canvas/CardDetail/zokuseiBack").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CardDetail/hp").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CardDetail/frontAttack").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CardDetail/backAttack").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CardDetail/speed").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CardDetail/point_base/abilityName").gameObject.SetActive(true);
		} else {
			transform.Find("uGUI/Canvas/CardDetail/zokuseiBack").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/shuzokuBack").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/hp").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/frontAttack").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/backAttack").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/speed").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/CardDetail/point_base/abilityName").gameObject.SetActive(false);
		}
	}
	
	//強化ポイントを設定
	private void resetPoint() {
		// Reloads the player's enhance points and clears all pending assignment and hold state.
		long power_up_point = getPowerupPoint();
		disp_have_point = (int)power_up_point;
		disp_use_point = 0;
		// change_point is overwritten on the next tap or hold frame; the value here is not
		// applied.
		change_point = 1;
		next_point = 0;
		touchTimer_plus = 0;
		touchTimer_minus = 0;
	}

	//アニメ開始して、アニメが終了するまでは操作不能にする
	private void setAnim(int type, float time) {
		// Locks input in Update until animTime seconds have passed, then runs the end action for
		// type.
		isAnimWait = true;
		animType = type;
		animTimer = 0;
		animTime = time;
	}
	//並び替えを行い、選択要素の配置を再計算して表示を再構築する
	private void sortSelectCard() {
		// Plays the sound, closes the detail panel, clears the list selection and small detail,
		// then destroys and rebuilds every list entry from the current filters and sort_type.
		criManagerComponent.PlaySE("card_set");

		dispCardDetail(false);
		selectCardIndex = -1;
		unit_bg.SetActive(true);
		sp_bg.SetActive(true);
		destroyCardDetailSmall();

		//カード選択要素消去
		for(int i=0; i<card_num; i++) {
			// Destroy takes effect after the current frame's updates, so the old entries remain as
			// objects for the rest of this frame while the new parts array replaces them.
			Destroy(parts[i],0.0f);
		}

		if(select_card_type == 0) {
			// A buffer the size of every owned unit; num counts the cards that pass the filters,
			// and the array is trimmed to that count below.
			long[] work_unit_list = new long[gameManagerComponent.unit_info_unit_uniq_id.Length];
			int num = 0;
			for(int i=0; i<gameManagerComponent.unit_info_unit_uniq_id.Length; i++) {
				int check_unit_index = GameUtil.GetUnitIndex(gameManagerComponent,gameManagerComponent.unit_info_unit_uniq_id[i]);
				int check_unit_id = gameManagerComponent.unit_info_unit_id[check_unit_index];
				UnitMasterData check_unit_master = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent,check_unit_id)];

				//属性条件
				int check_attribute = gameManagerComponent.unit_info_attr_id[check_unit_index];
				// Attribute filter: 0 means no filter, otherwise attr_id must equal the value
				// minus 1. Example: limit_type_attribute 2 keeps cards with attr_id 1.
				if(limit_type_attribute != 0 && check_attribute != (limit_type_attribute-1)) {
					 continue;
				}

				//種族条件
				int check_race = gameManagerComponent.unit_info_race_id[check_unit_index];
				if(limit_type_race != 0 && check_race != (limit_type_race-1)) {
					continue;
				}

				//レア度条件
				int check_rarity = gameManagerComponent.unit_info_rarity[check_unit_index];
				// Rarity filter compares directly: limit_type_rarity 3 keeps only rarity 3.
				if(limit_type_rarity != 0 && check_rarity != limit_type_rarity) {
					continue;
				}

				//カテゴリ条件
				short[] check_category = check_unit_master.Category;
				if(limit_type_ability != 0) {
					// Ability filter: value 16 keeps units with a 0 in their master Category
					// array; any other non-zero value keeps units whose Category contains that
					// value.
					if(limit_type_ability == 16) {
						bool  check_ok = false;
						for(int j=0; j<check_category.Length; j++) {
							if(check_category[j] == 0) {
								check_ok = true;
							}
						}
						if(!check_ok) {
							continue;
						}
					} else {
						bool  check_ok = false;
						for(int j=0; j<check_category.Length; j++) {
							if(check_category[j] == limit_type_ability) {
								check_ok = true;
							}
						}
						if(!check_ok) {
							continue;
						}
					}
				}
				//条件判定にひっかかのカードは選択リストに入れる
				work_unit_list[num] = gameManagerComponent.unit_info_unit_uniq_id[i];
				num++;
			}
			// Trims the buffer to the number of cards that passed the filters; an empty result
			// gives an empty list and no entries.
			local_unit_list = new long[num];
			System.Array.Copy(work_unit_list,0,local_unit_list,0,num);

			//並び替え
			long[] param_list = new long[local_unit_list.Length];
			for(int i=0; i<local_unit_list.Length; i++) {
				int unit_index = GameUtil.GetUnitIndex(gameManagerComponent,local_unit_list[i]);
				int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];
				// Builds a sort key per card in the same order as local_unit_list: 1 front attack,
				// 2 back attack, 3 HP, 4 speed, 5 exp, 6 creation time, and the unit id otherwise.
				switch(sort_type) {
				case 1:
					param_list[i] = gameManagerComponent.unit_info_front_atp[unit_index];
					break;
				case 2:
					param_list[i] = gameManagerComponent.unit_info_rear_atp[unit_index];
					break;
				case 3:
					param_list[i] = gameManagerComponent.unit_info_hp[unit_index];
					break;
				case 4:
					param_list[i] = gameManagerComponent.unit_info_agility[unit_index];
					break;
				case 5:
					param_list[i] = gameManagerComponent.unit_info_exp[unit_index];
					break;
				case 6:
					param_list[i] = gameManagerComponent.unit_info_create_time[unit_index];
					break;
				default:
					param_list[i] = unit_id;
					break;
				}
			}
			// Sorts the uniq ids by their keys in ascending order, then reverses for any sort_type
			// other than 0. Example: HP keys [30,50,10] become 10,30,50 and then 50,30,10.
			// Array.Sort is not stable, so equal keys may come in any order.
			System.Array.Sort(param_list,local_unit_list);
			if(sort_type != 0) {
				System.Array.Reverse(local_unit_list);
			}

			//カード選択要素を構築
			card_num = local_unit_list.Length;
			parts = new GameObject[card_num];
			for(int i=0; i<card_num; i++) {
				parts[i] = Instantiate(Resources.Load("Prefab/selectCard",typeof(GameObject))) as GameObject;
				parts[i].transform.parent = transform.Find("uGUI/Canvas/CardSelect/cardSelectBack/cardScroll/Viewport/Content");
				// Entries are 106 units apart starting at x 110, and the Content is resized below
				// to 110+106*card_num. Example: 3 cards at x 110, 216 and 322 with a width of 428.
				parts[i].transform.localPosition = new Vector3(110+106*i,-110,-1);
				parts[i].name = "selectCard"+i;
				int unit_index = GameUtil.GetUnitIndex(gameManagerComponent,local_unit_list[i]);
				int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];
				parts[i].transform.Find("card_img").GetComponent<Image>().sprite = getLocalUnitCardMSprite(unit_id);
				// Each entry's add animation starts 0.1 s later than the one before: 0.3 s for the
				// first, 0.4 s for the second, and so on.
				parts[i].GetComponent<SelectCardAddAnimation>().StartAnimation(0.3f+0.1f*i);
			}
		} else {
			// SP cards are filtered by rarity only; the attribute, race and ability values are not
			// checked for them.
			long[] work_sp_list = new long[gameManagerComponent.sp_info_sp_uniq_id.Length];
			int num = 0;
			for(int i=0; i<gameManagerComponent.sp_info_sp_uniq_id.Length; i++) {
				int check_sp_index = GameUtil.GetSpIndex(gameManagerComponent,gameManagerComponent.sp_info_sp_uniq_id[i]);
				int check_sp_id = gameManagerComponent.sp_info_sp_id[check_sp_index];
				SPCardMasterData check_sp_master = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent,check_sp_id)];

				//レア度条件
				int check_rarity = gameManagerComponent.sp_info_rarity[check_sp_index];
				if(limit_type_rarity != 0 && check_rarity != limit_type_rarity) {
					continue;
				}
				work_sp_list[num] = gameManagerComponent.sp_info_sp_uniq_id[i];
				num++;
			}
			local_sp_list = new long[num];
			System.Array.Copy(work_sp_list,0,local_sp_list,0,num);

			//並び替え
			long[] param_list = new long[local_sp_list.Length];
			for(int i=0; i<local_sp_list.Length; i++) {
				int sp_index = GameUtil.GetSpIndex(gameManagerComponent,local_sp_list[i]);
				int sp_id = gameManagerComponent.sp_info_sp_id[sp_index];
				// SP sort keys exist only for exp (5) and creation time (6); any other sort_type
				// sorts by sp id but is still reversed when non-zero.
				switch(sort_type) {
				case 5:
					param_list[i] = gameManagerComponent.sp_info_exp[sp_index];
					break;
				case 6:
					param_list[i] = gameManagerComponent.sp_info_create_time[sp_index];
					break;
				default:
					param_list[i] = sp_id;
					break;
				}
			}
			System.Array.Sort(param_list,local_sp_list);
			if(sort_type != 0) {
				System.Array.Reverse(local_sp_list);
			}

			//カード選択要素を構築
			card_num = local_sp_list.Length;
			parts = new GameObject[card_num];
			for(int i=0; i<card_num; i++) {
				parts[i] = Instantiate(Resources.Load("Prefab/selectCard",typeof(GameObject))) as GameObject;
				parts[i].transform.parent = transform.Find("uGUI/Canvas/CardSelect/cardSelectBack/cardScroll/Viewport/Content");
				parts[i].transform.localPosition = new Vector3(110+106*i,-110,-1);
				parts[i].name = "selectCard"+i;
				int sp_index = GameUtil.GetSpIndex(gameManagerComponent,local_sp_list[i]);
				int sp_id = gameManagerComponent.sp_info_sp_id[sp_index];
				parts[i].transform.Find("card_img").GetComponent<Image>().sprite = getLocalSpCardMSprite(sp_id);
				parts[i].GetComponent<SelectCardAddAnimation>().StartAnimation(0.3f+0.1f*i);
			}
		}
		//仮想カードを半分配置する
		transform.Find("uGUI/Canvas/CardSelect/cardSelectBack/cardScroll/Viewport/Content").GetComponent<RectTransform>().sizeDelta = new Vector2(110+106*card_num,120);
		//左端に戻す
		transform.Find("uGUI/Canvas/CardSelect/cardSelectBack/cardScroll").GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;

		//ソートボタン
		race_button_icon.sprite = race_icon[limit_type_race];
		// Content width and scroll position were reset just above. The sort button icons are
		// picked by using the filter values as indices, so each icon array needs an entry for
		// every value the buttons can set: 7 for race, 4 for attribute, 6 for rarity, 17 for
		// ability and 7 for sort.
		attribute_button_icon.sprite = attribute_icon[limit_type_attribute];
		rare_button_icon.sprite = rare_icon[limit_type_rarity];
		ability_button_icon.sprite = ability_icon[limit_type_ability];
		sort_button_icon.sprite = sort_icon[sort_type];
	}
	
	//アイテムポイント取得
	private long getPowerupPoint() {
		// Returns the amount of the first player point entry whose type is ENHANCE, or 0 if there
		// is none.
		for(int i=0; i<gameManagerComponent.player_point_type.Length; i++) {
			if(gameManagerComponent.player_point_type[i] == (int)PlayerPointType.ENHANCE) {
				return gameManagerComponent.player_point_amount[i];
			}
		}
		return 0;
	}
	
	//次のカードレベルまで必要なexpを取得する
	private long getNextPoint(int lv, long exp) {
		// CARD_EXP_TABLE[lv] is the total exp that reaches level lv+1, so this returns the exp
		// still needed. Example: lv 2, exp 250 gives 700-250 = 450. From level 20 on, it returns
		// 0.
		if(lv >= CARD_EXP_TABLE.Length) {
			return 0;
		}
		return CARD_EXP_TABLE[lv]-exp;
	}
	private long getNextPointMax(int lv) {
		if(lv >= CARD_EXP_TABLE.Length) {
			return 0;
		}
		// Exp span of level lv. Example: lv 2 gives 700-200 = 500. lv must be at least 1, which
		// getCardLevel ensures.
		return CARD_EXP_TABLE[lv] - CARD_EXP_TABLE[lv-1];
	}
	
	//exp値から現在のレベルを算出する
	private int getCardLevel(long exp) {
		// The level is the number of table thresholds at or below exp, counting index 0. Example:
		// exp 0 gives 1, 250 gives 2, 700 gives 3, and 96200 or more gives 20.
		int resultLv = CARD_EXP_TABLE.Length;
		for (int i = CARD_EXP_TABLE.Length - 1; i > 0; i--) {
			if(exp >= CARD_EXP_TABLE[i]) {
				break;
			}
			resultLv--;
		}
		return resultLv;
	}

	//カードのパラメータを詳細部分に表示する
	private void dispCardParam(int i) {
		// A negative argument closes the panel and clears the selection. Otherwise the argument is
		// a list index when selectCardIndex is set and a card id when it is -1, so callers must
		// set selectCardIndex first.
		if(i < 0) {
			destroyCardDetailSmall();

			selectCardID = -1;
			dispCardDetail(false);
			return;
		}
		// Closes the footer so that the detail panel is not covered by the filter buttons.
		setFooterMode(0);
		if(select_card_type == 0) {
			long unit_uniq_id;
			// In list mode, the uniq id comes straight from the filtered list; for a deck slot,
			// the card id is turned into a uniq id through GameUtil.
			if(selectCardIndex != -1) {
				unit_uniq_id = local_unit_list[i];
			} else {
				unit_uniq_id = GameUtil.GetUnitUniqId(gameManagerComponent,i);
			}
			int unit_index = GameUtil.GetUnitIndex(gameManagerComponent,unit_uniq_id);
			int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];
			selectCardID = unit_id;
			selectCardUniqID = unit_uniq_id;
			UnitMasterData unit_master_data = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent,unit_id)];
			
			//設定モード
			if(mode == 0) {
				
				// These base values are what the preview in Update compares against; base_exp and
				// base_lv are copied from the server-provided info, and base_exp is narrowed to
				// int.
				base_frontAttack = gameManagerComponent.unit_info_front_atp[unit_index];
				base_backAttack = gameManagerComponent.unit_info_rear_atp[unit_index];
				base_hp = gameManagerComponent.unit_info_hp[unit_index];
				base_speed = gameManagerComponent.unit_info_agility[unit_index];
				base_lv = gameManagerComponent.unit_info_level[unit_index];
				base_exp = (int)gameManagerComponent.unit_info_exp[unit_index];
				selectCardRarity = gameManagerComponent.unit_info_rarity[unit_index];
				selectCardNumberOfCards = gameManagerComponent.unit_info_number_of_cards[unit_index];
				// next_point is stored from the server level; the preview in Update computes its
				// own level from base_exp.
				next_point = (int)getNextPoint(base_lv,base_exp);
				levelup_type = unit_master_data.LevelupType;
				
				//現在のexp
				int nowLevel = getCardLevel(base_exp);
				// Fills the meter to 0.6 times the fraction of the current level. Example: exp 250
				// gives 50/500 = 0.1, so the fill is 0.06.
				int nextPoint = (int)getNextPoint(nowLevel,base_exp);
				long nowExp = getNextPointMax(nowLevel)-nextPoint;
				long maxExp = getNextPointMax(nowLevel);
				card_exp_meter.fillAmount = 0.6f*((float)nowExp/(float)maxExp);
				
				transform.Find("uGUI/Canvas/CardDetail/cardName/Text").GetComponent<Text>().text = unit_master_data.Name;
				// The card number is the id padded to 4 digits. Example: unit 12 shows "U0012".
				transform.Find("uGUI/Canvas/CardDetail/cardNo/Text").GetComponent<Text>().text = "U"+unit_id.ToString("D4");
				transform.Find("uGUI/Canvas/CardDetail/card").GetComponent<Image>().sprite = getLocalUnitCardMSprite(unit_id);
				transform.Find("uGUI/Canvas/CardDetail/levelBack/Text").GetComponent<Text>().text = ""+gameManagerComponent.unit_info_level[unit_index];
				// Levels of 10 and above use the two-digit widget, and lower levels the one-digit
				// widget; only one is shown.
				if(gameManagerComponent.unit_info_level[unit_index] >= 10) {
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_2digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.unit_info_level[unit_index],0.1f);
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_1digits").gameObject.SetActive(false);	
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_2digits").gameObject.SetActive(true);		
				} else {
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_1digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.unit_info_level[unit_index],0.1f);	
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_1digits").gameObject.SetActive(true);		
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_2digits").gameObject.SetActive(false);	
				}
				transform.Find("uGUI/Canvas/CardDetail/levelBack/num_3digits").gameObject.SetActive(true);	
				transform.Find("uGUI/Canvas/CardDetail/levelBack/Bar").gameObject.SetActive(true);	

				// ＭＡＸレベル取得ルール
				int max = (httpConnectionManagerComponent.GetApplicationAPIVersion() == "0.1") ? 10 : GameUtil.GetMaxLevel(selectCardRarity, selectCardNumberOfCards ) ;

				// The max level follows the same rule as in the hold logic: 10 when the API
				// version string is "0.1", otherwise from GameUtil.GetMaxLevel.
				transform.Find("uGUI/Canvas/CardDetail/levelBack/num_3digits").GetComponent<NumImageUguiController>().SetNum(max,0.1f);
				transform.Find("uGUI/Canvas/CardDetail/frontAttack/Text").GetComponent<Text>().text = ""+gameManagerComponent.unit_info_front_atp[unit_index];
				transform.Find("uGUI/Canvas/CardDetail/backAttack/Text").GetComponent<Text>().text = ""+gameManagerComponent.unit_info_rear_atp[unit_index];
				transform.Find("uGUI/Canvas/CardDetail/hp/Text").GetComponent<Text>().text = ""+gameManagerComponent.unit_info_hp[unit_index];
				transform.Find("uGUI/Canvas/CardDetail/speed/Text").GetComponent<Text>().text = ""+gameManagerComponent.unit_info_agility[unit_index];
				transform.Find("uGUI/Canvas/CardDetail/frontAttack/num_3digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.unit_info_front_atp[unit_index],0.1f);
				transform.Find("uGUI/Canvas/CardDetail/backAttack/num_3digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.unit_info_rear_atp[unit_index],0.1f);
				transform.Find("uGUI/Canvas/CardDetail/hp/num_3digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.unit_info_hp[unit_index],0.1f);
				transform.Find("uGUI/Canvas/CardDetail/speed/num_3digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.unit_info_agility[unit_index],0.1f);
				transform.Find("uGUI/Canvas/CardDetail/zokuseiBack/Zokusei0").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/zokuseiBack/Zokusei1").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/zokuseiBack/Zokusei2").gameObject.SetActive(false);
				// Hides every attribute and race icon, then shows the one named by the card's
				// attr_id (0 to 2) and race_id (0 to 5).
				transform.Find("uGUI/Canvas/CardDetail/zokuseiBack/Zokusei"+gameManagerComponent.unit_info_attr_id[unit_index]).gameObject.SetActive(true);
				transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku0").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku1").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku2").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku3").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku4").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku5").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/CardDetail/shuzokuBack/Shuzoku"+gameManagerComponent.unit_info_race_id[unit_index]).gameObject.SetActive(true);
				
				// The special attack name and text are shown when ap is non-negative or -2, or
				// when ap is -1 and the master data's first SpecialAttackID is non-zero; otherwise
				// both are blank.
				if(gameManagerComponent.unit_info_ap[unit_index] >= 0 || gameManagerComponent.unit_info_ap[unit_index] == -2) {
					transform.Find("uGUI/Canvas/CardDetail/point_base/abilityName/Text").GetComponent<Text>().text = unit_master_data.SpecialAttackName;
					transform.Find("uGUI/Canvas/CardDetail/point_base/abilityText/Text").GetComponent<Text>().text = unit_master_data.SpecialAttackText;					
				} else if(gameManagerComponent.unit_info_ap[unit_index] == -1 && unit_master_data.SpecialAttackID[0] != 0) {
					transform.Find("uGUI/Canvas/CardDetail/point_base/abilityName/Text").GetComponent<Text>().text = unit_master_data.SpecialAttackName;
					transform.Find("uGUI/Canvas/CardDetail/point_base/abilityText/Text").GetComponent<Text>().text = unit_master_data.SpecialAttackText;					
				} else {
					transform.Find("uGUI/Canvas/CardDetail/point_base/abilityName/Text").GetComponent<Text>().text = "";
					transform.Find("uGUI/Canvas/CardDetail/point_base/abilityText/Text").GetComponent<Text>().text = "";	
				}
				
				//編集モード
			} else if(mode == 1) {
				// In edit mode, the card is shown as a small detail prefab in the text area
				// instead of the full panel.
				dispUnitCardDetailSmall(unit_id);
			}
		} else {
			long sp_uniq_id;
			if(selectCardIndex != -1) {
				sp_uniq_id = local_sp_list[i];
			} else {
				sp_uniq_id = GameUtil.GetSpUniqId(gameManagerComponent,i);
			}
			int sp_index = GameUtil.GetSpIndex(gameManagerComponent,sp_uniq_id);
			int sp_id = gameManagerComponent.sp_info_sp_id[sp_index];
			selectCardID = sp_id;
			selectCardUniqID = sp_uniq_id;
			SPCardMasterData sp_master_data = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent,sp_id)];
			
			//設定モード
			if(mode == 0) {
				// SP cards have no stat rows, so only level, exp and rarity data are loaded for
				// the preview.
				base_lv = gameManagerComponent.sp_info_level[sp_index];
				base_exp = (int)gameManagerComponent.sp_info_exp[sp_index];
				selectCardRarity = gameManagerComponent.sp_info_rarity[sp_index];
				selectCardNumberOfCards = gameManagerComponent.sp_info_number_of_cards[sp_index];
				next_point = (int)getNextPoint(base_lv,base_exp);

				//現在のexp
				int nowLevel = getCardLevel(base_exp);
				int nextPoint = (int)getNextPoint(nowLevel,base_exp);
				long nowExp = getNextPointMax(nowLevel)-nextPoint;
				long maxExp = getNextPointMax(nowLevel);
				card_exp_meter.fillAmount = 0.6f*((float)nowExp/(float)maxExp);

				transform.Find("uGUI/Canvas/CardDetail/cardName/Text").GetComponent<Text>().text = sp_master_data.Name;
				transform.Find("uGUI/Canvas/CardDetail/cardNo/Text").GetComponent<Text>().text = "S"+sp_id.ToString("D4");
				transform.Find("uGUI/Canvas/CardDetail/card").GetComponent<Image>().sprite = getLocalSpCardMSprite(sp_id);
				transform.Find("uGUI/Canvas/CardDetail/levelBack/Text").GetComponent<Text>().text = ""+gameManagerComponent.sp_info_level[sp_index];
				if(gameManagerComponent.sp_info_level[sp_index] >= 10) {
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_2digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.sp_info_level[sp_index],0.1f);
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_1digits").gameObject.SetActive(false);
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_2digits").gameObject.SetActive(true);		
				} else {
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_1digits").GetComponent<NumImageUguiController>().SetNum(gameManagerComponent.sp_info_level[sp_index],0.1f);	
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_1digits").gameObject.SetActive(true);		
					transform.Find("uGUI/Canvas/CardDetail/levelBack/num_2digits").gameObject.SetActive(false);	
				}
				transform.Find("uGUI/Canvas/CardDetail/levelBack/num_3digits").gameObject.SetActive(true);	
				transform.Find("uGUI/Canvas/CardDetail/levelBack/Bar").gameObject.SetActive(true);	

				// ＭＡＸレベル取得ルール
				int max = (httpConnectionManagerComponent.GetApplicationAPIVersion() == "0.1") ? 10 : GameUtil.GetMaxLevel(selectCardRarity, selectCardNumberOfCards ) ;

				transform.Find("uGUI/Canvas/CardDetail/levelBack/num_3digits").GetComponent<NumImageUguiController>().SetNum(max,0.1f);
				// Ability text for the current level; the table is indexed by sp_id-1 and level-1.
				transform.Find("uGUI/Canvas/CardDetail/point_base/abilityText/Text").GetComponent<Text>().text = GameUtil.SPECIAL_ATTACK_TEXT[sp_id-1 , gameManagerComponent.sp_info_level[sp_index]-1];
				
				//編集モード
			} else if(mode == 1) {
				dispSpCardDetailSmall(sp_id);
			}
		}
		if(mode == 0) {
			// Opens the panel, then resets the points, so a newly selected card always starts with
			// nothing assigned.
			dispCardDetail(true);
			resetPoint();
		}
	}

	//強化通信後に通信が成功していたら、ユニットのレベルアップ演出を順次再生する
	public void EnhanceConnectionCallback() {
		// On success, refreshes unit, SP and point data, plays the level-up effect if the preview
		// showed a gain, and reloads the panel through dispCardParam(selectCardIndex). With a list
		// selection that shows the new level; when selectCardIndex is -1, the panel closes.
		if(httpConnectionManagerComponent.IsConnectionSuccess()) {
			//ゲームデータの最新化
			gameManagerComponent.UpdateUnitInfo();
			gameManagerComponent.UpdateSPCardInfo();
			gameManagerComponent.UpdatePlayerPoint();

			// plus_lv is the gain last computed by the preview in Update.
			if(plus_lv > 0) {
				if(LevelupEffect_o != null) {
					Destroy(LevelupEffect_o);
					LevelupEffect_o = null;
				}
				LevelupEffect_o = Instantiate(LevelupEffect, new Vector3(0,0,0), Quaternion.identity) as GameObject;
				LevelupEffect_o.transform.parent = transform.Find("uGUI/Canvas/effect_point/View");
				LevelupEffect_o.transform.localPosition = new Vector3(0,0,-10);
				transform.Find("uGUI/Canvas/effect_point/View").gameObject.GetComponent<Renderer>().sortingOrder = 1;
				// Blocks input for 2 seconds; Update then hides the effect through animType 1.
				setAnim(1,2);

				// SE
				criManagerComponent.PlaySE("card_lvup");
			}

			//カード情報を更新
			dispCardParam(selectCardIndex);
			// Event banner visibility is refreshed from the event flag after the reload above.
			if(gameManagerComponent.open_event_info_card_event_info_is_open != 0) {
				card_event.SetActive(true);
			} else {
				card_event.SetActive(false);
			}
		}
		// The connecting screen ends and input is unblocked whether the request succeeded or not.
		sceneControllerComponent.EndConnectingSceneNow();
		isConnectionWait = false;
	}

	//モードを取得する
	public int getMode() {
		// Returns the current mode: 0 for enhancement, 1 for deck editing, 2 for hidden.
		return mode;
	}

	//モードを遷移する
	public void setMode(int next_mode) {
		// Switches the panels, buttons and titles for the mode; modes 0 and 1 reload the selected
		// deck into disp_deck and old_deck.
		mode = next_mode;

		switch(mode) {
		case 0:	//設定モード
			// Mode 0 shows the detail panel, hides the deck panel and shows the event banner when
			// an event is open.
			card_select_base.GetComponent<SlideAnimation>().SetBasePosition(new Vector3(0,-680,0));
			transform.Find("uGUI/Canvas/CardDetail").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/deck_base").gameObject.SetActive(false);
			setFooterMode(0);
			unit_text_area.SetActive(false);
			sp_text_area.SetActive(false);
			deck_auto.SetActive(false);
			deck_edit.SetActive(true);
			card_powerup.SetActive(false);
			title_0.SetActive(true);
			title_1.SetActive(false);

			// イベント表示
			if(gameManagerComponent.open_event_info_card_event_info_is_open != 0) {
				card_event.SetActive(true);
			} else {
				card_event.SetActive(false);
			}

			// Reloading the deck also clears focus and the selection through setDeck's focus_off.
			setDeck(gameManagerComponent.SelectedDeckNo);
			break;
		case 1:	//編集モード
			// Mode 1 shows the deck panel and raises the card list; the event banner is not
			// changed in this mode.
			card_select_base.GetComponent<SlideAnimation>().SetBasePosition(new Vector3(0,-480,0));
			transform.Find("uGUI/Canvas/CardDetail").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/deck_base").gameObject.SetActive(true);
			setFooterMode(0);
			deck_auto.SetActive(true);
			deck_edit.SetActive(false);
			card_powerup.SetActive(true);
			title_0.SetActive(false);
			title_1.SetActive(true);

			// イベント表示
			// 合成モードにはイベント表示いなし
			setDeck(gameManagerComponent.SelectedDeckNo);
			break;
		case 2:	//非表示モード
			// Mode 2 hides both panels and all mode buttons and does not load a deck.
			transform.Find("uGUI/Canvas/CardDetail").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/deck_base").gameObject.SetActive(false);
			setFooterMode(0);
			deck_auto.SetActive(false);
			deck_edit.SetActive(false);
			card_powerup.SetActive(false);
			title_0.SetActive(false);
			title_1.SetActive(false);
			unit_text_area.SetActive(false);
			sp_text_area.SetActive(false);
			break;
		}
	}

	//デッキ番号切り替え
	public void OnClick_DeckChange(int no) {
		// Same flow as the "deck1" to "deck5" taps in Update, for UI buttons. Ignored during a
		// request and when the deck is already shown.
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_select");
		if(disp_deck_id != no) {
			//変更後に保存するものがあるかどうか
			if(checkDeckChange()) {
				// The current edits are uploaded for disp_deck_id, and
				// DeckUpdateConnectionCallback then shows deck no.
				next_deck_id = no;
				StartCoroutine(sceneControllerComponent.StartConnectingScene());
				isConnectionWait = true;
				long[] unit_id = new long[4]{GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[0]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[1]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[2]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[3])};
				long[] sp_id = new long[1]{GameUtil.GetSpUniqId(gameManagerComponent,disp_deck[4])};
				httpConnectionManagerComponent.DeckUpdateConnection(DeckUpdateConnectionCallback, disp_deck_id, tmp_name, unit_id, sp_id,0);
			} else {
				setDeck(no);
			}
		}
	}
	/// <summary>
	/// Loads deck deck_id from gameManagerComponent into disp_deck, the slot images and texts, and
	/// snapshots it into old_deck and old_name so that checkDeckChange starts with no changes.
	/// </summary>
	private void setDeck(int deck_id) {
		gameManagerComponent.SelectedDeckNo = deck_id;
		disp_deck_id = deck_id;
		// deck_id is 1-based and indexes the five tab sprites.
		select_tab.sprite = select_tab_sprite[deck_id-1];
		int deck_index = GameUtil.getDeckIndex(gameManagerComponent,deck_id);
		// Each deck has one SP uniq id at index 0 and four unit uniq ids at 0 to 3.
		int sp_index = GameUtil.GetSpIndex(gameManagerComponent,gameManagerComponent.deck_info_sp_uniq_id_list[deck_index][0]);
		int sp_id = gameManagerComponent.sp_info_sp_id[sp_index];
		card_sp.sprite = getLocalSpCardMSprite(sp_id);
		SPCardMasterData sp_master_data = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent,sp_id)];
		cp.text = "チャージ   "+sp_master_data.NeedCP;
		disp_deck[4] = sp_id;
		// old_deck mirrors disp_deck at load time; only edits after this point count as changes.
		old_deck[4] = sp_id;
		for(int i=1; i<=4; i++) {
			int unit_index = GameUtil.GetUnitIndex(gameManagerComponent,gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][i-1]);
			int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];
			card_unit[i-1].sprite = getLocalUnitCardMSprite(unit_id);
			unit_hp[i-1].text = ""+gameManagerComponent.unit_info_hp[unit_index];
			unit_front[i-1].text = ""+gameManagerComponent.unit_info_front_atp[unit_index];
			unit_back[i-1].text = ""+gameManagerComponent.unit_info_rear_atp[unit_index];
			unit_speed[i-1].text = ""+gameManagerComponent.unit_info_agility[unit_index];
			disp_deck[i-1] = unit_id;
			old_deck[i-1] = unit_id;
			deck_hp[i-1] = gameManagerComponent.unit_info_hp[unit_index];
		}
		// The input field, old_name and tmp_name all start from the saved name; tmp_name changes
		// only after a name check succeeds.
		deck_name_input.text = gameManagerComponent.deck_info_name[deck_index];
		old_name = gameManagerComponent.deck_info_name[deck_index];
		tmp_name = old_name;

		int work_hp = deck_hp[0]+deck_hp[1]+deck_hp[2]+deck_hp[3];
		deck_hp_text.text = ""+work_hp;

		// Clears focus and the selection, which also closes the detail panel.
		focus_off();
	}
	//デッキ情報が変更されているかどうか
	private bool checkDeckChange() {
		// True if any slot id differs from the loaded deck or the accepted name differs from the
		// saved one. Moving the same cards between slots counts as a change.
		if(disp_deck[0] != old_deck[0]) {
			return true;
		}
		if(disp_deck[1] != old_deck[1]) {
			return true;
		}
		if(disp_deck[2] != old_deck[2]) {
			return true;
		}
		if(disp_deck[3] != old_deck[3]) {
			return true;
		}
		if(disp_deck[4] != old_deck[4]) {
			return true;
		}
		if(old_name != tmp_name) {
			return true;
		}
		return false;
	}
	//端末上のデッキ情報を変更する
	private void saveDeck(int save_deck_id) {
		// Writes disp_deck and tmp_name into the local deck arrays for save_deck_id, converting
		// card ids to uniq ids; called only after the server accepted the upload.
		int deck_index = GameUtil.getDeckIndex(gameManagerComponent, save_deck_id);
		gameManagerComponent.deck_info_sp_uniq_id_list[deck_index][0] = GameUtil.GetSpUniqId(gameManagerComponent,disp_deck[4]);
		gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][0] = GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[0]);
		gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][1] = GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[1]);
		gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][2] = GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[2]);
		gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][3] = GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[3]);
		gameManagerComponent.deck_info_name[deck_index] = tmp_name;
	}

	//デッキ更新通信後に、次の行動をとる（デッキ番号が切り替わるか、他の画面に行く）
	public void DeckUpdateConnectionCallback() {
		// On success, the uploaded deck is saved locally and next_deck_id decides what follows; on
		// failure nothing changes. Either way, the connecting screen ends and input is unblocked.
		if(httpConnectionManagerComponent.IsConnectionSuccess()) {
			saveDeck(disp_deck_id);
			// next_deck_id 0 leaves the scene to the screen recorded in SceneCardLevelUpBackScene:
			// card top, card menu, or my page for any other value.
			if(next_deck_id == 0) {
				if(gameManagerComponent.SceneCardLevelUpBackScene == CardMenuData.SCENE_TYPE.CARD_TOP) {
					sceneControllerComponent.SetNextSceneName("SceneCardTop");
				} else if(gameManagerComponent.SceneCardLevelUpBackScene == CardMenuData.SCENE_TYPE.CARD_MENU) {
					sceneControllerComponent.SetNextSceneName("SceneCardMenu");
				} else {
					sceneControllerComponent.SetNextSceneName("SceneMyPage");
				}
			} else if(next_deck_id == 99) {
				focus_off();
				setMode(0);
			} else {
				setDeck(next_deck_id);
			}
		}
		sceneControllerComponent.EndConnectingSceneNow();
		isConnectionWait = false;
	}

	//デッキ名検査通信
	public void checkDeckName() {
		// Sends the typed name for checking; DeckNameCheckConnectionCallback decides whether it is
		// kept.
		StartCoroutine(sceneControllerComponent.StartConnectingScene());
		isConnectionWait = true;
		httpConnectionManagerComponent.DeckNameCheckConnection(DeckNameCheckConnectionCallback, deck_name_input.text);
	}
	//デッキ名検査通信の後で、結果により変更を確定する
	public void DeckNameCheckConnectionCallback() {
		// An accepted name becomes tmp_name, which checkDeckChange then treats as an edit; a
		// rejected name is replaced in the field by the last accepted one.
		if(httpConnectionManagerComponent.IsConnectionSuccess()) {
			tmp_name = deck_name_input.text;
		} else {
			deck_name_input.text = tmp_name;
		}
		sceneControllerComponent.EndConnectingSceneNow();
		isConnectionWait = false;
	}

	//リセットボタン
	public void OnClick_reset() {
		// Clears every filter and the sort order and rebuilds the list.
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		limit_type_attribute = 0;
		limit_type_race = 0;
		limit_type_rarity = 0;
		limit_type_ability = 0;
		sort_type = 0;
		sortSelectCard();
	}

	//並び替えボタン
	public void OnClick_sort() {
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		// Unit and SP lists have separate sort windows, because SP cards support fewer sort keys.
		if(select_card_type == 0) {
			transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(true);
		} else {
			transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(true);
		}
	}

	//アビリティ条件ボタン
	public void OnClick_ability() {
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		// Opens the ability filter window; the choice inside it is handled by the raycast code in
		// Update.
		transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(true);
	}

	//レア度条件ボタン
	public void OnClick_rare() {
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(true);
	}

	//種族条件ボタン
	public void OnClick_race() {
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(true);
	}

	//属性条件ボタン
	public void OnClick_attribute() {
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		transform.Find("uGUI/Canvas/sortWindow/zokuseiWindow").gameObject.SetActive(true);
	}

	//戻る
	public void OnClick_back() {
		// Ignored during a request or while the footer is open. After that, isConnectionWait is
		// set at once, so this scene takes no more input while it leaves.
		if(isConnectionWait) {
			return;
		}
		if(footer_mode ==  1)
		{
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		// On the paths that only set the next scene name, the flag stays set; after an upload,
		// DeckUpdateConnectionCallback clears it.
		isConnectionWait = true;

		if(mode == 1) {
			//変更がある場合は、デッキ変更通信後にシーン切り替え
			if(checkDeckChange()) {
				// In edit mode, pending deck edits are uploaded first, and next_deck_id 0 makes
				// the callback leave the scene afterwards.
				next_deck_id = 0;
				StartCoroutine(sceneControllerComponent.StartConnectingScene());
				isConnectionWait = true;
				long[] unit_id = new long[4]{GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[0]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[1]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[2]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[3])};
				long[] sp_id = new long[1]{GameUtil.GetSpUniqId(gameManagerComponent,disp_deck[4])};
				httpConnectionManagerComponent.DeckUpdateConnection(DeckUpdateConnectionCallback, disp_deck_id, tmp_name, unit_id, sp_id,0);
			//変更なしの場合は即シーン切り替え
			} else {
				if(gameManagerComponent.SceneCardLevelUpBackScene == CardMenuData.SCENE_TYPE.CARD_TOP) {
					sceneControllerComponent.SetNextSceneName("SceneCardTop");
				} else if(gameManagerComponent.SceneCardLevelUpBackScene == CardMenuData.SCENE_TYPE.CARD_MENU) {
					sceneControllerComponent.SetNextSceneName("SceneCardMenu");
				} else {
					sceneControllerComponent.SetNextSceneName("SceneMyPage");
				}
			}
		} else {
			//戻り先から即シーン切り替え
			if(gameManagerComponent.SceneCardLevelUpBackScene == CardMenuData.SCENE_TYPE.CARD_TOP) {
				sceneControllerComponent.SetNextSceneName("SceneCardTop");
			} else if(gameManagerComponent.SceneCardLevelUpBackScene == CardMenuData.SCENE_TYPE.CARD_MENU) {
				sceneControllerComponent.SetNextSceneName("SceneCardMenu");
			} else {
				sceneControllerComponent.SetNextSceneName("SceneMyPage");
			}
		}
	}

	//UnitID→所持してるスプライトを取得
	private Sprite getLocalUnitCardMSprite(int unit_id) {
		// Linear search of the sprite cache built in initialize; returns the first match, or null
		// when the id is not among the owned units.
		for(int i = 0; i < unit_id_list.Length; i++)
		{
			if(unit_id_list[i] == unit_id)
			{
				return unit_sprite_list[i];
			}
		}
		return null;
	}
	//SPCardID→所持してるスプライトを取得
	private Sprite getLocalSpCardMSprite(int sp_id) {
		for(int i = 0; i < sp_id_list.Length; i++)
		{
			if(sp_id_list[i] == sp_id)
			{
				return sp_sprite_list[i];
			}
		}
		return null;
	}

	//ユニット編集モード
	private void setUnitMode() {
		// Closes the footer, clears all filters and sort, switches to unit cards and rebuilds the
		// list; the unit text area is shown only in mode 1.
		setFooterMode(0);
		limit_type_attribute = 0;
		limit_type_race = 0;
		limit_type_rarity = 0;
		limit_type_ability = 0;
		sort_type = 0;
		select_card_type = 0;
		sortSelectCard();
		if(mode == 1) {
			unit_text_area.SetActive(true);
			sp_text_area.SetActive(false);
		} else {
			unit_text_area.SetActive(false);
			sp_text_area.SetActive(false);
		}
		select_unit.sprite = select_unit_on;
		select_sp.sprite = select_sp_off;
		// The rarity and sort buttons sit at different x positions in unit mode and SP mode;
		// setSpMode moves them to the SP positions.
		rare_button_animation.SetPosition(new Vector3(-47,-415,0));
		sort_button_animation.SetPosition(new Vector3(135,-415,0));
		deck_sp_focus.SetActive(false);
	}
	//SP編集モード
	private void setSpMode() {
		setFooterMode(0);
		limit_type_attribute = 0;
		limit_type_race = 0;
		limit_type_rarity = 0;
		limit_type_ability = 0;
		sort_type = 0;
		select_card_type = 1;
		sortSelectCard();
		if(mode == 1) {
			unit_text_area.SetActive(false);
			sp_text_area.SetActive(true);
		} else {
			unit_text_area.SetActive(false);
			sp_text_area.SetActive(false);
		}
		select_unit.sprite = select_unit_off;
		select_sp.sprite = select_sp_on;
		// SP-mode positions for the rarity and sort buttons; the deck unit highlights are cleared
		// because unit slots cannot take an SP card.
		rare_button_animation.SetPosition(new Vector3(-233,-415,0));
		sort_button_animation.SetPosition(new Vector3(-140,-415,0));
		deck_unit_focus[0].SetActive(false);
		deck_unit_focus[1].SetActive(false);
		deck_unit_focus[2].SetActive(false);
		deck_unit_focus[3].SetActive(false);
	}
	
	//条件設定ウィンドウを閉じる
	public void OnClick_SortWindowClose() {
		// Closes all six filter and sort windows without changing any filter.
		if(isConnectionWait) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		transform.Find("uGUI/Canvas/sortWindow/zokuseiWindow").gameObject.SetActive(false);
		transform.Find("uGUI/Canvas/sortWindow/shuzokuWindow").gameObject.SetActive(false);
		transform.Find("uGUI/Canvas/sortWindow/rareWindow").gameObject.SetActive(false);
		transform.Find("uGUI/Canvas/sortWindow/abilityWindow").gameObject.SetActive(false);
		transform.Find("uGUI/Canvas/sortWindow/narabiWindow").gameObject.SetActive(false);
		transform.Find("uGUI/Canvas/sortWindow/narabiWindowSp").gameObject.SetActive(false);
	}

	//デッキ自動編成ボタン
	public void OnClick_DeckAuto() {
		if(isConnectionWait) {
			return;
		}
		if(footer_mode ==  1)
		{
			return;
		}
		criManagerComponent.PlaySE("menu_kettei2");
		// Opens a confirmation window that answers through windowCallback.
		mainFrameComponent.OpenGeneralPurposeWindow("確認","デッキを自動編成します。\nよろしいですか？",false,false,true,false,windowCallback);
		// Input is blocked while the window is open; windowCallback clears the flag on a non-YES
		// answer.
		isConnectionWait = true;
	}
	public void windowCallback(string objectName) {
		// Only the YES button starts the auto-deck request; any other button name just unblocks
		// input.
		if(objectName == "ButtonGeneralPurposeWindowYES")
		{
			focus_off();

			int deck_id = gameManagerComponent.SelectedDeckNo;
			int deck_index = GameUtil.getDeckIndex(gameManagerComponent,deck_id);
			StartCoroutine(sceneControllerComponent.StartConnectingScene());
			isConnectionWait = true;
			// Requests automatic formation of the selected deck, keeping its saved name.
			httpConnectionManagerComponent.DeckFullAutoUpdateConnection(DeckFullAutoUpdateConnectionCallback, deck_id, gameManagerComponent.deck_info_name[deck_index] ,0);
		} else {
			// Any answer other than YES, including a close, ends the block set by
			// OnClick_DeckAuto.
			isConnectionWait = false;
		}
	}

	//デッキ自動編成通信後に、画面に反映する
	public void DeckFullAutoUpdateConnectionCallback() {
		// On success, the deck is reloaded from gameManagerComponent's deck data, which also
		// resets old_deck so that the new deck counts as unchanged.
		if(httpConnectionManagerComponent.IsConnectionSuccess()) {
			setDeck(gameManagerComponent.SelectedDeckNo);
		}
		sceneControllerComponent.EndConnectingSceneNow();
		isConnectionWait = false;
	}

	//HelpTex
	public void OnClick_slide() {
		criManagerComponent.PlaySE("menu_kettei2");
		// Toggles the footer between closed (0) and open (1).
		if(footer_mode == 0) {
			setFooterMode(1);
		} else {
			setFooterMode(0);
		}
	}

	//HelpTex
	private void setFooterMode(int set_footer_mode) {
		// Closing the footer lowers it, shows the text area for the current card type in mode 1,
		// and lowers the card list in mode 0.
		if(set_footer_mode == 0) {
			footer_mode = 0;
			tag_text.text = "▲開く";
			footer.GetComponent<SlideAnimation>().startDownAnimation(0.3f);
			// Text areas are shown only in edit mode; mode 0 uses the full detail panel instead.
			if(mode == 1)
			{
				if(select_card_type == 0)
				{
					unit_text_area.SetActive(true);
					sp_text_area.SetActive(false);
				}
				else
				{
					unit_text_area.SetActive(false);
					sp_text_area.SetActive(true);
				}
			}
			else
			{
				unit_text_area.SetActive(false);
				sp_text_area.SetActive(false);
			}
			if(mode == 0) {
				card_select_base.GetComponent<SlideAnimation>().startDownAnimation(0.3f);
			}
		} else {
			// Opening the footer hides the text areas, clears all focus and the selection, and
			// raises the card list in mode 0.
			footer_mode = 1;
			tag_text.text = "▼閉じる";
			footer.GetComponent<SlideAnimation>().startUpAnimation(0.3f);

			unit_text_area.SetActive(false);
			sp_text_area.SetActive(false);

			focus_off();
			if(mode == 0) {
				card_select_base.GetComponent<SlideAnimation>().startUpAnimation(0.3f);
			}
			// Race, attribute and ability filter buttons are shown only for unit cards; reset,
			// rarity and sort are shown for both types.
			race_button_o.SetActive(false);
			attribute_button_o.SetActive(false);
			ability_button_o.SetActive(false);
			if(select_card_type == 0) {
				race_button_o.SetActive(true);
				attribute_button_o.SetActive(true);
				ability_button_o.SetActive(true);
			}
			reset_button_o.SetActive(false);
			rare_button_o.SetActive(false);
			sort_button_o.SetActive(false);
			reset_button_o.SetActive(true);
			rare_button_o.SetActive(true);
			sort_button_o.SetActive(true);
		}
	}

	//イベント用
	public void OnClick_DeckEdit() {
		if(isConnectionWait) {
			return;
		}
		if(footer_mode ==  1)
		{
			return;
		}
		// Switches from enhancement to deck editing; does nothing in any other mode.
		if(mode == 0) {
			criManagerComponent.PlaySE("menu_kettei");
			focus_off();
			setMode(1);
		}
	}
	public void OnClick_CardPowerup() {
		if(isConnectionWait) {
			return;
		}
		if(footer_mode ==  1)
		{
			return;
		}
		if(mode == 1) {
			criManagerComponent.PlaySE("menu_kettei");
			// Leaving edit mode uploads pending edits first; next_deck_id 99 makes the callback
			// clear focus and return to mode 0.
			if(checkDeckChange()) {
				next_deck_id = 99;
				StartCoroutine(sceneControllerComponent.StartConnectingScene());
				isConnectionWait = true;
				long[] unit_id = new long[4]{GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[0]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[1]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[2]),GameUtil.GetUnitUniqId(gameManagerComponent,disp_deck[3])};
				long[] sp_id = new long[1]{GameUtil.GetSpUniqId(gameManagerComponent,disp_deck[4])};
				httpConnectionManagerComponent.DeckUpdateConnection(DeckUpdateConnectionCallback, disp_deck_id, tmp_name, unit_id, sp_id,0);
			} else {
				focus_off();
				setMode(0);
			}
		}
	}
	/// <summary>
	/// Clears all deck and list highlights and closes the detail panel through dispCardParam(-1).
	/// </summary>
	private void focus_off() {
		deck_sp_focus.SetActive(false);
		deck_unit_focus[0].SetActive(false);
		deck_unit_focus[1].SetActive(false);
		deck_unit_focus[2].SetActive(false);
		deck_unit_focus[3].SetActive(false);
		// parts is null until sortSelectCard first runs, while selectCardIndex starts at 0, so the
		// null check is needed for calls made during initialize.
		if(selectCardIndex != -1) {
			if(parts != null) {
				parts[selectCardIndex].transform.Find("focus").gameObject.SetActive(false);
			}
		}
		selectCardIndex = -1;
		dispCardParam(-1);
	}

	//カードパラメータを下部スペースに表示する
	private void dispUnitCardDetailSmall(int card_id) {
		// Keeps at most one small detail: the previous instance is destroyed before a new one is
		// created in the unit text area.
		if(card_detail_small != null)
		{
			Destroy(card_detail_small);
			card_detail_small = null;
		}
		card_detail_small = Instantiate(Resources.Load("Prefab/UnitDetail",typeof(GameObject))) as GameObject;

		card_detail_small.transform.SetParent(unit_text_area.transform);
		card_detail_small.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
		card_detail_small.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		card_detail_small.GetComponent<UnitDetail>().InitUnit(card_id,1,0,false,false);
	}
	private void dispSpCardDetailSmall(int card_id) {
		if(card_detail_small != null)
		{
			Destroy(card_detail_small);
			card_detail_small = null;
		}
		card_detail_small = Instantiate(Resources.Load("Prefab/SPCardDetail",typeof(GameObject))) as GameObject;

		card_detail_small.transform.SetParent(sp_text_area.transform);
		card_detail_small.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
		card_detail_small.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		card_detail_small.GetComponent<SPCardDetail>().InitSPCard(card_id,1,0,false,false);
	}
	/// <summary>
	/// Shared cleanup used when the list is rebuilt or the selection is cleared.
	/// </summary>
	private void destroyCardDetailSmall() {
		if(card_detail_small != null)
		{
			Destroy(card_detail_small);
			card_detail_small = null;
		}
	}

	/// <summary>
	/// Pointer position of the last mouse-down that hit a collider; the release handler measures
	/// click distance from it.
	/// </summary>
	private Vector2 touchPosition0;

	/// <summary>
	/// 0 enhancement, 1 deck editing, 2 hidden; Update and most handlers branch on it.
	/// </summary>
	private int mode;

	/// <summary>
	/// card_num is the length of parts and of the current local list; list entries are named by
	/// their index in both.
	/// </summary>
	private int card_num;
	private GameObject[] parts;

	/// <summary>
	/// selectCardID is the selected card's id, or -1 when nothing is selected, and selectCardUniqID
	/// is what the enhance request sends.
	/// </summary>
	private int selectCardID;
	private long selectCardUniqID;
	/// <summary>
	/// Index into parts of the focused list card, or -1 when the selection came from a deck slot or
	/// nothing is selected.
	/// </summary>
	private int selectCardIndex;

	/// <summary>
	/// disp_have_point is the points still available and disp_use_point the points assigned to the
	/// selected card; their sum stays at the amount resetPoint loaded.
	/// </summary>
	private int disp_have_point;
	private int disp_use_point;
	/// <summary>
	/// change_point is the number of points moved in the current tap or hold frame, after clamping.
	/// </summary>
	private int change_point;
	private int next_point;
	private int next_max;
	/// <summary>
	/// touch_base_level is the level at which the current plus hold pauses; it is set on press and
	/// raised after each pause.
	/// </summary>
	private int touch_base_level;
	/// <summary>
	/// touchTimer_plus and touchTimer_minus hold the hold time; a value above 0 means that button
	/// is held.
	/// </summary>
	private float touchTimer_plus;
	private float touchTimer_minus;

	/// <summary>
	/// Animation lock state used by setAnim and Update; animType picks the end action.
	/// </summary>
	private bool isAnimWait;
	private int animType;
	private float animTimer;
	private float animTime;

	//パス用デッキ情報
	private int[] deck_hp = new int[4];
	/// <summary>
	/// deck_hp holds HP per unit slot for the total; old_deck is the deck as loaded, compared with
	/// disp_deck to detect edits.
	/// </summary>
	private int[] old_deck = new int[5];
	/// <summary>
	/// old_name is the saved deck name and tmp_name the name accepted by the last successful name
	/// check.
	/// </summary>
	private string old_name = string.Empty;
	private string tmp_name = string.Empty;

	//ユニットID⇔スプライトの対応IDを作るのにつかう
	private int[] unit_id_list;
	/// <summary>
	/// Sprite caches parallel to unit_id_list and sp_id_list.
	/// </summary>
	private Sprite[] unit_sprite_list;
	private int[] sp_id_list;
	private Sprite[] sp_sprite_list;

	//カードリスト管理
	private long[] local_unit_list;
	/// <summary>
	/// local_unit_list and local_sp_list hold the filtered, sorted uniq ids whose order matches the
	/// list entries.
	/// </summary>
	private long[] local_sp_list;
	/// <summary>
	/// sort_type 0 to 6 picks the sort key and indexes sort_icon.
	/// </summary>
	private int sort_type;
	/// <summary>
	/// limit_type values of 0 mean no filter and also index the button icon arrays.
	/// </summary>
	private int limit_type_attribute;
	private int limit_type_race;
	private int limit_type_rarity;
	private int limit_type_ability;

	//レベルアップ用情報
	private int base_frontAttack;
	private int base_backAttack;
	private int base_hp;
	private int base_speed;
	/// <summary>
	/// base_lv and base_exp describe the selected card before spending, as loaded by dispCardParam.
	/// </summary>
	private int base_lv;
	private int base_exp;

	/// <summary>
	/// Rarity and number of cards feed GameUtil.GetMaxLevel for the level cap.
	/// </summary>
	private int selectCardRarity;
	private int selectCardNumberOfCards;

	/// <summary>
	/// select_card_type is 0 for unit cards and 1 for SP cards and chooses which list, prefab and
	/// server request are used.
	/// </summary>
	private int plus_lv;
	private int levelup_type;
	private int select_card_type;
	
	//フッター種別
	private int footer_mode;
	/// <summary>
	/// footer_mode is 0 when closed and 1 when open; while open, back, deck edit, card powerup,
	/// auto deck and the tabs are ignored.
	/// </summary>
	public GameObject footer;
	
	//長押しされたカードの種類
	private Vector3 press_pos;
	/// <summary>
	/// Long-press state: timer, card id, card type (0 unit, 1 SP) and whether a press is being
	/// tracked.
	/// </summary>
	private float press_timer;
	private int press_card_id;
	private int press_card_type;
	private bool isPress;

	//並び替え
	public Image race_button_icon;
	public Image attribute_button_icon;
	public Image rare_button_icon;
	public Image ability_button_icon;
	public Image sort_button_icon;

	/// <summary>
	/// Icon arrays indexed by the matching filter value or sort_type; see sortSelectCard for the
	/// sizes needed.
	/// </summary>
	public Sprite[] race_icon;
	public Sprite[] attribute_icon;
	public Sprite[] rare_icon;
	public Sprite[] ability_icon;
	public Sprite[] sort_icon;

	public GameObject reset_button_o;
	public GameObject race_button_o;
	public GameObject attribute_button_o;
	public GameObject rare_button_o;
	public GameObject ability_button_o;
	public GameObject sort_button_o;

	public Button race_button;
	public Button attribute_button;
	public Button rare_button;
	public Button ability_button;
	public Button sort_button;

	/// <summary>
	/// setUnitMode and setSpMode move rare_button_animation and sort_button_animation to
	/// mode-specific positions.
	/// </summary>
	public SortButtonAnimation race_button_animation;
	public SortButtonAnimation attribute_button_animation;
	public SortButtonAnimation rare_button_animation;
	public SortButtonAnimation ability_button_animation;
	public SortButtonAnimation sort_button_animation;

	//メニュー
	GameObject MainMenu;

	//カードサイズ小
	GameObject card_detail_small;

	//次のカードレベルに必要な経験値の一覧
	private long[] CARD_EXP_TABLE = new long[20]
	{
		0, 200, 700, 1900, 4200, 8000, 13700, 21700, 32400, 46200,
		51200, 56200, 61200, 66200, 71200, 76200, 81200, 86200, 91200, 96200
	};

	//長押し中のレベル変更処理
	private float autoIncrementTimer;
}
