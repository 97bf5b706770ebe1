/*
 * Runs a card-summon screen. It loads the gacha list and shows one gacha at a time, with a button
 * for each of its series. It opens a confirmation window, runs the draw by coin, ticket or
 * recovery ticket, plays a reveal sequence for each card and then lists the results. Browsing goes
 * Update, then GachaGetListConnection, then GachaGetListConnectionCallBack, then setGacha. A draw
 * goes from a button handler to a Gacha*Connection call, then GachaExecuteConnectionCallBack and
 * initEffect. After that, startEffect and showEffect are called again and again while Update
 * advances each frame. The sequence ends when startEffect passes the last card and endEffect calls
 * openGachaResult. The drawn cards are held in seven parallel arrays indexed by draw position.
 * initEffect builds, shuffles and reorders them, and Update, openGachaResult and DispDetail read
 * them.
 */
using UnityEngine;

public class SceneSummonMenu : SceneObject {

	/// <summary>
	/// Index into the gacha_info_* arrays of the gacha on screen. The arrow buttons change it by
	/// one. setGacha hides the arrows at either end, so those buttons cannot move it outside
	/// 0..Length-1.
	/// </summary>
	private int selectIndex = 0;
	/// <summary>
	/// Series chosen in openGachaConfirmation within the selected gacha. The coin and ticket
	/// execute handlers read it afterwards.
	/// </summary>
	private int selectSeriesIndex = 0;
	
	/// <summary>
	/// Series indices of the selected gacha, sorted ascending by commit_asset_amount.
	/// ButtonAction1Card, ButtonAction4Card and ButtonAction10Card take positions 0, 1 and 2 of
	/// this array, so each button's series comes from its sorted position and not from its card
	/// count.
	/// </summary>
	private int[] indexList;

	/// <summary>
	/// Current reveal step. It takes the showEffect typeID (0 normal summon, 1 rare summon, 2 point
	/// effect, 3 limit gauge, 4 limit release), and Update branches on it every frame.
	/// </summary>
	int animationType;
	/// <summary>
	/// True while a reveal step runs. hideEffect clears it, so Update stops advancing once a skip
	/// or the end of the sequence happens.
	/// </summary>
	bool isAnimation;
	/// <summary>
	/// Seconds since the last showEffect call, which resets it to 0. Only steps 0 and 1 read it,
	/// for the 4.3 second card reveal.
	/// </summary>
	private float summonAnimationTimer;

	/// <summary>
	/// Each effect object is paired with the Script_SpriteStudio_Root that Start finds among its
	/// children. Update polls that root's StatusIsPlaying to learn when the animation has finished.
	/// </summary>
	private GameObject summonEffect;
	private Script_SpriteStudio_Root summonEffectSpriteStudioRoot;

	private GameObject summonRareEffect;
	private Script_SpriteStudio_Root summonRareEffectSpriteStudioRoot;

	private GameObject kyokapointEffect;
	private Script_SpriteStudio_Root kyokapointEffectSpriteStudioRoot;

	private GameObject levelUpperLimitReleaseEffect;
	private Script_SpriteStudio_Root levelUpperLimitReleaseEffectSpriteStudioRoot;

	/// <summary>
	/// Background objects for rarities 3, 4 and 5 behind the revealed card. Any other rarity shows
	/// no background.
	/// </summary>
	private GameObject rare3BGEffect;
	private GameObject rare4BGEffect;
	private GameObject rare5BGEffect;

	/// <summary>
	/// Gauge image on the revealed card. Its fillAmount is animated during step 3.
	/// </summary>
	private GameObject levelLimitGaugeObject;

	/// <summary>
	/// Draw position (index into the arrays below) of the card being revealed.
	/// </summary>
	private int	animationIndex;

	/// <summary>
	/// Parallel arrays filled by initEffect. Index i in every array describes the same drawn card,
	/// so any reorder must move all seven together, as the shuffle in initEffect does.
	/// </summary>
	private long[] getIdList;
	private int[] getTypeList;
	private int[] getRareList;
	/// <summary>
	/// True when the card was already owned, so it shows points and a level-limit gauge instead of
	/// the New mark.
	/// </summary>
	private bool[] isKyokapoint;
	/// <summary>
	/// Owned-card count after this draw. It is set only for duplicates and stays 0 for new cards.
	/// </summary>
	private int[] numberOfCards;
	private bool[] isLevelUpperLimitRelease;
	private bool[] isLevelUpperLimitMax;

	private GameObject getCardImage;
	
	/// <summary>
	/// Seconds to wait once an animation has stopped before the next step. For step 3, which has no
	/// animation, it is the whole length of the step. showEffect sets it per step: 1.5 s for
	/// summons and release, 0.25 s for points, 3 s for the gauge.
	/// </summary>
	private float effectEndWait = 0f;

	//==============================================================================
	// virtual function
	//==============================================================================
	public override void Start () {
		base.Start ();

		// Header and footer buttons stay disabled until the list callback enables them again.
		// ButtonActionBack checks this flag, so Back does nothing while the first load is running.
		mainFrameComponent.SetHeaderFooterButtonEnable (false);

		Transform transform = null;

		// CanvasのカメラをSpriteStudioで使用してるカメラにする
		transform = gameObject.transform.Find("uGUI/SubCanvas");
		if(transform != null) {
			GameObject obj = transform.gameObject;
			if(obj != null) {
				Canvas canvas = obj.GetComponent<Canvas> ();
				if(canvas != null) {
					canvas.worldCamera = Camera.main;
				}
			}
		}

		// CanvasのカメラをSpriteStudioで使用してるカメラにする
		transform = gameObject.transform.Find("uGUI/EffectCanvas");
		if(transform != null) {
			GameObject obj = transform.gameObject;
			if(obj != null) {
				Canvas canvas = obj.GetComponent<Canvas> ();
				if(canvas != null) {
					canvas.worldCamera = Camera.main;
				}
			}
		}

		// エフェクトのセットアップ
		gameObject.transform.Find ("uGUI/SummonEffect/View").GetComponent<Script_SpriteStudio_ManagerDraw> ().CameraTarget = Camera.main;
		gameObject.transform.Find ("uGUI/SummonEffect/View").gameObject.GetComponent<Renderer> ().sortingOrder = 225;
		
		summonEffect = gameObject.transform.Find ("uGUI/SummonEffect/View/summon").gameObject;
		summonRareEffect = gameObject.transform.Find ("uGUI/SummonEffect/View/summon_sp").gameObject;
		kyokapointEffect = gameObject.transform.Find ("uGUI/SummonEffect/View/get_kyokapoint").gameObject;
		levelUpperLimitReleaseEffect = gameObject.transform.Find ("uGUI/SummonEffect/View/level_upper_limit_release").gameObject;

		// Each root is looked up with GetComponentInChildren, so an effect object without that
		// component leaves its root null, and later calls on it fail.
		summonEffectSpriteStudioRoot = summonEffect.GetComponentInChildren<Script_SpriteStudio_Root> ();
		summonRareEffectSpriteStudioRoot = summonRareEffect.GetComponentInChildren<Script_SpriteStudio_Root> ();
		kyokapointEffectSpriteStudioRoot = kyokapointEffect.GetComponentInChildren<Script_SpriteStudio_Root> ();
		levelUpperLimitReleaseEffectSpriteStudioRoot = levelUpperLimitReleaseEffect.GetComponentInChildren<Script_SpriteStudio_Root>();

		rare3BGEffect = gameObject.transform.Find ("uGUI/EffectCanvas/rare3").gameObject;
		rare4BGEffect = gameObject.transform.Find ("uGUI/EffectCanvas/rare4").gameObject;
		rare5BGEffect = gameObject.transform.Find ("uGUI/EffectCanvas/rare5").gameObject;

		getCardImage = gameObject.transform.Find ("uGUI/EffectCanvas/GetCardImage").gameObject;

		levelLimitGaugeObject = gameObject.transform.Find ("uGUI/EffectCanvas/GetCardImage/LevelLimit/LevelLimitGauge").gameObject;

		mainFrameComponent.SetHeaderDisp (true);
		mainFrameComponent.SetFooterDisp (true);

		// showEffect stops the BGM during the reveal and endEffect starts this track again.
		criManagerComponent.PlayBGM ("main_page");
	}

	protected override void initialize()
	{
		// The background sprite is set before base.initialize runs.
		gameObject.transform.Find ("uGUI/Canvas/BGImage").GetComponent<UnityEngine.UI.Image> ().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle ("haikei_002");

		base.initialize ();
	}

	public void Update()
	{
		// Initialization runs once, on the first Update rather than in Start, and is guarded by
		// isStartInitialize.
		if (!isInitialized) {
			if (!isStartInitialize) {
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
		} else {
			
			if( isActive )
			{
				// On the first active frame, cached player data is refreshed, the connecting
				// overlay is shown and the gacha list is requested. isFirstProc makes this happen
				// only once. The reveal logic below runs only on later frames.
				if (!isFirstProc) {
					gameManagerComponent.UpdateUnitInfo ();
					gameManagerComponent.UpdateSPCardInfo ();
					gameManagerComponent.UpdateBoosterInfo ();
					gameManagerComponent.UpdatePlayerPoint ();
					gameManagerComponent.UpdateItemInfo ();

					StartCoroutine (sceneControllerComponent.StartConnectingScene ());

					httpConnectionManagerComponent.GachaGetListConnection (new HttpConnectionManager.ConnectOnComplete (GachaGetListConnectionCallBack));

					isFirstProc = true;
				} else {
					// In every branch below, the step's animation plays first and effectEndWait is
					// counted down only after StatusIsPlaying turns false. Step 3 is the exception
					// and counts down from the start.
					if( isAnimation ) {
						float deltaTime = Time.deltaTime;
						summonAnimationTimer += deltaTime;
						
						// The reveal sequence per card is summon (0 or 1), then for duplicates the
						// gauge (3), then the limit release (4) if one happened, then the point
						// effect (2), then the next card. animationType is set only by
						// showEffect.
						if (animationType == 0) {
							if (summonEffectSpriteStudioRoot.StatusIsPlaying) {
								// From 4.3 s into the still-playing summon animation, the card
								// image and its rarity background are shown. Repeating
								// SetActive(true) on later frames has no further effect.
								if (summonAnimationTimer >= 4.3f) {
									getCardImage.SetActive(true);
									
									if( getRareList[animationIndex] == 3 ){
										rare3BGEffect.SetActive(true);
									}else if( getRareList[animationIndex] == 4 ){
										rare4BGEffect.SetActive(true);
									}else if( getRareList[animationIndex] == 5 ){
										rare5BGEffect.SetActive(true);
									}
								}
							} else {
								effectEndWait -= deltaTime;
								if (effectEndWait <= 0) {
									// A duplicate whose limit is already at its maximum goes
									// straight to the point effect and skips the gauge. A new card
									// goes directly to the next draw position.
									if (isKyokapoint [animationIndex]){
										if (isLevelUpperLimitMax[animationIndex]) {
											showEffect (2);
										} else {
											showEffect (3);
										}
									} else {
										startEffect (animationIndex + 1);
									}
								}
							}
						} else if (animationType == 1) {
							if (summonRareEffectSpriteStudioRoot.StatusIsPlaying) {
								if (summonAnimationTimer >= 4.3f) {
									getCardImage.SetActive(true);
									if( getRareList[animationIndex] == 3 ){
										rare3BGEffect.SetActive(true);
									}else if( getRareList[animationIndex] == 4 ){
										rare4BGEffect.SetActive(true);
									}else if( getRareList[animationIndex] == 5 ){
										rare5BGEffect.SetActive(true);
									}
								}
							} else {
								effectEndWait -= deltaTime;
								if (effectEndWait <= 0) {
									if (isKyokapoint [animationIndex]){
										if (isLevelUpperLimitMax[animationIndex]) {
											showEffect (2);
										} else {
											showEffect (3);
										}
									} else {
										startEffect (animationIndex + 1);
									}
								}
							}
						} else if (animationType == 2) {
							// Nothing happens while the point animation is playing. After it
							// stops, 0.25 s passes and the next card starts.
							if (kyokapointEffectSpriteStudioRoot.StatusIsPlaying) {
								
							} else {
								effectEndWait -= deltaTime;
								if (effectEndWait <= 0) {
									startEffect (animationIndex + 1);
								}
							}
						} else if (animationType == 3) {
							// Step 3 is timed only by effectEndWait, which starts at 3 s. When the
							// wait runs out, a release goes to step 4 and anything else goes to
							// the point effect.
							effectEndWait -= deltaTime;
							if (effectEndWait <= 0) {
								if (isLevelUpperLimitRelease[animationIndex]) {
									showEffect (4);
								} else {
									showEffect (2);
								}
							} else {
								//ゲージアニメーション
								float now = GameUtil.GetNextLevelLimitNextExpPer (getRareList [animationIndex], (numberOfCards [animationIndex] - 1), 0.766f);
								now = (0.766f <= now) ? 0f : now;
								float after = GameUtil.GetNextLevelLimitNextExpPer (getRareList [animationIndex], numberOfCards [animationIndex], 0.766f);
								// For the first second, while the wait falls from 3 to 2, the
								// value moves linearly from now to after, and then it stays at
								// after. Example: now 0.2, after 0.5, wait 2.5 gives 0.2 + 0.3 ×
								// 0.5 = 0.35, so the fill is 0.584.
								float animGain = (effectEndWait <= 2) ? after : now + ((after - now) * ((3f - effectEndWait) / 1f));
								levelLimitGaugeObject.GetComponent<UnityEngine.UI.Image> ().fillAmount = 0.234f + animGain;
							}
						} else if (animationType == 4) {
							// After the release animation stops, 1.5 s passes and the sequence
							// moves to the point effect.
							if (levelUpperLimitReleaseEffectSpriteStudioRoot.StatusIsPlaying) {

							} else {
								effectEndWait -= deltaTime;
								if (effectEndWait <= 0) {
									showEffect (2);
								}
							}
						}
					}
				}
			}
		}
	}

	public void GachaGetListConnectionCallBack()
	{
		// On success, the screen is rebuilt for the current selectIndex: 0 on the first load, and
		// the gacha that was already showing when openGachaResult refreshes the list. The overlay
		// is closed and the buttons are enabled whether or not the call succeeded.
		if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
			setGacha (selectIndex);
		} else {
			
		}

		sceneControllerComponent.EndConnectingSceneNow ();
		
		mainFrameComponent.SetHeaderFooterButtonEnable (true);
	}
	
	private void setGacha( int index )
	{
		// selectIndex is stored before the bounds check, so an index at or past the end is kept
		// even though nothing is redrawn.
		selectIndex = index;

		if (gameManagerComponent.gacha_info_gacha_id != null && index < gameManagerComponent.gacha_info_gacha_id.Length) {

			// The banner sprite is taken from the cache or downloaded. The color is then set to
			// white so the image shows unchanged.
			Sprite sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload (gameManagerComponent.gacha_info_gacha_banner_url [index], null, true);
			
			gameObject.transform.Find ("uGUI/SubCanvas/GachaBanner").GetComponent<UnityEngine.UI.Image> ().sprite = sprite;
			gameObject.transform.Find ("uGUI/SubCanvas/GachaBanner").GetComponent<UnityEngine.UI.Image> ().color = Color.white;
			
			if (gameManagerComponent.gacha_series_info_series_id != null && gameManagerComponent.gacha_series_info_series_id[index] != null) {
				//indexの初期化
				indexList = new int[gameManagerComponent.gacha_series_info_series_id[index].Length];
				for(int i = 0; i < indexList.Length; i ++){
					indexList[i] = i;
				}
				//ガチャボタンの表示
				for(int i = 0; i < indexList.Length-1; i ++){
					for(int z = indexList.Length-1; i < z; z --){
						int no1 = gameManagerComponent.gacha_series_info_commit_asset_amount[index][indexList[z]];
						int no2 = gameManagerComponent.gacha_series_info_commit_asset_amount[index][indexList[z-1]];
						if(no1 < no2){
							int num = indexList[z];
							indexList[z] = indexList[z-1];
							indexList[z-1] = num;
						}
					}
				}
				// All seven button variants are hidden first, so only variants that match a
				// present series are shown. A series whose count is not 1, 4 or 10 gets no button.
				string[] stringList = {"Button_1", "Button_4", "Button_10",
					"Button_1_Paid", "Button_4_Purchased", "Button_10_Paid", "Button_1_100"};
				for(int i = 0; i < stringList.Length; i ++){
					gameObject.transform.Find("uGUI/SubCanvas/" + stringList[i]).gameObject.SetActive(false);
				}
				for(int i = 0; i < indexList.Length; i ++){
					int count = gameManagerComponent.gacha_series_info_number_of_assets[index][indexList[i]];
					// Single-draw variant: the paid button if the paid-coin flag is 1, otherwise
					// the price-100 button if the price is 100, otherwise the plain button. The
					// child Image follows the price-100 test on its own, including for the paid
					// variant.
					if(count == 1){
						GameObject obj = null;
						if(gameManagerComponent.gacha_series_info_paid_coin_flag[index][indexList[i]] == 1){
							obj = gameObject.transform.Find("uGUI/SubCanvas/Button_1_Paid").gameObject;
						}else if(gameManagerComponent.gacha_series_info_price[index][indexList[i]] == 100){
							obj = gameObject.transform.Find("uGUI/SubCanvas/Button_1_100").gameObject;
						}else{
							obj = gameObject.transform.Find("uGUI/SubCanvas/Button_1").gameObject;
						}
						obj.SetActive(true);
						if(gameManagerComponent.gacha_series_info_price[index][indexList[i]] == 100){
							obj.transform.Find("Image").gameObject.SetActive(true);
						}else{
							obj.transform.Find("Image").gameObject.SetActive(false);
						}
						obj.GetComponent<MoveAnimationController>().SetAnimation(0);
					}else if(count == 4){
						GameObject obj = null;
						// The purchased variant of the four-draw button is used only when
						// total_count is positive and step_end_flag is 1. ButtonActionPurchased
						// handles it and only shows a message.
						if(0 < gameManagerComponent.gacha_series_info_total_count[index][indexList[i]]
						   && gameManagerComponent.gacha_series_info_step_end_flag[index][indexList[i]] == 1){
							obj = gameObject.transform.Find("uGUI/SubCanvas/Button_4_Purchased").gameObject;
						}else{
							obj = gameObject.transform.Find("uGUI/SubCanvas/Button_4").gameObject;
						}
						obj.SetActive(true);
						obj.GetComponent<MoveAnimationController>().SetAnimation(0);
					}else if(count == 10){
						GameObject obj = null;
						if(gameManagerComponent.gacha_series_info_paid_coin_flag[index][indexList[i]] == 1){
							obj = gameObject.transform.Find("uGUI/SubCanvas/Button_10_Paid").gameObject;
						}else{
							obj = gameObject.transform.Find("uGUI/SubCanvas/Button_10").gameObject;
						}
						obj.SetActive(true);
						// The ten-draw button's child Image is shown when the series has a
						// positive commit_asset_amount.
						if(0 < gameManagerComponent.gacha_series_info_commit_asset_amount[index][indexList[i]]){
							obj.transform.Find("Image").gameObject.SetActive(true);
						}else{
							obj.transform.Find("Image").gameObject.SetActive(false);
						}
						obj.GetComponent<MoveAnimationController>().SetAnimation(0);
					}
				}
			}
			// Exactly one currency frame is shown when the list is not empty. If any series of
			// this gacha has the paid flag, the frame shows paid coins. Otherwise, at the last
			// element, the frame shows coins and tickets. An empty list leaves both frames hidden.
			gameObject.transform.Find("uGUI/SubCanvas/PaidPCWaku").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/PCTicketWaku").gameObject.SetActive(false);
			for(int i = 0; i < gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex].Length; i ++){
				if(gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex][i] == 1){
					gameObject.transform.Find("uGUI/SubCanvas/PaidPCWaku").gameObject.SetActive(true);
					gameObject.transform.Find("uGUI/SubCanvas/PaidPCWaku/PaidPCNum")
						.GetComponent<UnityEngine.UI.Text>().text = gameManagerComponent.coin_info_has_paid_coins.ToString();
					gameObject.transform.Find("uGUI/SubCanvas/PaidPCWaku").GetComponent<MoveAnimationController>().SetAnimation(0);
					break;
				}else if(i == (gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex].Length - 1)){
					gameObject.transform.Find("uGUI/SubCanvas/PCTicketWaku").gameObject.SetActive(true);
					gameObject.transform.Find("uGUI/SubCanvas/PCTicketWaku/PCNum").GetComponent<UnityEngine.UI.Text>().
						text = gameManagerComponent.coin_info_has_coins.ToString();
					gameObject.transform.Find("uGUI/SubCanvas/PCTicketWaku").GetComponent<MoveAnimationController>().SetAnimation(0);
					// The ticket count is the amount held for item id 200001. If the item list is
					// null it shows 0. If that id is not in the list, the text is left as it was.
					if(gameManagerComponent.item_info_item_id == null){
						gameObject.transform.Find("uGUI/SubCanvas/PCTicketWaku/TicketNum")
							.GetComponent<UnityEngine.UI.Text>().text = "0";
					}else{
						for(int z = 0; z < gameManagerComponent.item_info_item_id.Length; z ++){
							if(gameManagerComponent.item_info_item_id[z] == 200001){
								gameObject.transform.Find("uGUI/SubCanvas/PCTicketWaku/TicketNum")
									.GetComponent<UnityEngine.UI.Text>().text
									= gameManagerComponent.item_info_amount[z].ToString();
								break;
							}
						}
					}
				}
			}
			// Each arrow is shown only when it can still move, so ButtonActionLeft and
			// ButtonActionRight keep selectIndex in range.
			if( 0 < selectIndex ) {
				gameObject.transform.Find ("uGUI/SubCanvas/ButtonLeft").gameObject.SetActive(true);
			} else {
				gameObject.transform.Find ("uGUI/SubCanvas/ButtonLeft").gameObject.SetActive(false);
			}
			
			if( selectIndex < gameManagerComponent.gacha_info_gacha_id.Length - 1) {
				gameObject.transform.Find ("uGUI/SubCanvas/ButtonRight").gameObject.SetActive(true);
			} else {
				gameObject.transform.Find ("uGUI/SubCanvas/ButtonRight").gameObject.SetActive(false);
			}
		}
	}

	private void openGachaConfirmation( int index ) {

		// The cache is refreshed before the window is built, so the coin and ticket amounts shown
		// are current.
		gameManagerComponent.UpdateUnitInfo ();
		gameManagerComponent.UpdateSPCardInfo ();
		gameManagerComponent.UpdateBoosterInfo ();
		gameManagerComponent.UpdatePlayerPoint ();
		gameManagerComponent.UpdateItemInfo ();

		// An open result panel is closed so the confirmation window replaces it.
		gameObject.transform.Find ("uGUI/SubCanvas/GachaResult").gameObject.SetActive (false);

		selectSeriesIndex = index;
		
		// The window opens only for a valid series index. An index out of range leaves
		// selectSeriesIndex set and shows nothing.
		if (gameManagerComponent.gacha_series_info_series_id[selectIndex] != null && index < gameManagerComponent.gacha_series_info_series_id[selectIndex].Length) {
			gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation").gameObject.SetActive (true);
			
			// Finds the master row whose GachaID matches the selected gacha. It falls back to row
			// 0 when no row matches, so the title then comes from the first master entry.
			int GachaMasterIndex = 0;
			for( int i = 0; i < gameManagerComponent.GachaMasterDataList.Length; i ++ ) {
				if( gameManagerComponent.GachaMasterDataList[i].GachaID == gameManagerComponent.gacha_info_gacha_id[selectIndex]) {
					GachaMasterIndex = i;
					break;
				}
			}

			string get_text = gameManagerComponent.GachaMasterDataList[GachaMasterIndex].GachaTitle;
			gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/GachaName").GetComponent<UnityEngine.UI.Text>().text = get_text;
			// The held amount for the gacha ticket is copied into gacha_ticket_item_info_amount
			// from the matching uniq id. If there is no match, the earlier value stays.
			for(int i = 0; i < gameManagerComponent.item_info_item_uniq_id.Length; i ++){
				if(gameManagerComponent.item_info_item_uniq_id[i] == gameManagerComponent.gacha_ticket_item_info_item_uniq_id){
					gameManagerComponent.gacha_ticket_item_info_amount = gameManagerComponent.item_info_amount[i];
					break;
				}
			}

			//必要ピリコ、コイン等表示
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/PaidPCWaku").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/PCWaku").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/TicketWaku").gameObject.SetActive(false);
			// A paid-coin series shows only the paid-coin balance. Any other series shows the coin
			// balance together with the ticket count found above.
			if(gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex][selectSeriesIndex] == 1){
				gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/PaidPCWaku").gameObject.SetActive(true);
				gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/PaidPCWaku/Num")
					.GetComponent<UnityEngine.UI.Text>().text = gameManagerComponent.coin_info_has_paid_coins.ToString();
			}else{
				gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/PCWaku").gameObject.SetActive(true);
				gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/TicketWaku").gameObject.SetActive(true);
				gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/PCWaku/Num")
					.GetComponent<UnityEngine.UI.Text>().text = gameManagerComponent.coin_info_has_coins.ToString();
				gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/TicketWaku/Num")
					.GetComponent<UnityEngine.UI.Text>().text = gameManagerComponent.gacha_ticket_item_info_amount.ToString();
			}
			
			
			if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 1 ) {
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/GachaInfo").GetComponent<UnityEngine.UI.Text>().text = "1回ガチャ";
			} else {
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/GachaInfo").GetComponent<UnityEngine.UI.Text>().text = gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index].ToString() + "回連続ガチャ";
			}
			
			// Every button is hidden and then rebuilt. Only series with 1 or 10 draws get an
			// execute button here, and the coin button starts at the left slot (-145).
			get_text = gameManagerComponent.gacha_series_info_price [selectIndex] [index] + "PC";
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/Button1Coin").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/Button10Coin").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/Button1Ticket").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/Button10Ticket").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/ButtonOwabi1Ticket").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/SubCanvas/GachaConfirmation/Window/ButtonOwabi10Ticket").gameObject.SetActive(false);
			if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 1 ) {
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button1Coin").gameObject.SetActive(true);
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button1Coin/Text").GetComponent<UnityEngine.UI.Text>().text = get_text;
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button1Coin").GetComponent<RectTransform>().anchoredPosition
					= new Vector2(-145f , -110f);
			} else if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 10 ) {
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button10Coin").gameObject.SetActive(true);
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button10Coin/Text").GetComponent<UnityEngine.UI.Text>().text = get_text;
				gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button10Coin").GetComponent<RectTransform>().anchoredPosition
					= new Vector2(-145f, -110f);
			}
			
			
			//べんりチケット実行ボタン
			if(gameManagerComponent.gacha_series_info_recovery_ticket_execute_flag
			   [selectIndex][index] != 0){
				if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 1 ) {
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/ButtonOwabi1Ticket").gameObject.SetActive(true);
				}else if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 10 ) {
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/ButtonOwabi10Ticket").gameObject.SetActive(true);
				}
			//ピリコガチャ実行ボタン	
			}else if(gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex][selectSeriesIndex] == 1){
				if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 1 ) {
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button1Coin")
						.GetComponent<RectTransform>().anchoredPosition
						= new Vector2(0f, -110f);
				} else if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 10 ) {
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button10Coin")
						.GetComponent<RectTransform>().anchoredPosition
						= new Vector2(0f, -110f);
				}
			//チケットガチャ実行ボタン	
			}else{
				if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 1 ) {
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button1Coin")
						.GetComponent<RectTransform>().anchoredPosition
						= new Vector2(-145f, -110f);
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button1Ticket").gameObject.SetActive(true);
					get_text = gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] + "枚";
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button1Ticket/Text")
						.GetComponent<UnityEngine.UI.Text>().text = get_text;
				} else if( gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] == 10 ) {
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button10Coin")
						.GetComponent<RectTransform>().anchoredPosition
						= new Vector2(-145f, -110f);
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button10Ticket").gameObject.SetActive(true);
					get_text = gameManagerComponent.gacha_series_info_number_of_assets[selectIndex][index] + "枚";
					gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation/Window/Button10Ticket/Text")
						.GetComponent<UnityEngine.UI.Text>().text = get_text;
				}
			}
		}
	}

	private void openGachaResult()
	{
		gameObject.transform.Find ("uGUI/SubCanvas/GachaResult").gameObject.SetActive (true);
		
		// Same master-row lookup as in openGachaConfirmation, with row 0 as the fallback.
		int GachaMasterIndex = 0;
		for( int i = 0; i < gameManagerComponent.GachaMasterDataList.Length; i ++ ) {
			if( gameManagerComponent.GachaMasterDataList[i].GachaID == gameManagerComponent.gacha_info_gacha_id[selectIndex]) {
				GachaMasterIndex = i;
				break;
			}
		}
		
		string get_text = gameManagerComponent.GachaMasterDataList [GachaMasterIndex].GachaTitle;
		gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/GachaName").GetComponent<UnityEngine.UI.Text> ().text = get_text;

		// All ten card frames, Card_0 to Card_9, and their markers are reset. Then one frame is
		// activated per drawn card, so a draw is expected to give at most ten cards.
		for (int i = 0; i < 10; i ++) {
			gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG").gameObject.SetActive(false);
			gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/New").gameObject.SetActive(false);
			gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i).gameObject.SetActive(false);
		}

		for (int i = 0; i < getIdList.Length; i ++){
			GameObject cardFrame = gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i).gameObject;
			cardFrame.SetActive(true);

			string version = null;
			string bundleName = null;
			string spriteName = null;
			string kyokaPointText = null;
			
			// Type 0 is a unit and type 1 an SP card. Both take the point value from
			// GetKyoukaPoint using rarity, evolution and parallel, and use the medium (_m) sprite
			// bundle of the card's version.
			if (getTypeList [i] == 0) {
				int index = GameUtil.GetUnitMasterIndex (gameManagerComponent, (int)getIdList[i]);
				kyokaPointText = gameManagerComponent.GetKyoukaPoint ((int)gameManagerComponent.UnitMasterDataList[index].Rarity
				                                               , gameManagerComponent.UnitMasterDataList[index].IsEvolution
				                                               , gameManagerComponent.UnitMasterDataList[index].IsParallel).ToString ();
				version = gameManagerComponent.UnitMasterDataList [index].Version;
				bundleName = "expansion" + version + "_m";
				// The id is zero-padded to four digits. Example: unit 12 with version 3 loads
				// sprite U0012m from bundle expansion3_m.
				spriteName = "U" + getIdList[i].ToString("D4") + "m";
			} else if(getTypeList [i] == 1) {
				int index = GameUtil.GetSpMasterIndex (gameManagerComponent, (int)getIdList[i]);
				kyokaPointText = gameManagerComponent.GetKyoukaPoint ((int)gameManagerComponent.SPCardMasterDataList[index].Rarity
				                                               , gameManagerComponent.SPCardMasterDataList[index].IsEvolution
				                                               , gameManagerComponent.SPCardMasterDataList[index].IsParallel).ToString ();
				version = gameManagerComponent.SPCardMasterDataList [index].Version;
				bundleName = "expansion" + version + "_m";
				spriteName = "S" + getIdList[i].ToString("D4") + "m";
			}
			// Duplicates show the point panel and level-limit gauge. New cards show only the New
			// marker.
			if( isKyokapoint[i] ){
				gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG").gameObject.SetActive(true);
				gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG/Num")
					.GetComponent<UnityEngine.UI.Text>().text = kyokaPointText;

				int maxLevel = GameUtil.GetMaxLevel(getRareList[i], numberOfCards[i] - 1) - 1;

				gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG/LevelLimit").gameObject.SetActive(true);
				// Unlike the reveal gauge, this one uses the full scale (1f) with no 0.234 offset.
				gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG/LevelLimit/LevelLimitGauge")
					.GetComponent<UnityEngine.UI.Image>().fillAmount = GameUtil.GetNextLevelLimitNextExpPer(getRareList[i], numberOfCards[i], 1f);

				// At or past the last column of MAX_LEVEL_PARAM, the limit text is hidden when
				// already at maximum. Otherwise it shows num/num, meaning the final step is
				// complete.
				if (GameUtil.MAX_LEVEL_PARAM.GetLength (1) <= (maxLevel + 1)) {
					if(isLevelUpperLimitMax[i]){
						gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG/LevelLimit").gameObject.SetActive(false);
					}else{
						int num = GameUtil.MAX_LEVEL_PARAM[getRareList[i] - 1, maxLevel]
							- GameUtil.MAX_LEVEL_PARAM[getRareList[i] - 1, maxLevel - 1];
						gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG/LevelLimit/Num")
							.GetComponent<UnityEngine.UI.Text>().text = num + "/" + num;
					}
				} else {
					// Otherwise the text is the progress inside the current step, hasNum over
					// totalNum, where totalNum is the width of the step between adjacent columns.
					// At maxLevel 9, totalNum is taken from column 10 instead.
					int hasNum = (numberOfCards[i] - 1) - GameUtil.MAX_LEVEL_PARAM[getRareList[i] - 1, maxLevel];
					int totalNum = GameUtil.MAX_LEVEL_PARAM[getRareList[i] - 1, maxLevel]
						- GameUtil.MAX_LEVEL_PARAM[getRareList[i] - 1, maxLevel - 1];
					totalNum = (maxLevel == 9) ? GameUtil.MAX_LEVEL_PARAM[getRareList[i] - 1, 10] : totalNum;
					gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i +"/KyoukaPointBG/LevelLimit/Num")
						.GetComponent<UnityEngine.UI.Text>().text = hasNum + "/" + totalNum;
				}
			}else{
				gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/CardList/Card_" + i + "/New").gameObject.SetActive(true);
			}
			cardFrame.GetComponent<UnityEngine.UI.Image>().sprite = 
				ResourceDownloadManager.GetSpriteFromAssetBundle (bundleName , spriteName);
		}
		// The points gained are worked out as a difference: the amounts are read,
		// UpdatePlayerPoint refreshes them, and they are read again. Example: ENHANCE 120 before
		// and 150 after shows 30. When update_player_point_type is null, both values show 0.
		long kyokaPoint = 0;
		long shinkaPoint = 0;
		if (gameManagerComponent.update_player_point_type != null) {
			for (int i = 0; i < gameManagerComponent.player_point_type.Length; i ++) {
				if(gameManagerComponent.player_point_type [i] == (int)PlayerPointType.ENHANCE){
					kyokaPoint = gameManagerComponent.player_point_amount [i];
				}else if(gameManagerComponent.player_point_type [i] == (int)PlayerPointType.EVOLUTE){
					shinkaPoint = gameManagerComponent.player_point_amount[i];
				}
			}
			gameManagerComponent.UpdatePlayerPoint();
			for (int i = 0; i < gameManagerComponent.player_point_type.Length; i ++) {
				if(gameManagerComponent.player_point_type [i] == (int)PlayerPointType.ENHANCE){
					kyokaPoint = gameManagerComponent.player_point_amount [i] - kyokaPoint;
				}else if(gameManagerComponent.player_point_type [i] == (int)PlayerPointType.EVOLUTE){
					shinkaPoint = gameManagerComponent.player_point_amount[i] - shinkaPoint;
				}
			}
		}
		
		gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/StatusBar/KyoukaPoint")
			.GetComponent<UnityEngine.UI.Text> ().text = kyokaPoint.ToString ();
		gameObject.transform.Find ("uGUI/SubCanvas/GachaResult/StatusBar/ShinkaPoint")
			.GetComponent<UnityEngine.UI.Text> ().text = shinkaPoint.ToString ();
		
		// The gacha list is requested again so that button states such as purchased steps match
		// the server. The callback redraws the screen for the same selectIndex.
		StartCoroutine (sceneControllerComponent.StartConnectingScene ());
		
		httpConnectionManagerComponent.GachaGetListConnection (new HttpConnectionManager.ConnectOnComplete (GachaGetListConnectionCallBack));
		
	}

	public void ButtonActionLeft() {
		criManagerComponent.PlaySE ("menu_select");
		setGacha (selectIndex - 1);
	}

	public void ButtonActionRight() {
		criManagerComponent.PlaySE ("menu_select");
		setGacha (selectIndex + 1);
	}

	public void ButtonAction1Card() {
		criManagerComponent.PlaySE ("menu_kettei2");
		// Takes the first sorted series, so indexList must have at least one entry.
		// ButtonAction4Card needs two and ButtonAction10Card needs three.
		openGachaConfirmation (indexList[0]);
	}

	public void ButtonAction4Card() {
		criManagerComponent.PlaySE ("menu_kettei2");
		openGachaConfirmation (indexList[1]);
	}

	public void ButtonAction10Card() {
		criManagerComponent.PlaySE ("menu_kettei2");
		openGachaConfirmation (indexList[2]);
	}

	public void ButtonActionPurchased() {
		criManagerComponent.PlaySE ("menu_kettei2");
		// Handler for the purchased four-draw button. It only shows an information window and
		// sends no request.
		mainFrameComponent.OpenGeneralPurposeWindow("確認", "購入済みです。", false, true, false, false, null);
	}
	
	public void ButtonActionLineup() {
		criManagerComponent.PlaySE ("menu_kettei2");
		// Opens the lineup URL of the gacha on screen in a web view.
		mainFrameComponent.OpenWebView (gameManagerComponent.gacha_info_gacha_lineup_url[selectIndex], 0, 0, 0, 150, false);
	}

	public void ButtonActionCoin() {
		criManagerComponent.PlaySE ("menu_kettei");
		
		// The cache is refreshed before the balance check below, so the comparison uses current
		// coin amounts.
		gameManagerComponent.UpdateUnitInfo ();
		gameManagerComponent.UpdateSPCardInfo ();
		gameManagerComponent.UpdateBoosterInfo ();
		gameManagerComponent.UpdatePlayerPoint ();
		gameManagerComponent.UpdateItemInfo ();

		gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation").gameObject.SetActive (false);
		
		// A paid-coin series compares its price with paid coins, and any other series compares it
		// with normal coins. If the price is more than the balance, the purchase prompt opens
		// instead.
		if( ( ( gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex][selectSeriesIndex] == 1 && gameManagerComponent.gacha_series_info_price[selectIndex][selectSeriesIndex]
		        <= gameManagerComponent.coin_info_has_paid_coins ) ||
		     ( gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex][selectSeriesIndex] != 1 && gameManagerComponent.gacha_series_info_price[selectIndex][selectSeriesIndex]
		           <= gameManagerComponent.coin_info_has_coins ) ) ) {
			
			// When the open event id is 3 and the series is a non-paid draw priced at 100, today's
			// date is saved under a PlayerPrefs key that ends with that event id.
			if( gameManagerComponent.open_event_info_gacha_event_info_event_id == 3
			   && gameManagerComponent.gacha_series_info_paid_coin_flag[selectIndex][selectSeriesIndex] != 1
				&& gameManagerComponent.gacha_series_info_price[selectIndex][selectSeriesIndex] == 100 ){
				PlayerPrefs.SetString("GachaEventEventID_" + gameManagerComponent.open_event_info_gacha_event_info_event_id, System.DateTime.Today.ToString());
			}
			
			StartCoroutine (sceneControllerComponent.StartConnectingScene ());
			
			httpConnectionManagerComponent.GachaExecuteByCoinConnection
				(new HttpConnectionManager.ConnectOnComplete (GachaExecuteConnectionCallBack)
				 , gameManagerComponent.gacha_info_gacha_id [selectIndex] , gameManagerComponent.gacha_series_info_series_id [selectIndex][selectSeriesIndex] );
			
		} else {
			// The prompt passes OpenPurchaseWindow as its callback, so only the YES button goes on
			// to the purchase window.
			mainFrameComponent.OpenGeneralPurposeWindow ("確認", "ピリオドコイン(PC)が不足しています。ピリオドコイン(PC)を購入しますか？", false, false, true, false, new MainFrame.GeneralPurposeWindowCallBack (this.OpenPurchaseWindow));
		}
	}

	public void ButtonActionTicket() {
		criManagerComponent.PlaySE ("menu_kettei");
		
		gameManagerComponent.UpdateUnitInfo ();
		gameManagerComponent.UpdateSPCardInfo ();
		gameManagerComponent.UpdateBoosterInfo ();
		gameManagerComponent.UpdatePlayerPoint ();
		gameManagerComponent.UpdateItemInfo ();

		gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation").gameObject.SetActive (false);

		// The recovery ticket is tried first, then the normal ticket. If neither flag is set, no
		// request is sent and a shortage message opens.
		if (gameManagerComponent.gacha_series_info_recovery_ticket_execute_flag
		    [selectIndex][selectSeriesIndex] != 0) {
			StartCoroutine (sceneControllerComponent.StartConnectingScene ());
			
			httpConnectionManagerComponent.GachaExecuteByRecoveryTicketConnection
				(new HttpConnectionManager.ConnectOnComplete (GachaExecuteConnectionCallBack)
				 , gameManagerComponent.gacha_info_gacha_id [selectIndex] , gameManagerComponent.gacha_series_info_series_id [selectIndex][selectSeriesIndex] );
		}else if (gameManagerComponent.gacha_series_info_ticket_execute_flag
		          [selectIndex][selectSeriesIndex] != 0){
			httpConnectionManagerComponent.GachaExecuteByTicketConnection
				(new HttpConnectionManager.ConnectOnComplete (GachaExecuteConnectionCallBack)
				 , gameManagerComponent.gacha_info_gacha_id [selectIndex] , gameManagerComponent.gacha_series_info_series_id [selectIndex][selectSeriesIndex] );
		} else {
			mainFrameComponent.OpenGeneralPurposeWindow("確認", "召喚に必要な「チケット」が不足しています。", false, true, false, false, null);
		}
	}

	public void ButtonActionClose() {
		criManagerComponent.PlaySE ("menu_kettei2");
		gameObject.transform.Find ("uGUI/SubCanvas/GachaConfirmation").gameObject.SetActive (false);
	}
	
	/// <summary>
	/// index is the draw position of a result card, so it must be within the arrays filled by the
	/// last initEffect. A type 0 entry opens the unit detail prefab, a type 1 entry opens the SP
	/// card prefab, and any other type opens nothing.
	/// </summary>
	public void DispDetail(int index) {
		criManagerComponent.PlaySE ("menu_select");
		
		if (getTypeList [index] == 0) {
			GameObject instance = Instantiate (Resources.Load("Prefab/UnitDetail", typeof(GameObject))) as GameObject;
			instance.transform.SetParent(gameObject.transform.Find("uGUI/SubCanvas"));
			// The instance is placed at the origin with a zero sizeDelta under SubCanvas.
			instance.transform.GetComponent<RectTransform>().position = Vector2.zero;
			instance.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
			instance.GetComponent<UnitDetail>().InitUnit( getIdList[index] , 1 , 1 , false , true );
		}else if(getTypeList [index] == 1) {
			GameObject instance = Instantiate (Resources.Load("Prefab/SPCardDetail", typeof(GameObject))) as GameObject;
			instance.transform.SetParent(gameObject.transform.Find("uGUI/SubCanvas"));
			instance.transform.GetComponent<RectTransform>().position = Vector2.zero;
			instance.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
			instance.GetComponent<SPCardDetail>().InitSPCard( getIdList[index] , 1 , 1 , false , true );
		
		}
	}
	
	public void OpenPurchaseWindow(string objectName) {
		// Only the button named ButtonGeneralPurposeWindowYES opens the purchase window. Every
		// other button name is ignored.
		if(objectName == "ButtonGeneralPurposeWindowYES") {
			mainFrameComponent.ShowPurchaseWindow(true);
		}
	}

	public void GachaExecuteConnectionCallBack()
	{
		// The overlay is closed first. A failed draw then leaves the screen as it is, with the
		// confirmation window already hidden.
		sceneControllerComponent.EndConnectingSceneNow ();

		if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
			initEffect ();
		} else {
			
		}
	}

	private void initEffect()
	{
		// 初期化
		int getCount = 0;
		// The total count is the sum of new units, duplicate units, new SP cards and duplicate SP
		// cards, with null lists counted as 0. The duplicate entries are filled below from the
		// *_number_of_cards_* arrays, so those arrays must have the same length as the duplicate_*
		// lists.
		if (gameManagerComponent.add_unit_info_unit_id != null) {
			getCount += gameManagerComponent.add_unit_info_unit_id.Length;
		}
		if (gameManagerComponent.duplicate_unit_id_list != null) {
			getCount += gameManagerComponent.duplicate_unit_id_list.Length;
		}
		if (gameManagerComponent.add_sp_info_sp_id != null) {
			getCount += gameManagerComponent.add_sp_info_sp_id.Length;
		}
		if (gameManagerComponent.duplicate_sp_id_list != null) {
			getCount += gameManagerComponent.duplicate_sp_id_list.Length;
		}
		getIdList = new long[getCount];
		getTypeList = new int[getCount];
		getRareList = new int[getCount];
		isKyokapoint = new bool[getCount];
		numberOfCards = new int[getCount];
		isLevelUpperLimitRelease = new bool[getCount];
		isLevelUpperLimitMax = new bool[getCount];
		int cnt = 0;
		
		// The fill order is new units, duplicate units, new SP cards, duplicate SP cards. cnt
		// keeps one running position across all four blocks.
		if (gameManagerComponent.add_unit_info_unit_id != null) {
			for(int i = 0; i < gameManagerComponent.add_unit_info_unit_id.Length; i ++ ) {
				getIdList[cnt] = gameManagerComponent.add_unit_info_unit_id[i];
				getTypeList[cnt] = 0;
				getRareList[cnt] = gameManagerComponent.add_unit_info_rarity[i];
				isKyokapoint[cnt] = false;
				cnt ++;
			}
		}
		
		// Duplicates take their id from the uniq id and their rarity from the master data, and
		// record the new owned count and whether this draw raised the level limit.
		if (gameManagerComponent.unit_number_of_cards_unit_uniq_id != null) {
			for(int i = 0; i < gameManagerComponent.unit_number_of_cards_unit_uniq_id.Length; i ++ ) {
				getIdList[cnt] = GameUtil.GetUnitIdFromUnitUniqId(gameManagerComponent, gameManagerComponent.unit_number_of_cards_unit_uniq_id[i]);
				getTypeList[cnt] = 0;
				getRareList[cnt] = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, (int)getIdList[cnt])].Rarity;
				isKyokapoint[cnt] = true;
				numberOfCards[cnt] = gameManagerComponent.unit_number_of_cards_number_of_cards[i];
				isLevelUpperLimitRelease[cnt] = gameManagerComponent.unit_number_of_cards_is_level_limit_update[i] == 1;
				// The maximum is worked out from the count before this draw (numberOfCards - 1).
				// The limit counts as at its maximum when that level reaches the column count of
				// MAX_LEVEL_PARAM and no release happened in this draw.
				int maxLevel = GameUtil.GetMaxLevel(getRareList[cnt], numberOfCards[cnt] - 1);
				isLevelUpperLimitMax[cnt] = GameUtil.MAX_LEVEL_PARAM.GetLength (1) <= maxLevel && !isLevelUpperLimitRelease[cnt];
				cnt ++;
			}
		}
		
		if (gameManagerComponent.add_sp_info_sp_id != null) {
			for(int i = 0; i < gameManagerComponent.add_sp_info_sp_id.Length; i ++ ) {
				getIdList[cnt] = gameManagerComponent.add_sp_info_sp_id[i];
				getTypeList[cnt] = 1;
				getRareList[cnt] = gameManagerComponent.add_sp_info_rarity[i];
				isKyokapoint[cnt] = false;
				cnt ++;
			}
		}
		
		if (gameManagerComponent.sp_number_of_cards_sp_uniq_id != null) {
			for(int i = 0; i < gameManagerComponent.sp_number_of_cards_sp_uniq_id.Length; i ++ ) {
				getIdList[cnt] = GameUtil.GetSpIdFromSpUniqId(gameManagerComponent, gameManagerComponent.sp_number_of_cards_sp_uniq_id[i]);
				getTypeList[cnt] = 1;
				getRareList[cnt] = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, (int)getIdList[cnt])].Rarity;
				isKyokapoint[cnt] = true;
				numberOfCards[cnt] = gameManagerComponent.sp_number_of_cards_number_of_cards[i];
				isLevelUpperLimitRelease[cnt] = gameManagerComponent.sp_number_of_cards_is_level_limit_update[i] == 1;
				int maxLevel = GameUtil.GetMaxLevel(getRareList[cnt], numberOfCards[cnt] - 1);
				isLevelUpperLimitMax[cnt] = GameUtil.MAX_LEVEL_PARAM.GetLength (1) <= maxLevel && !isLevelUpperLimitRelease[cnt];
				cnt ++;
			}
		}

		//適乱
		for (int j = Random.Range(10, 30); j >= 0; j--) {
			int a = Random.Range(0, getCount);
			int b = Random.Range(0, getCount);
			
			long swap_id = getIdList [a];
			getIdList [a] = getIdList [b];
			getIdList [b] = swap_id;
			
			int swap_type = getTypeList [a];
			getTypeList [a] = getTypeList [b];
			getTypeList [b] = swap_type;
			
			int swap_rare = getRareList [a];
			getRareList [a] = getRareList [b];
			getRareList [b] = swap_rare;
			
			bool swap_kyoka = isKyokapoint [a];
			isKyokapoint [a] = isKyokapoint [b];
			isKyokapoint [b] = swap_kyoka;

			int swap_card = numberOfCards [a];
			numberOfCards [a] = numberOfCards [b];
			numberOfCards [b] = swap_card;

			bool swap_isLevelUpperLimitRelease = isLevelUpperLimitRelease [a];
			isLevelUpperLimitRelease [a] = isLevelUpperLimitRelease [b];
			isLevelUpperLimitRelease [b] = swap_isLevelUpperLimitRelease;

			bool swap_isLevelUpperLimitMax = isLevelUpperLimitMax [a];
			isLevelUpperLimitMax [a] = isLevelUpperLimitMax [b];
			isLevelUpperLimitMax [b] = swap_isLevelUpperLimitMax;
		}
		
		//若い番地を新規に、後の番地を強化済みにする
		bool kadoubool = false;
		// For cards drawn more than once in the same pull (same type and ID), this moves the
		// duplicate flag so the earliest position is shown as a new card and later ones as upgrade
		// points. isKyokapoint moves together with the card count and level limit flags. The
		// loop repeats until a full pass makes no change, because one move can create another pair
		// to fix.
		do {
			kadoubool = false;
			for (int j = 0; j < getCount; j++) {
				for (int k = 0; k < getCount; k++) {
					if (j == k) {
						continue;
					}
					//検索開始
					if (getTypeList [j] == getTypeList [k]) {
						if (getIdList[j] == getIdList[k]) {
							
							if ( isKyokapoint[j] || isKyokapoint[k]) {
								
								// Type and id are equal here, so only the duplicate flag and the
								// data that belongs to duplicates need to move. Example: positions
								// 2 (duplicate) and 5 (new) of the same card become 2 new and 5
								// duplicate, and swapDuplicateState carries the count and limit
								// flags to 5.
								if ( j < k && isKyokapoint[j] && ! isKyokapoint[k]) {
									isKyokapoint[j] = false;
									isKyokapoint[k] = true;
									swapDuplicateState(j, k);
									kadoubool = true;
								} else if (k < j && ! isKyokapoint[j] && isKyokapoint[k]) {
									isKyokapoint[j] = true;
									isKyokapoint[k] = false;
									swapDuplicateState(j, k);
									kadoubool = true;
								}
							}
						}
					}
				}
			}
		} while (kadoubool);

		// The normal UI and Back are hidden during the reveal. Skip is shown so ButtonActionSkip
		// can jump to endEffect.
		gameObject.transform.Find ("uGUI/SubCanvas").gameObject.SetActive (false);
		gameObject.transform.Find ("uGUI/Canvas/ButtonBack").gameObject.SetActive (false);
		gameObject.transform.Find ("uGUI/EffectCanvas/ButtonSkip").gameObject.SetActive (true);

		mainFrameComponent.SetHeaderDisp (false);
		mainFrameComponent.SetFooterDisp (false);

		// The reveal starts at draw position 0, and each later card is started from Update.
		startEffect (0);
	}

	/// <summary>
	/// Swaps only the duplicate-specific arrays at the two positions. initEffect calls it after
	/// moving isKyokapoint, so the count and limit flags stay with whichever position is now the
	/// duplicate.
	/// </summary>
	private void swapDuplicateState(int a, int b)
	{
		int swap_card = numberOfCards [a];
		numberOfCards [a] = numberOfCards [b];
		numberOfCards [b] = swap_card;
		bool swap_release = isLevelUpperLimitRelease [a];
		isLevelUpperLimitRelease [a] = isLevelUpperLimitRelease [b];
		isLevelUpperLimitRelease [b] = swap_release;
		bool swap_max = isLevelUpperLimitMax [a];
		isLevelUpperLimitMax [a] = isLevelUpperLimitMax [b];
		isLevelUpperLimitMax [b] = swap_max;
	}

	private void startEffect(int index)
	{
		// The rarity backgrounds from the previous card are cleared before anything else.
		rare3BGEffect.SetActive (false);
		rare4BGEffect.SetActive (false);
		rare5BGEffect.SetActive (false);

		// Past the last position, the sequence ends and the results are shown. With zero drawn
		// cards, this happens at once.
		if (getTypeList.Length <= index) {
			endEffect();
		} else {
			animationIndex = index;

			sbyte rare = 0;
			Sprite sprite = null;
			
			// The rarity is read from the master data again, and the large (_l) sprite is loaded.
			// Example: SP card 7 loads S0007l.
			if( getTypeList[index] == 0 ){
				rare = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, (int)getIdList[index])].Rarity;
				string version = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, (int)getIdList[index])].Version;
				string bundleName = "expansion" + version + "_l";
				string spriteName = "U" + getIdList[index].ToString("D4") + "l";
				sprite = ResourceDownloadManager.GetSpriteFromAssetBundle (bundleName , spriteName);
			}else{
				rare = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, (int)getIdList[index])].Rarity;
				string version = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, (int)getIdList[index])].Version;
				string bundleName = "expansion" + version + "_l";
				string spriteName = "S" + getIdList[index].ToString("D4") + "l";
				sprite = ResourceDownloadManager.GetSpriteFromAssetBundle (bundleName , spriteName);
			}
			
			getCardImage.GetComponent<UnityEngine.UI.Image> ().sprite = sprite;
			// The card stays hidden until Update reveals it 4.3 s into the summon animation.
			getCardImage.SetActive (false);
			
			// Rarity 4 and above uses the rare summon effect (1). Anything lower uses the normal
			// one (0).
			if ( 4 <= rare) {
				showEffect (1);
			} else {
				showEffect (0);
			}
		}
	}

	private void endEffect()
	{
		hideEffect ();
		gameObject.transform.Find ("uGUI/SubCanvas").gameObject.SetActive (true);
		gameObject.transform.Find ("uGUI/Canvas/ButtonBack").gameObject.SetActive (true);
		gameObject.transform.Find ("uGUI/EffectCanvas/ButtonSkip").gameObject.SetActive (false);

		mainFrameComponent.SetHeaderDisp (true);
		mainFrameComponent.SetFooterDisp (true);

		openGachaResult();

		// Cached player data is refreshed after the results are built, because openGachaResult
		// reads point amounts before calling UpdatePlayerPoint itself.
		gameManagerComponent.UpdateUnitInfo ();
		gameManagerComponent.UpdateSPCardInfo ();
		gameManagerComponent.UpdateBoosterInfo ();
		gameManagerComponent.UpdatePlayerPoint ();
		gameManagerComponent.UpdateItemInfo ();

		criManagerComponent.PlayBGM ("main_page");
	}

	private void showEffect( int typeID)
	{
		// Steps 3 and 4 keep the card image visible because they play over the revealed card. The
		// other steps hide it.
		hideEffect (typeID == 3 || typeID == 4);
		// BGM is stopped on every step, and endEffect starts it again.
		criManagerComponent.StopBGM ();

		if (typeID == 0) {
			effectEndWait = 1.5f;
			summonEffect.SetActive (true);
			summonEffectSpriteStudioRoot.AnimationPlay (-1, -1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty,
			                                          int.MinValue, string.Empty, int.MaxValue);
			criManagerComponent.PlaySE ("gacha1");
		} else if (typeID == 1) {
			effectEndWait = 1.5f;
			summonRareEffect.SetActive (true);
			summonRareEffectSpriteStudioRoot.AnimationPlay (-1, -1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty,
			                                            int.MinValue, string.Empty, int.MaxValue);
			criManagerComponent.PlaySE ("gacha2");
		} else if (typeID == 2) {
			effectEndWait = 0.25f;
			kyokapointEffect.SetActive (true);
			kyokapointEffectSpriteStudioRoot.AnimationPlay (-1, -1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty,
			                                                int.MinValue, string.Empty, int.MaxValue);
			criManagerComponent.PlaySE ("convert");
		} else if (typeID == 3) {
			// The gauge step has no animation. It shows the LevelLimit panel, sets the starting
			// fill for the previous count with the 0.234 offset, and writes the count text with
			// the 枚 suffix. Update then animates the fill.
			effectEndWait = 3f;
			gameObject.transform.Find ("uGUI/EffectCanvas/GetCardImage/LevelLimit").gameObject.SetActive (true);

			levelLimitGaugeObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 0.234f + GameUtil.GetNextLevelLimitNextExpPer(getRareList[animationIndex], (numberOfCards[animationIndex] - 1), 0.766f);
			int maxLevel = GameUtil.GetMaxLevel(getRareList[animationIndex],  (numberOfCards[animationIndex] - 1)) - 1;

			// This uses the same step arithmetic as openGachaResult: num/num at or past the last
			// column, and otherwise progress within the step, with column 10 as the total at
			// maxLevel 9.
			if( GameUtil.MAX_LEVEL_PARAM.GetLength (1) <= (maxLevel + 1) ) {
				int num = GameUtil.MAX_LEVEL_PARAM [getRareList [animationIndex] - 1, maxLevel] 
					- GameUtil.MAX_LEVEL_PARAM [getRareList [animationIndex] - 1, maxLevel - 1];
				gameObject.transform.Find ("uGUI/EffectCanvas/GetCardImage/LevelLimit/Num").GetComponent<UnityEngine.UI.Text> ().text = num + "/" + num + "枚";
			} else {
				int hasNum = (numberOfCards [animationIndex] - 1) - GameUtil.MAX_LEVEL_PARAM [getRareList [animationIndex] - 1, maxLevel];
				int totalNum = GameUtil.MAX_LEVEL_PARAM [getRareList [animationIndex] - 1, maxLevel] 
					- GameUtil.MAX_LEVEL_PARAM [getRareList [animationIndex] - 1, maxLevel - 1];
				totalNum = (maxLevel == 9) ? GameUtil.MAX_LEVEL_PARAM [getRareList [animationIndex] - 1, 10] : totalNum;
				gameObject.transform.Find ("uGUI/EffectCanvas/GetCardImage/LevelLimit/Num").GetComponent<UnityEngine.UI.Text> ().text = hasNum + "/" + totalNum + "枚";
			}
		} else if (typeID == 4) {
			effectEndWait = 1.5f;
			levelUpperLimitReleaseEffect.SetActive(true);
			levelUpperLimitReleaseEffectSpriteStudioRoot.AnimationPlay (-1, -1, -1, 0f, Script_SpriteStudio_Root.PlayStyle.NO_CHANGE, string.Empty,
			                                                int.MinValue, string.Empty, int.MaxValue);
			criManagerComponent.PlaySE ("card_lvup");
		}

		// Resetting the timer and setting the type last means that Update, on its next frame,
		// handles only the new step.
		summonAnimationTimer = 0;
		animationType = typeID;
		isAnimation = true;
	}

	/// <summary>
	/// Stops and deactivates all four animations and the rarity backgrounds and hides the gauge
	/// panel. isAnimation is cleared so Update stops advancing. isCardDispFlag decides whether the
	/// revealed card stays on screen.
	/// </summary>
	private void hideEffect(bool isCardDispFlag = false)
	{
		isAnimation = false;

		rare3BGEffect.SetActive (false);
		rare4BGEffect.SetActive (false);
		rare5BGEffect.SetActive (false);
	
		summonEffectSpriteStudioRoot.AnimationStop ();
		summonRareEffectSpriteStudioRoot.AnimationStop ();
		kyokapointEffectSpriteStudioRoot.AnimationStop ();
		levelUpperLimitReleaseEffectSpriteStudioRoot.AnimationStop ();
		
		summonEffect.SetActive (false);
		summonRareEffect.SetActive (false);
		kyokapointEffect.SetActive (false);
		levelUpperLimitReleaseEffect.SetActive (false);

		gameObject.transform.Find ("uGUI/EffectCanvas/GetCardImage/LevelLimit").gameObject.SetActive (false);
		getCardImage.SetActive (isCardDispFlag);
	}

	public override void ButtonActionBack() {
		// Back works only once the header and footer buttons are enabled. With results open, it
		// closes the result panel first. Otherwise it leaves for SceneMyPage.
		if (mainFrameComponent.IsHeaderFooterButtonEnable ()) {
			criManagerComponent.PlaySE ("menu_kettei2");

			if (gameObject.transform.Find ("uGUI/SubCanvas/GachaResult").gameObject.activeSelf) {
				gameObject.transform.Find ("uGUI/SubCanvas/GachaResult").gameObject.SetActive (false);
			} else {
				sceneControllerComponent.SetNextSceneName("SceneMyPage");
			}
		}
	}
	
	public void ButtonActionSkip() {
		// Stops the sounds still playing from the reveal. endEffect then hides every effect,
		// clears isAnimation and opens the results for all drawn cards at once.
		criManagerComponent.StopSE ();
		criManagerComponent.PlaySE ("menu_kettei2");
		endEffect ();
	}
	
	//==============================================================================
	// function : Event
	//==============================================================================
	
	
	public override void SceneEnable() {
		
		base.SceneEnable ();
	}
	
	public override void SceneDisable() {
		
		base.SceneDisable ();
	}
}
