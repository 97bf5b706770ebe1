/*
 * Drives the post-battle result screen as a staged sequence: a score or arena-point tally, then
 * the deck experience bars, then an optional soul-card draw that reveals each obtained card in
 * turn. Update runs initialize once on its first frame. After that it advances several timers
 * (timer, exp_anim_timer, exp_anim_timer2, soulcard_anim_timer) whose thresholds switch panels and
 * effects on, while the OnClick handlers move from one stage to the next. The score OK handler
 * reads the deck's unit and SP values, asks the game manager to reload them, and keeps both sets
 * for the bar animation. The use button sends the soul-card request, and its callback fills the
 * per-card arrays that nextGetCard steps through. isConnectionWait halts Update and the stage
 * handlers while a request is out, and every exit picks its next scene through SetNextSceneName,
 * usually by BattleKind.
 */
using UnityEngine;
using UnityEngine.Networking;
using Kayac;

/// <summary>
/// Result scene object. The public fields are UI references assigned in the Inspector; the private
/// fields hold the state of the current run's staged animations.
/// </summary>
public class SceneResult : SceneObject
{

	/// <summary>
	/// Length in seconds of each of the two experience-bar phases. Progress is (EXP_ANIM_TIME -
	/// remaining) / EXP_ANIM_TIME, so with 0.2 s remaining a bar is 60% through its phase.
	/// </summary>
	const float EXP_ANIM_TIME = 0.5f;

	/// <summary>
	/// Set by OnClick_use_button when the soul-card request goes out, and cleared in
	/// UseSoulCardConnectionCallback. While it is true, Update and the stage and click handlers
	/// return at once; the two soul-count arrow buttons do not check it.
	/// </summary>
	private	bool isConnectionWait;

	public UnityEngine.UI.Image			background_image;
	/// <summary>
	/// While this tutorial panel is active, Update returns before any result stage runs or
	/// judge_base is shown.
	/// </summary>
	public GameObject					battle_tutorial;
	public BattleTutorialController		battle_tutorial_controller;					//!< チュートリアルコントローラ

	public UnityEngine.UI.Image			player_avatar;								//!< プレイヤーアバター
	public UnityEngine.UI.Text			player_title;								//!< プレイヤー称号
	public UnityEngine.UI.Text			player_level;								//!< プレイヤーレベル
	public UnityEngine.UI.Text			player_name;								//!< プレイヤー名

	public GameObject					judge_base;
	public UnityEngine.UI.Image			judge;
	/// <summary>
	/// Indexed by BattleResult: 1 uses entry 1, 2 uses entry 2, and any other value uses entry 0.
	/// </summary>
	public Sprite[]						judge_sprite;

	public UnityEngine.UI.Text			soul_card_num;
	public UnityEngine.UI.Text			soul_card_use_max;							//!< 消費MAX
	public UnityEngine.UI.Text			soul_card_use_num;							//!< 消費量

	/// <summary>
	/// Refreshed every Update from SoulCardInfoHasSoulCards. OnClick_use_button compares
	/// card_use_num with it before sending a request.
	/// </summary>
	private	int							soul_card;									//!< 所持ソウルカード
	/// <summary>
	/// Set by OnClick_exp_ok_button to the number of souls, or to 1 on the single-soul path.
	/// card_use_num starts equal to it, and the arrow buttons keep card_use_num within
	/// 1..card_use_max.
	/// </summary>
	private	int							card_use_max;								//!< ソウルカード消費上限
	private	int							card_use_num;								//!< ソウルカード消費数

	public UnityEngine.UI.Image			get_card_img;								//!< カードイメージ

	private	float						timer;										//!< 表示タイマー
	private bool						isFadeIn;
	private bool						isFadeOut;
	private float						fadeTimer;

	/// <summary>
	/// Read from the ENHANCE entry of player_point_amount just before the soul-card request is
	/// sent.
	/// </summary>
	private	long						powerup_point_before;						//!< 強化ポイント（ゲット前）
	private	long						powerup_point;								//!< 強化ポイント
	/// <summary>
	/// Zero for a newly obtained card, or the points from GetKyoukaPoint for a duplicate. Update
	/// uses this value to choose between the new-card reveal and the point-conversion reveal.
	/// </summary>
	private	long						powerup_point_add;							//!< 強化増加量

	private	string						card_name;									//!< カード名称

	public	UnityEngine.UI.Text			soul_gacha_message;
	public	UnityEngine.UI.Text			gacha_result_message;

	public	GameObject					get_powerup_point;							//!< 強化ポイント獲得エフェクト
	public	GameObject					get_card;									//!< カード獲得エフェクト
	public	GameObject					get_card_effect3;							//!< カード獲得ソウルエフェクト(レア度3)
	public	GameObject					get_card_effect4;							//!< カード獲得ソウルエフェクト(レア度4)
	public	GameObject					get_card_effect5;							//!< カード獲得ソウルエフェクト(レア度5)
	public	GameObject					get_card_effect;							//!< カード獲得演出エフェクト
	public	GameObject					get_kyokapoint;								//!< 強化ポイント獲得エフェクト
	public	GameObject					get_card_navi;								//!< ソウルカード獲得ナビ

	/// <summary>
	/// Found by path in Start. Update and nextGetCard toggle them every card, so they must be
	/// resolved before the first soul-card result arrives.
	/// </summary>
	private	GameObject					levelLimitObject;							//!< 限界突破ゲージのゲームオブジェクト
	private	GameObject					levelLimitGaugeObject;						//!< 限界突破ゲージのゲームオブジェクト
	private	GameObject					levelLimitEffectObject;						//!< 限界突破演出のゲームオブジェクト

	/// <summary>
	/// Reset for each card by nextGetCard and the connection callback, and filled only for
	/// duplicate cards. nowCardNumberOfCards is the card count after this draw; the gauge code uses
	/// count - 1 as the state before it.
	/// </summary>
	private int nowCardRarity = 0;													//!< 限界突破ゲージのレアリティ
	private int nowCardNumberOfCards = 0;											//!< 限界突破ゲージのNo
	private bool isNowCardLevelLimitRelease = false;								//!< 限界突破ゲージの解放
	/// <summary>
	/// True when GetMaxLevel for the previous count has reached the column count of MAX_LEVEL_PARAM
	/// and this draw did not release the limit. Update then skips the gauge and release stages.
	/// </summary>
	private bool isNowCardLevelUpperLimitMax = false;								//!< 限界突破ゲージのレベル限界到達

	public GameObject					card_text_area;
	public GameObject					card_text_area_bg1;
	public GameObject					card_text_area_bg2;
	public UnityEngine.UI.Text			card_text_area_bg1_text1;
	public UnityEngine.UI.Text			card_text_area_bg1_text2;
	public UnityEngine.UI.Text			card_text_area_bg1_text3;
	public UnityEngine.UI.Text			card_text_area_bg1_text4;
	public UnityEngine.UI.Text			card_text_area_bg1_text5;
	public UnityEngine.UI.Text			card_text_area_bg1_text6;
	public UnityEngine.UI.Text			card_text_area_bg1_text7;
	public UnityEngine.UI.Text			card_text_area_bg1_text8;
	public UnityEngine.UI.Text			card_text_area_bg1_text9;
	public UnityEngine.UI.Text			card_text_area_bg1_text10;
	public UnityEngine.UI.Text			card_text_area_bg1_text11;
	public UnityEngine.UI.Text			card_text_area_bg1_text12;
	public UnityEngine.UI.Text			card_text_area_bg1_text13;
	public UnityEngine.UI.Text			card_text_area_bg2_text1;
	public UnityEngine.UI.Text			card_text_area_bg2_text2;
	public UnityEngine.UI.Text			card_text_area_bg2_text3;
	public UnityEngine.UI.Text			card_text_area_bg2_text4;
	public UnityEngine.UI.Text			card_text_area_bg2_text5;

	//経験値アニメ用
	private float exp_anim_timer = 0.0f;
	/// <summary>
	/// Second experience phase. It starts at EXP_ANIM_TIME when the first phase ends and only
	/// animates bars whose level changed.
	/// </summary>
	private float exp_anim_timer2 = 0.0f;

	//ソウルカードアニメ用
	private float soulcard_anim_timer = 0.0f;

	public UnityEngine.UI.Image player_exp_bar1;
	public UnityEngine.UI.Image player_exp_bar2;
	public GameObject player_levelup;

	public UnityEngine.UI.Text player_add_exp;

	/// <summary>
	/// Per-slot values for the four deck units. The _before arrays are read before the unit info
	/// reload and the others after it, so the bars can animate from one to the other.
	/// </summary>
	private int[] unit_level_before = new int[4];
	private int[] unit_level = new int[4];
	private int[] unit_exp_before = new int[4];
	private int[] unit_exp = new int[4];
	private int[] unit_hp_after = new int[4];
	private int[] unit_front_after = new int[4];
	private int[] unit_back_after = new int[4];
	private int[] unit_speed_after = new int[4];

	/// <summary>
	/// Index of the selected deck, from SelectedDeckNo, into the deck_info lists.
	/// </summary>
	private int deck_index;

	public UnityEngine.UI.Text deck_hp;
	public UnityEngine.UI.Text deck_name;

	public UnityEngine.UI.Image sp_exp_bar1;
	public UnityEngine.UI.Image sp_exp_bar2;
	public UnityEngine.GameObject sp_levelup;

	public UnityEngine.UI.Text sp_add_exp;

	public UnityEngine.UI.Text sp_charge;
	public UnityEngine.UI.Image sp_card_img;

	private int sp_level_before = 0;
	private int sp_level = 0;
	public UnityEngine.UI.Text sp_level_text;

	private int sp_exp_before = 0;
	private int sp_exp = 0;

	/// <summary>
	/// Indexed 0..3 to match the deck slots. bar1 shows the target state and bar2 is the bar that
	/// animates.
	/// </summary>
	public UnityEngine.UI.Image[] unit_card_img;
	public UnityEngine.UI.Image[] unit_exp_bar1;
	public UnityEngine.UI.Image[] unit_exp_bar2;
	public GameObject[] unit_levelup;

	public UnityEngine.UI.Text[] unit_add_exp;

	public UnityEngine.UI.Text[] unit_hp;
	public UnityEngine.UI.Text[] unit_front;
	public UnityEngine.UI.Text[] unit_back;
	public UnityEngine.UI.Text[] unit_speed;
	public UnityEngine.UI.Text[] unit_level_text;

	/// <summary>
	/// Sum of the four units' HP after the reload, written to deck_hp when the first experience
	/// phase finishes.
	/// </summary>
	private int deck_hp_after = 0;

	public GameObject skill_window;
	public GameObject skill_level_normal;
	public GameObject skill_level_update;
	public UnityEngine.UI.Text skill_window_text;
	public UnityEngine.UI.Text skill_name;
	public UnityEngine.UI.Text skill_level;
	public UnityEngine.UI.Text skill_level_up;
	public UnityEngine.UI.Text skill_text;

	public GameObject score_ok_button;
	public GameObject exp_ok_button;

	/// <summary>
	/// Makes the recording stop and the post run only once per result screen, although Update
	/// checks every frame.
	/// </summary>
	private bool isLobiFlag;
	private int total_score = 0;
	/// <summary>
	/// Rarity of the card being revealed. Update shows a soul effect only for 3, 4 or 5; other
	/// values show none.
	/// </summary>
	private int card_rarity;

	/// <summary>
	/// At most one detail prefab instance exists. The disp methods destroy the previous one before
	/// creating the next.
	/// </summary>
	private	GameObject		card_detail_small;					//!< カード詳細

	public GameObject rank;
	public UnityEngine.UI.Image rank_image;
	public Sprite[] rank_sprite;

	public GameObject[] souls;                                      //!< リザルト演出画像
	/// <summary>
	/// Index of the next card nextGetCard will show; it is incremented after that card is set up.
	/// When it reaches get_cards, nextGetCard returns false.
	/// </summary>
	private int	disp_get_cards;					//!< 表示中のカード
	private int	get_cards;						//!< ゲットしたカード
	/// <summary>
	/// Five per-card slots, filled by the connection callback in this order: new units, duplicate
	/// units, new SP cards, duplicate SP cards. get_card_num and get_card_limit_break are written
	/// only for duplicates.
	/// </summary>
	bool[] get_card_powerup_point = new bool[5];					//!< 強化ポイントか
	int[] get_card_type = new int[5];							//!< カードタイプ
	int[] get_card_id = new int[5];								//!< カードID
	int   [] get_card_num = new int[5];							//!< カード枚数
	bool[] get_card_limit_break = new bool[5];						//!< 限界突破したかどうか
	/// <summary>
	/// False until Update starts the intro effect for the current card; nextGetCard clears it so
	/// the next card replays the intro.
	/// </summary>
	private bool is_card_effect_start;
	/// <summary>
	/// Sum of the five arena point components. It is used for the tally total and for the
	/// network-battle post.
	/// </summary>
	long arena_point;
	/// <summary>
	/// Cumulative experience totals for cards. Entry lv is the total at which level lv + 1 begins,
	/// so level lv spans entries lv-1..lv: level 2 runs from 200 to 700, which is 500 wide.
	/// getNextPoint and getNextPointMax read it.
	/// </summary>
	readonly long[] CARD_EXP_TABLE = {
			0,		// 			Lv01
			200,	// 			Lv02
			700,	// 			Lv03
			1900,	// 			Lv04
			4200,	// 			Lv05
			8000,	// 			Lv06
			13700,	// 			Lv07
			21700,	// 			Lv08
			32400,	// 			Lv09
			46200,	// 			Lv10
		51200,	// 			Lv11
		56200,	// 			Lv12
		61200,	// 			Lv13
		66200,	// 			Lv14
		71200,	// 			Lv15
		76200,	// 			Lv16
		81200,	// 			Lv17
		86200,	// 			Lv18
		91200,	// 			Lv19
		96200,	// 			Lv20
	};

    public override void Start()
	{
		// Runs base setup first so the shared component references used below are available.
		base.Start();

		//バトルチュートリアルを取得する
		GameObject uguiCanvasTutorial = gameObject.transform.Find("uGUI/CanvasTutorial").gameObject;
		// The tutorial canvas and the SpriteStudio draw manager render with the main camera. The
		// View renderer gets sortingOrder 1 so it draws above order-0 renderers in its sorting
		// layer.
		Canvas canvasTutorial = uguiCanvasTutorial.GetComponent<Canvas>();
		canvasTutorial.worldCamera = Camera.main;

		Script_SpriteStudio_ManagerDraw scriptSpriteStudioManagerDraw = transform.Find("uGUI/Canvas/soul_gacha_result/View").GetComponent<Script_SpriteStudio_ManagerDraw>();

		scriptSpriteStudioManagerDraw.CameraTarget = Camera.main;
		transform.Find("uGUI/Canvas/soul_gacha_result/View").gameObject.GetComponent<Renderer>().sortingOrder = 1;

		// Hides the shared header and footer for the whole result screen.
		mainFrameComponent.SetHeaderDisp (false);
		mainFrameComponent.SetFooterDisp (false);

		// Win music plays only for BattleResult 1; a loss and any other result both get the lose
		// track.
		if(gameManagerComponent.BattleResult == 1)
		{
			criManagerComponent.PlayBGM("win_result");
		}
		else
		{
			criManagerComponent.PlayBGM("lose_result");
		}

		if(gameManagerComponent.BattleKind == 5)
		{//チュートリアルの場合
			// For BattleKind 5, stores 9 in the TutorialState preference.
			PlayerPrefs.SetInt ("TutorialState", 9);
		}

		// Caches the level-limit gauge, its fill image and the release effect by scene path for
		// the duplicate-card reveal.
		levelLimitObject = gameObject.transform.Find("uGUI/Canvas/soul_gacha_result/get_card/LevelLimit").gameObject;
		levelLimitGaugeObject = gameObject.transform.Find("uGUI/Canvas/soul_gacha_result/get_card/LevelLimit/LevelLimitGauge").gameObject;
		levelLimitEffectObject = gameObject.transform.Find("uGUI/Canvas/soul_gacha_result/View/P0_e_37_Control").gameObject;
	}

	protected override void initialize()
	{
 		// Loads the background sprite by name from the asset bundle.
 		background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle ("haikei_019");

		
	if(gameManagerComponent.BattleResult == 1)
		{
			judge.sprite = judge_sprite[1];
		}
		else if(gameManagerComponent.BattleResult == 2)
		{
			judge.sprite = judge_sprite[2];
		}
		else
		{
			judge.sprite = judge_sprite[0];
		}

		// プレイヤー情報
		//アバター
		player_avatar.sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(httpConnectionManagerComponent.GetAvatarImageURL() + gameManagerComponent.avatar_image_path_list_1, "player_list_1");

		// 称号名
		player_title.text = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex (gameManagerComponent, GameUtil.GetPlayerTitleId (gameManagerComponent, gameManagerComponent.title_uniq_id))].TitleName;

		//レベル表示
		player_level.text = "Lv." + gameManagerComponent.player_level_before;

		//レベルプラス表示
		if(gameManagerComponent.is_level_plus_before != 0){
			// Shows the level from before the battle. The first experience phase in Update
			// rewrites this label with the new level and plus mark if the level changed.
			player_level.text += "+";
		}

		//プレイヤー名
		player_name.text = gameManagerComponent.player_name;

		// Player id 0 shows the eight-row score tally. Any other id is a network battle and shows
		// the arena point panel instead.
		if (gameManagerComponent.network_player_id == 0) {
			// スコア情報

			transform.Find ("uGUI/Canvas/score_info/score_bg/Text1a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [0];
			// Each row's label comes from BattleResultParam at the same position; the values
			// themselves are revealed later by Update.
			transform.Find ("uGUI/Canvas/score_info/score_bg/Text2a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [1];
			transform.Find ("uGUI/Canvas/score_info/score_bg/Text3a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [2];
			transform.Find ("uGUI/Canvas/score_info/score_bg/Text4a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [3];
			transform.Find ("uGUI/Canvas/score_info/score_bg/Text5a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [4];
			transform.Find ("uGUI/Canvas/score_info/score_bg/Text6a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [5];
			transform.Find ("uGUI/Canvas/score_info/score_bg/Text7a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [6];
			transform.Find ("uGUI/Canvas/score_info/score_bg/Text8a").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.BattleResultParam [7];

			// The total starts at 0 and stays there until Update sets the real sum after 3.2 s.
			transform.Find ("uGUI/Canvas/score_info/total_score_bg/total_score").GetComponent<NumImageUguiController> ().SetNum (0);

			gameObject.transform.Find("uGUI/Canvas/score_info").gameObject.SetActive(true);
			gameObject.transform.Find("uGUI/Canvas/arena_point_info").gameObject.SetActive(false);
		} 
		else {
			// Clears all five label and value rows. Only nonzero point items are written below, so
			// any unused rows stay blank.
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text1").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text2").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text3").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text4").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text5").GetComponent<UnityEngine.UI.Text> ().text = "";

			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text1n").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text2n").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text3n").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text4n").GetComponent<UnityEngine.UI.Text> ().text = "";
			transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text5n").GetComponent<UnityEngine.UI.Text> ().text = "";
			//演出分け
			if (gameManagerComponent.NetworkBattleKind == 2) {
				transform.Find ("uGUI/Canvas/arena_point_info/message").gameObject.SetActive (true);
			} else {
				if (gameManagerComponent.pvpSelfRetire) {
					transform.Find ("uGUI/Canvas/arena_point_info/message2").gameObject.SetActive (true);

				} else {
					// pointCount is the next free row. For example, base 30, great-win bonus 10
					// and other items 0 fill Text1 with the result label and 30 and Text2 with the
					// great-win label and 10, leaving Text3 to Text5 empty.
					int pointCount = 1;
					if (gameManagerComponent.battle_end_pvp_arena_point_info_base_point > 0) {
						// The first row's label is win for result 1, loss for 2, and draw
						// otherwise.
						if (gameManagerComponent.BattleResult == 1) {
							transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount).GetComponent<UnityEngine.UI.Text> ().text = "勝利";
						} else if (gameManagerComponent.BattleResult == 2) {
							transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount).GetComponent<UnityEngine.UI.Text> ().text = "敗北";
						} else {
							transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount).GetComponent<UnityEngine.UI.Text> ().text = "引き分け";
						}
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount + "n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_pvp_arena_point_info_base_point;
						pointCount++;
					}

					if (gameManagerComponent.battle_end_pvp_arena_point_info_c_win_bonus > 0) {
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount).GetComponent<UnityEngine.UI.Text> ().text = "連勝ボーナス";
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount + "n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_pvp_arena_point_info_c_win_bonus;
						pointCount++;
					}

					if (gameManagerComponent.battle_end_pvp_arena_point_info_c_win_great_bonus > 0) {
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount).GetComponent<UnityEngine.UI.Text> ().text = "大連勝ボーナス";
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount + "n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_pvp_arena_point_info_c_win_great_bonus;
						pointCount++;
					}

					if (gameManagerComponent.battle_end_pvp_arena_point_info_c_lose_bonus > 0) {
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount).GetComponent<UnityEngine.UI.Text> ().text = "復活ボーナス";
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount + "n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_pvp_arena_point_info_c_lose_bonus;
						pointCount++;
					}

					if (gameManagerComponent.battle_end_pvp_arena_point_info_upper_class_bonus > 0) {
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount).GetComponent<UnityEngine.UI.Text> ().text = "強敵ボーナス";
						transform.Find ("uGUI/Canvas/arena_point_info/point_bg/Text" + pointCount + "n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_pvp_arena_point_info_upper_class_bonus;
						pointCount++;
					}

					transform.Find ("uGUI/Canvas/arena_point_info/point_bg/total_score").GetComponent<NumImageUguiController> ().SetNum (0);
					// arena_point adds every component, including zeros; in the example above it
					// is 40. It is cast to int only for the number display.
					arena_point = gameManagerComponent.battle_end_pvp_arena_point_info_base_point + gameManagerComponent.battle_end_pvp_arena_point_info_c_win_bonus + gameManagerComponent.battle_end_pvp_arena_point_info_c_win_great_bonus + gameManagerComponent.battle_end_pvp_arena_point_info_c_lose_bonus + gameManagerComponent.battle_end_pvp_arena_point_info_upper_class_bonus;
					transform.Find ("uGUI/Canvas/arena_point_info/point_bg/total_score").GetComponent<NumImageUguiController> ().SetNum ((int)arena_point, 1f);

				}
			}
			gameObject.transform.Find("uGUI/Canvas/score_info").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/Canvas/arena_point_info").gameObject.SetActive(true);
		}
		// The player panel shows for every battle type before base initialization completes.
		gameObject.transform.Find("uGUI/Canvas/player_info").gameObject.SetActive(true);
		base.initialize();
	}

	public void Update()
	{

		// The first Update only runs initialize. isStartInitialize keeps it from running twice,
		// and this frame returns without starting any stage.
		if(isInitialized == false)
		{
			if(isStartInitialize == false)
			{
				isStartInitialize = true;
				initialize();

				isInitialized = true;
			}
			return;
		}

		if (isActive == false)
		{
			return;
		}

		if(isConnectionWait == true)
		{
			return;
		}

		//紹介チュートリアルが終わるまでリザルトは表示を許可しない
		if (battle_tutorial.activeSelf) {
			return;
		}

		// The judge banner appears only once the tutorial panel has closed.
		if (!judge_base.activeSelf) {
			judge_base.SetActive (true);
		}

		// Solo battles run the score reveal driven by timer; network battles only stop recording
		// and post.
		if (gameManagerComponent.network_player_id == 0) {
			//チュートリアル表示
			checkTutorial (22);

			//タイマー表示
			timer += Time.deltaTime;

			// 画面をタッチした場合強制表示
			if (Input.GetMouseButtonUp (0)) {
				// A tap sets timer to 5.0, past every reveal threshold up to 3.5. With recording
				// off, the OK button also appears at once; with it on, the 6.9 s post and 7.0 s
				// button still wait.
				timer = 5.0f;
			}

			// The rows appear 0.3 s apart, from 0.5 s to 2.6 s. Each row's text is rewritten every
			// frame once its threshold has passed.
			if (timer > 0.5f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text1n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_hp_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text1n").gameObject.SetActive (true);
			}
			if (timer > 0.8f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text2n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_ap_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text2n").gameObject.SetActive (true);
			}
			if (timer > 1.1f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text3n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_damage_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text3n").gameObject.SetActive (true);
			}
			if (timer > 1.4f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text4n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_sp_win_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text4n").gameObject.SetActive (true);
			}
			if (timer > 1.7f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text5n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_first_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text5n").gameObject.SetActive (true);
			}
			if (timer > 2.0f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text6n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_attack_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text6n").gameObject.SetActive (true);
			}
			if (timer > 2.3f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text7n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_critical_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text7n").gameObject.SetActive (true);
			}
			if (timer > 2.6f) {
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text8n").GetComponent<UnityEngine.UI.Text> ().text = "" + gameManagerComponent.battle_end_info_turn_score;
				transform.Find ("uGUI/Canvas/score_info/score_bg/Text8n").gameObject.SetActive (true);
			}
			if (timer > 3.2f) {
				// Sums the eight score components and casts the result to int for the number
				// display and the post.
				total_score = (int)(gameManagerComponent.battle_end_info_hp_score + gameManagerComponent.battle_end_info_ap_score + gameManagerComponent.battle_end_info_damage_score + gameManagerComponent.battle_end_info_sp_win_score + gameManagerComponent.battle_end_info_first_score + gameManagerComponent.battle_end_info_attack_score + gameManagerComponent.battle_end_info_critical_score + gameManagerComponent.battle_end_info_turn_score);
				transform.Find ("uGUI/Canvas/score_info/total_score_bg/total_score").GetComponent<NumImageUguiController> ().SetNum (total_score, 0.3f);
			}
			// A rank of 0 shows no rank image. Otherwise rank N uses rank_sprite[N-1], so rank 1
			// uses the first sprite.
			if (timer > 3.5f && gameManagerComponent.battle_end_info_score_rank != 0) {
				rank_image.sprite = rank_sprite [gameManagerComponent.battle_end_info_score_rank - 1];
				rank.SetActive(true);
			}

			// With recording enabled, the post fires at 6.9 s and the OK button waits until 7.0 s
			// instead of 4.0 s.
			if (gameManagerComponent.OptionLobiRec == (int)WhereEnum.On) {
				if (timer > 6.9f) {
					if (isLobiFlag == false) {
						isLobiFlag = true;

						if (gameManagerComponent.OptionLobiRec == (int)WhereEnum.On) {
							Kayac.Lobi.SDK.LobiRecBridge.StopCapturing ();
							// Stops capture and opens the post screen once, with the player name,
							// a fixed title, total_score and a category tag.
							Kayac.Lobi.SDK.LobiRecBridge.PresentLobiPost ("" + gameManagerComponent.player_name, "Period Zero Duel", total_score, "duel");
						}
					}
				}

				//OKボタン表示
				if (timer > 7.0f) {
					// Shows tutorial 23 the first time the OK button appears; checkTutorial
					// ignores it after that.
					checkTutorial (23);

					score_ok_button.SetActive (true);
				}
			} else {
				//OKボタン表示
				if (timer > 4.0f) {
					checkTutorial (23);

					score_ok_button.SetActive (true);
				}
			}
		}
		else{
			// Network battles skip the score timer entirely and post arena_point once if recording
			// is on.
			if(gameManagerComponent.OptionLobiRec == (int)WhereEnum.On)
			{
				// 録画停止
				if(isLobiFlag == false){
					isLobiFlag = true;

					if(gameManagerComponent.OptionLobiRec == (int)WhereEnum.On)
					{
						Kayac.Lobi.SDK.LobiRecBridge.StopCapturing();
						Kayac.Lobi.SDK.LobiRecBridge.PresentLobiPost(
							"" + gameManagerComponent.player_name,
							"Period Zero Arena",
							arena_point,
							"arena");
					}
				}
			}
		}

		// First experience phase: bar2 grows from the old progress toward the new one, or to full
		// if the level changed.
		if(exp_anim_timer > 0.0f)
		{

			exp_anim_timer -= Time.deltaTime;
			// When the phase expires, every bar snaps to its end state, level-up markers appear,
			// and the second phase starts.
			if(exp_anim_timer <= 0.0f)
			{
				//レベルアップ済みの場合
				if(gameManagerComponent.player_level != gameManagerComponent.player_level_before){
					criManagerComponent.PlaySE("norm_lvup");
					player_levelup.SetActive(true);
					player_exp_bar1.fillAmount = (gameManagerComponent.player_exp % 100) / 100.0f;
					player_exp_bar2.fillAmount = 0;

					//レベル表示
					player_level.text = "Lv." + gameManagerComponent.player_level;

					//レベルプラス表示
					if(gameManagerComponent.is_level_plus != 0){
						player_level.text += "+";
					}
				}else{
					player_exp_bar2.fillAmount = (gameManagerComponent.player_exp % 100) / 100.0f;
				}

				//S-Exp
				if(sp_level != sp_level_before){
					criManagerComponent.PlaySE("norm_lvup");
					sp_levelup.SetActive(true);
					// The fill is (level width - remaining) / level width. For SP level 2 with 600
					// exp, the width is 500 and the remaining is 100, so the fill is 0.8.
					sp_exp_bar1.fillAmount = (float)(getNextPointMax(sp_level) - getNextPoint(sp_level, sp_exp)) / (float)getNextPointMax(sp_level);
					sp_exp_bar2.fillAmount = 0;

					//レベル表示
					sp_level_text.text = "Lv." + sp_level;
				}else{
					sp_exp_bar2.fillAmount = (float)(getNextPointMax(sp_level) - getNextPoint(sp_level, sp_exp)) / (float)getNextPointMax(sp_level);
				}

				//ユニット経験値
				for(int i=0; i<4; i++){
					if(unit_level[i] != unit_level_before[i]){
						criManagerComponent.PlaySE("norm_lvup");
						unit_levelup[i].SetActive(true);
						unit_exp_bar1[i].fillAmount = (float)(getNextPointMax(unit_level[i]) - getNextPoint(unit_level[i], unit_exp[i])) / (float)getNextPointMax(unit_level[i]);
						unit_exp_bar2[i].fillAmount = 0;

						//レベル表示
						unit_level_text[i].text = "Lv." + unit_level[i];

						unit_hp[i].text = "" + unit_hp_after[i];
						unit_front[i].text = "" + unit_front_after[i];
						unit_back[i].text = "" + unit_back_after[i];
						unit_speed[i].text = "" + unit_speed_after[i];
					}else{
						unit_exp_bar2[i].fillAmount = (float)(getNextPointMax(unit_level[i]) - getNextPoint(unit_level[i], unit_exp[i])) / (float)getNextPointMax(unit_level[i]);
					}
				}

				// The deck HP label changes to the post-battle total at the same moment the unit
				// stats do.
				deck_hp.text = "" + deck_hp_after;

				// Starts the second phase, which grows bar2 from 0 for each bar whose level
				// changed.
				exp_anim_timer2 = EXP_ANIM_TIME;
			}else{

				// per rises from 0 to 1 as exp_anim_timer counts down from EXP_ANIM_TIME.
				float per = (EXP_ANIM_TIME - exp_anim_timer)/EXP_ANIM_TIME;
				float value;

				// If the level changed, the player bar fills from the old progress to full;
				// otherwise it moves by the exp gained. For 250 to 330, value goes 0..50, so bar2
				// goes 0.5..1.0.
				if(gameManagerComponent.player_level != gameManagerComponent.player_level_before){
					value = per * (100 - gameManagerComponent.player_exp_before % 100);
				}else{
					value = per * ((gameManagerComponent.player_exp % 100) - (gameManagerComponent.player_exp_before % 100));
				}

				player_exp_bar2.fillAmount = ((gameManagerComponent.player_exp_before % 100) + value) / 100.0f;


				// If the SP level changed, value covers the rest of the old level so the bar
				// reaches full. Otherwise it adds the gain: level 2 with 500 to 600 exp moves the
				// bar from 300/500 to 400/500.
				if(sp_level != sp_level_before)
				{
					value = per * getNextPoint(sp_level_before, sp_exp_before);
				}else{
					value = per * (sp_exp - sp_exp_before);
				}

				sp_exp_bar2.fillAmount = (getNextPointMax(sp_level_before) - getNextPoint(sp_level_before, sp_exp_before) + value) / (float)getNextPointMax(sp_level_before);

				//ユニット
				for(int i=0; i<4; i++){
					if(unit_level[i] != unit_level_before[i]){
						value = per * getNextPoint(unit_level_before[i], unit_exp_before[i]);
					}else{
						value = per * (unit_exp[i] - unit_exp_before[i]);
					}

					unit_exp_bar2[i].fillAmount = (getNextPointMax(unit_level_before[i]) - getNextPoint(unit_level_before[i], unit_exp_before[i]) + value) / (float)getNextPointMax(unit_level_before[i]);
				}

			}
		}

		// Second phase: only bars whose level changed animate, growing from 0 to their progress in
		// the new level.
		if(exp_anim_timer2 > 0.0f)
		{
			exp_anim_timer2 -= Time.deltaTime;
			if(exp_anim_timer2 <= 0.0f)
			{
				// On expiry, the changed bars snap to their final fill and the level-up markers
				// are hidden.
				if(gameManagerComponent.player_level != gameManagerComponent.player_level_before){
					player_exp_bar2.fillAmount = (gameManagerComponent.player_exp % 100) / 100.0f;
					player_levelup.SetActive(false);
				}

				if(sp_level != sp_level_before){
					sp_exp_bar2.fillAmount = (float)(getNextPointMax(sp_level) - getNextPoint(sp_level,sp_exp)) / (float)getNextPointMax(sp_level);
					sp_levelup.SetActive(false);
				}

				for(int i=0; i<4; i++){
					if(unit_level[i] != unit_level_before[i]){
						unit_exp_bar2[i].fillAmount = (float)(getNextPointMax(unit_level[i]) - getNextPoint(unit_level[i], unit_exp[i])) / (float)getNextPointMax(unit_level[i]);
						unit_levelup[i].SetActive(false);
					}
				}

				//OKボタン表示
				checkTutorial (24);

				// Shows the OK button after tutorial 24 has been offered.
				exp_ok_button.SetActive(true);

				// Picks at most one skill window, checking protocol IDs 11000, 11010 and 11011 in
				// that order: the new-skill, level-up and maximum-level messages. Each shows only
				// the first entry of its list.
				if (httpConnectionManagerComponent.GetReceiveProtocolIDList ().Contains (11000)) {
					skill_window_text.text = "新しいスキルを手に入れた！";
					skill_name.text = gameManagerComponent.PlayerSkillMasterDataList [GameUtil.GetPlayerSkillMasterIndex (gameManagerComponent, gameManagerComponent.add_player_skill_info_player_skill_id [0])].PlayerSkillName;
					skill_level.text = "" + gameManagerComponent.add_player_skill_info_level [0];
					skill_text.text = gameManagerComponent.PlayerSkillMasterDataList [GameUtil.GetPlayerSkillMasterIndex (gameManagerComponent, gameManagerComponent.add_player_skill_info_player_skill_id [0])].PlayerSkillText;
					skill_level_normal.SetActive (true);
					skill_level_update.SetActive (false);
					skill_window.SetActive (true);
				} else if (httpConnectionManagerComponent.GetReceiveProtocolIDList ().Contains (11010)) {
					skill_window_text.text = "スキルレベルが上がった！";
					skill_name.text = gameManagerComponent.PlayerSkillMasterDataList [GameUtil.GetPlayerSkillMasterIndex (gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_level_player_skill_uniq_id [0]))].PlayerSkillName;
					skill_level_up.text = "" + gameManagerComponent.player_skill_level_level [0];
					skill_text.text = gameManagerComponent.PlayerSkillMasterDataList [GameUtil.GetPlayerSkillMasterIndex (gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_level_player_skill_uniq_id [0]))].PlayerSkillText;
					skill_level_normal.SetActive (false);
					skill_level_update.SetActive (true);
					skill_window.SetActive (true);
				} else if (httpConnectionManagerComponent.GetReceiveProtocolIDList ().Contains (11011)) {
					skill_window_text.text = "スキルレベルが最大です。";
					skill_name.text = gameManagerComponent.PlayerSkillMasterDataList [GameUtil.GetPlayerSkillMasterIndex (gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_level_max_player_skill_uniq_id [0]))].PlayerSkillName;
					skill_level.text = "" + gameManagerComponent.player_skill_level_max_level [0];
					skill_text.text = gameManagerComponent.PlayerSkillMasterDataList [GameUtil.GetPlayerSkillMasterIndex (gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_level_max_player_skill_uniq_id [0]))].PlayerSkillText;
					skill_level_normal.SetActive (true);
					skill_level_update.SetActive (false);
					skill_window.SetActive (true);
				}
			}else{

				// Same progress fraction, now driven by exp_anim_timer2.
				float per = (EXP_ANIM_TIME - exp_anim_timer2)/EXP_ANIM_TIME;
				float value;

				if(gameManagerComponent.player_level != gameManagerComponent.player_level_before){
					value = per * (gameManagerComponent.player_exp % 100);
					player_exp_bar2.fillAmount = value / 100.0f;
				}

				if(sp_level != sp_level_before){
					value = per * (getNextPointMax(sp_level) - getNextPoint(sp_level,sp_exp));
					sp_exp_bar2.fillAmount = value / (float)getNextPointMax(sp_level);
				}

				for(int i=0; i<4; i++){
					if(unit_level[i] != unit_level_before[i]){
						value = per * (getNextPointMax(unit_level[i]) - getNextPoint(unit_level[i], unit_exp[i]));
						unit_exp_bar2[i].fillAmount = value / (float)getNextPointMax(unit_level[i]);
					}
				}
			}
		}

		// The soul card counters are refreshed every frame, so a purchase made from the confirm
		// window shows up at once.
		soul_card = gameManagerComponent.SoulCardInfoHasSoulCards;
		soul_card_num.text = "" + soul_card;
		soul_card_use_max.text = "/" + card_use_max;
		soul_card_use_num.text = "" + card_use_num;

		// 獲得カード
		if (transform.Find ("uGUI/Canvas/soul_gacha_result").gameObject.activeSelf) {
			// The card reveal timer runs only while the result panel is active, and each new card
			// resets it to 0.
			soulcard_anim_timer += Time.deltaTime;
			
			
			// A tap before 4.0 s jumps the timer to 4.0 and also hides the intro effect.
			if (Input.GetMouseButtonUp (0)) {
				if ((soulcard_anim_timer < 4.0f))
				{
					soulcard_anim_timer = 4.0f;
				}
				// 獲得カードエフェクト終了
				get_card_effect.SetActive(false);
			}

			// ステージ雪の演出
			if(is_card_effect_start == false)
			{
				// The intro effect starts once per card; nextGetCard clears the flag for the next
				// card.
				is_card_effect_start = true;
				get_card_effect.SetActive(true);

				get_card_effect.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationPlay();
			}

			// カード獲得
			if (soulcard_anim_timer > 1.5f && !get_card.activeSelf) {
				// The card image appears at 1.5 s.
				get_card.SetActive (true);
			}

			// ソウルエフェクト
			if(powerup_point_add == 0)
			{
				// New-card path: at 2.0 s the soul effect that matches rarity 3, 4 or 5 appears.
				if(soulcard_anim_timer > 2.0f)
				{
					if(card_rarity == 3 && !get_card_effect3.activeSelf) { get_card_effect3.SetActive (true); }
					if(card_rarity == 4 && !get_card_effect4.activeSelf) { get_card_effect4.SetActive (true); }
					if(card_rarity == 5 && !get_card_effect5.activeSelf) { get_card_effect5.SetActive (true); }
				}

				// After 3.0 s the card detail area shows first. A tap hides it and shows the
				// navigation; the next tap advances through nextGetCard, and when no cards remain
				// the scene is chosen by BattleKind.
				if(soulcard_anim_timer > 3.0f)
				{
					// スキップ
					if(!get_card_navi.activeSelf){
						if (!card_text_area.activeSelf) {
							card_text_area.SetActive (true);
						}
						if (Input.GetMouseButtonUp (0)) {
							get_card_navi.SetActive (true);
							card_text_area.SetActive (false);
						}
					}else{
						if (Input.GetMouseButtonUp (0)) {
							criManagerComponent.PlaySE("menu_kettei");
							if(nextGetCard() == false) {
								if(gameManagerComponent.BattleKind == 1) {
									sceneControllerComponent.SetNextSceneName("SceneDuelMenu");
								}
								else if(gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY){
									sceneControllerComponent.SetNextSceneName("SceneStoryDetailMenu");
								}else if(gameManagerComponent.BattleKind == 5){
									sceneControllerComponent.SetNextSceneName("SceneTutorial");
								}else{
									sceneControllerComponent.SetNextSceneName("SceneMyPage");
								}
							}
						}
					}

				}
			}
			// 限界突破ポイントソウルエフェクト
			else
			{
				// Duplicate at the level cap: the gauge and release stages are skipped by jumping
				// from 3.0 s to 5.0 s, and the conversion plays after 6.0 s.
				if(isNowCardLevelUpperLimitMax == true)
				{
					if(3.0f <= soulcard_anim_timer && soulcard_anim_timer < 5.0f)
					{
						soulcard_anim_timer = 5.0f;
						levelLimitObject.SetActive (false);
					}
				}
				else
				{
					// 限界突破ゲージ演出
					if(3.0f <= soulcard_anim_timer && soulcard_anim_timer < 4.5f)
					{
						// Between 3.0 and 4.5 s the gauge appears, set first to the previous card
						// count. The fill is a fixed 0.234 base plus up to 0.766 from
						// GetNextLevelLimitNextExpPer.
						if(levelLimitObject.activeSelf == false)
						{
							levelLimitObject.SetActive (true);
							levelLimitGaugeObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 0.234f + (GameUtil.GetNextLevelLimitNextExpPer(nowCardRarity, nowCardNumberOfCards - 1, 0.766f));

							// 所持枚数のカウント補正
							int limitCount = GameUtil.GetMaxLevel(nowCardRarity, nowCardNumberOfCards - 1) - 1;

							// 超え先
							if (GameUtil.MAX_LEVEL_PARAM.GetLength(1) <= limitCount+1){

								// When limitCount + 1 reaches the column count, the label shows
								// the last step size as both numbers. If the last two thresholds
								// were 20 and 30, it would read 10/10.
								int nextValue = GameUtil.MAX_LEVEL_PARAM [nowCardRarity - 1, limitCount] - GameUtil.MAX_LEVEL_PARAM [nowCardRarity - 1, limitCount - 1];
								int numMax    = nextValue;

								levelLimitObject.transform.Find ("LevelLimitGaugeFrame/Num").GetComponent<UnityEngine.UI.Text>().text = ("" + nextValue + "/" + numMax + "枚" );
								
							} else	// 通常
							{
								// Otherwise the label shows cards counted past the current
								// threshold over that step's size. At limitCount 9 the step is
								// replaced by column 10's value.
								int nowValue = nowCardNumberOfCards - 1 - GameUtil.MAX_LEVEL_PARAM [nowCardRarity - 1, limitCount];
								
								int nextValue = GameUtil.MAX_LEVEL_PARAM [nowCardRarity - 1, limitCount] - GameUtil.MAX_LEVEL_PARAM [nowCardRarity - 1, limitCount - 1];
								
								nextValue = ( limitCount == 9 )? GameUtil.MAX_LEVEL_PARAM [nowCardRarity-1,10]: nextValue;

								levelLimitObject.transform.Find ("LevelLimitGaugeFrame/Num").GetComponent<UnityEngine.UI.Text>().text = ("" + nowValue + "/" + nextValue + "枚" );

							}

						}
						// From 3.0 to 4.0 s the fill moves linearly from the previous value to the
						// current one, with (timer - 3.0) going 0..1. From 0.2 to 0.4 it shows 0.3
						// at 3.5 s. A previous value of 0.766 or more, a full step, restarts the
						// move from 0.
						if(soulcard_anim_timer <= 4.0f)
						{
							float fillValue = GameUtil.GetNextLevelLimitNextExpPer(nowCardRarity, nowCardNumberOfCards -1, 0.766f);
							fillValue = (0.766f <= fillValue)? 0.0f : fillValue;
							float fillValueNow = GameUtil.GetNextLevelLimitNextExpPer(nowCardRarity, nowCardNumberOfCards, 0.766f);

							float value = (4.0f <= soulcard_anim_timer)? fillValueNow : fillValue + (fillValueNow - fillValue)*(soulcard_anim_timer - 3.0f);

							levelLimitGaugeObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 0.234f + value;
						}
						// After 4.0 s the gauge holds the current value until it is hidden at 4.5
						// s.
						if(4.0f < soulcard_anim_timer)
						{
							levelLimitGaugeObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 0.234f + (GameUtil.GetNextLevelLimitNextExpPer(nowCardRarity, nowCardNumberOfCards, 0.766f));
						}
					}
					// 限界突破演出
					if(4.5f <= soulcard_anim_timer && soulcard_anim_timer < 6.0f)
					{
						// From 4.5 to 6.0 s the gauge is hidden. The release effect and its sound
						// play only if this draw released the limit; otherwise the timer jumps to
						// 6.0.
						if(levelLimitObject.activeSelf == true) { levelLimitObject.SetActive (false);}

						if(levelLimitEffectObject.activeSelf == false)
						{
							if(isNowCardLevelLimitRelease == true)
							{
								levelLimitEffectObject.SetActive (true);
								levelLimitEffectObject.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationPlay();
								criManagerComponent.PlaySE("card_lvup");
							}
							else
							{
								soulcard_anim_timer = 6.0f;
							}
						}
					}
				}

				// After 6.0 s the release effect is hidden and the point conversion effect and
				// sound start once.
				if(soulcard_anim_timer > 6.0f)
				{
					if(levelLimitEffectObject.activeSelf == true) { levelLimitEffectObject.SetActive (false);}

					if(!get_kyokapoint.activeSelf) {
						get_kyokapoint.SetActive (true);
						get_kyokapoint.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationPlay();
						criManagerComponent.PlaySE("convert");
					}
				}

				if(soulcard_anim_timer > 6.0f)
				{
					if(get_card.activeSelf == true) { get_card.SetActive (false); }
				}

				// After 7.5 s the navigation shows. Unlike the new-card path, a single tap
				// advances to the next card or leaves the scene.
				if(soulcard_anim_timer > 7.5f)
				{
					// スキップ
					if(!get_card_navi.activeSelf){
						get_card_navi.SetActive (true);
					}

					if (Input.GetMouseButtonUp (0)) {
						criManagerComponent.PlaySE("menu_kettei");
						if(nextGetCard() == false) {
							criManagerComponent.PlaySE("menu_kettei");
							if(gameManagerComponent.BattleKind == 1) {
								sceneControllerComponent.SetNextSceneName("SceneDuelMenu");
							}
							else if(gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY){
								sceneControllerComponent.SetNextSceneName("SceneStoryDetailMenu");
							}else if(gameManagerComponent.BattleKind == 5){
								sceneControllerComponent.SetNextSceneName("SceneTutorial");
							}else{
								sceneControllerComponent.SetNextSceneName("SceneMyPage");
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Does nothing and does not call the base implementation.
	/// </summary>
	public override void ButtonActionBack()
	{

	}

	// SetActive(true)になったときに呼ばれる
	public override void SceneEnable()
	{
		base.SceneEnable();
	}

	// SetActive(false)になったときに呼ばれる
	public override void SceneDisable()
	{
		base.SceneDisable();
	}

	//OKボタンがクリックされた
	public void OnClick_score_ok_button()
	{
		// Ignored while a soul-card request is pending.
		if(isConnectionWait == true)
		{
			return;
		}

		criManagerComponent.PlaySE("menu_kettei");

		// Hides both tally panels, since either one may be the visible panel.
		gameObject.transform.Find("uGUI/Canvas/score_info").gameObject.SetActive(false);
		gameObject.transform.Find("uGUI/Canvas/arena_point_info").gameObject.SetActive(false);

		//経験値を表示する
		if(gameManagerComponent.player_level != gameManagerComponent.player_level_before){
			// bar1 holds the target (full if the level changed, otherwise the new progress) and
			// bar2 starts at the old progress for the first phase.
			player_exp_bar1.fillAmount = 1;
		}else{
			player_exp_bar1.fillAmount = (gameManagerComponent.player_exp % 100) / 100.0f;
		}

		player_exp_bar2.fillAmount = (gameManagerComponent.player_exp_before % 100) / 100.0f;

		// The deck index must be found before the deck's SP and unit ids are read below.
		deck_index = GameUtil.getDeckIndex(gameManagerComponent, gameManagerComponent.SelectedDeckNo);

		deck_name.text = gameManagerComponent.deck_info_name[deck_index];

		// Shows the player's exp gain as after minus before.
		player_add_exp.text = "Exp+" + (gameManagerComponent.player_exp - gameManagerComponent.player_exp_before);

		//sp
		long sp_uniq_id = gameManagerComponent.deck_info_sp_uniq_id_list[deck_index][0];
		int sp_index = GameUtil.GetSpIndex(gameManagerComponent,sp_uniq_id);
		int sp_id = gameManagerComponent.sp_info_sp_id[sp_index];
		SPCardMasterData spCardMasterData = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent,sp_id)];

		sp_card_img.sprite = GameUtil.getSpCardMSprite(gameManagerComponent, sp_id);

		// The pre-battle SP level and exp must be read here, before UpdateSPCardInfo replaces
		// them.
		sp_level_before = gameManagerComponent.sp_info_level[sp_index];
		sp_exp_before = (int)gameManagerComponent.sp_info_exp[sp_index];

		sp_level_text.text = "Lv." + sp_level_before;

		sp_charge.text = "チャージ   " + spCardMasterData.NeedCP;


		// The deck HP shown first is the sum of the four units' HP before the reload.
		int total_hp = 0;

		for(int i=0; i<4; i++)
		{
			long unit_uniq_id = gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][i];
			int unit_index = GameUtil.GetUnitIndex(gameManagerComponent,unit_uniq_id);
			int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];

			unit_card_img[i].sprite = GameUtil.getUnitCardMSprite(gameManagerComponent, unit_id);
			unit_level_before[i] = gameManagerComponent.unit_info_level[unit_index];
			unit_exp_before[i] = (int)gameManagerComponent.unit_info_exp[unit_index];

			unit_level_text[i].text = "Lv." + unit_level_before[i];

			total_hp += gameManagerComponent.unit_info_hp[unit_index];
			unit_hp[i].text = "" + gameManagerComponent.unit_info_hp[unit_index];
			unit_front[i].text = "" + gameManagerComponent.unit_info_front_atp[unit_index];
			unit_back[i].text = "" + gameManagerComponent.unit_info_rear_atp[unit_index];
			unit_speed[i].text = "" + gameManagerComponent.unit_info_agility[unit_index];
		}

		deck_hp.text = "" + total_hp;


		//＊経験値処理・演出処理前にリロードする。
		gameManagerComponent.UpdateUnitInfo();
		// After the reload, the same lookups return post-battle values. This is why the before
		// loop above must run first, or both sets would match and the bars would not move.
		gameManagerComponent.UpdateSPCardInfo();

		sp_level = gameManagerComponent.sp_info_level[sp_index];
		sp_exp = (int)gameManagerComponent.sp_info_exp[sp_index];

		// A gain of zero shows an empty label rather than +0.
		if(sp_exp - sp_exp_before == 0)
		{
			sp_add_exp.text = "";
		}else{
			sp_add_exp.text = "+" + (sp_exp - sp_exp_before);
		}

		//unit
		int unit_total_hp_after = 0;
		for(int i=0; i<4; i++)
		{
			long unit_uniq_id = gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][i];
			int unit_index = GameUtil.GetUnitIndex(gameManagerComponent,unit_uniq_id);
			int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];

			unit_level[i] = gameManagerComponent.unit_info_level[unit_index];
			unit_exp[i] = (int)gameManagerComponent.unit_info_exp[unit_index];

			if(unit_exp[i] - unit_exp_before[i] == 0)
			{
				unit_add_exp[i].text = "";
			}else{
				unit_add_exp[i].text = "+" + (unit_exp[i] - unit_exp_before[i]);
			}

			unit_total_hp_after += gameManagerComponent.unit_info_hp[unit_index];
			unit_hp_after[i] = gameManagerComponent.unit_info_hp[unit_index];
			unit_front_after[i] = gameManagerComponent.unit_info_front_atp[unit_index];
			unit_back_after[i] = gameManagerComponent.unit_info_rear_atp[unit_index];
			unit_speed_after[i] = gameManagerComponent.unit_info_agility[unit_index];
		}

		deck_hp_after = unit_total_hp_after;


		// SP bars use the same target and start rule as the player bar, measured against the card
		// experience table.
		if(sp_level != sp_level_before){
			sp_exp_bar1.fillAmount = 1;
		}else{
			sp_exp_bar1.fillAmount = (float)(getNextPointMax(sp_level) - getNextPoint(sp_level,sp_exp)) / (float)getNextPointMax(sp_level);
		} 

		sp_exp_bar2.fillAmount = (float)(getNextPointMax(sp_level_before) - getNextPoint(sp_level_before,sp_exp_before)) / (float)getNextPointMax(sp_level_before);


		for(int i=0; i<4; i++){

			if(unit_level[i] != unit_level_before[i]){
				unit_exp_bar1[i].fillAmount = 1;
			}else{
				unit_exp_bar1[i].fillAmount = (float)(getNextPointMax(unit_level[i]) - getNextPoint(unit_level[i],unit_exp[i])) / (float)getNextPointMax(unit_level[i]);
			}

			unit_exp_bar2[i].fillAmount = (float)(getNextPointMax(unit_level_before[i]) - getNextPoint(unit_level_before[i],unit_exp_before[i])) / (float)getNextPointMax(unit_level_before[i]);
		}

		// Solo routing: BattleKind 1 always shows the exp stage. Story and tutorial battles show
		// it only on a win and otherwise leave, and any other kind goes to MyPage.
		if(gameManagerComponent.network_player_id == 0) {
			if(gameManagerComponent.BattleKind == 1) {
				gameObject.transform.Find("uGUI/Canvas/exp_info").gameObject.SetActive(true);
				exp_anim_timer = EXP_ANIM_TIME;
			} else if(gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY) {
				if(gameManagerComponent.BattleResult == 1) {
					gameObject.transform.Find("uGUI/Canvas/exp_info").gameObject.SetActive(true);
					exp_anim_timer = EXP_ANIM_TIME;
				}
				else {
					sceneControllerComponent.SetNextSceneName("SceneStoryDetailMenu");
				}
			} else if(gameManagerComponent.BattleKind == 5) {
				if(gameManagerComponent.BattleResult == 1) {
					gameObject.transform.Find("uGUI/Canvas/exp_info").gameObject.SetActive(true);
					exp_anim_timer = EXP_ANIM_TIME;
				}
				else {
					sceneControllerComponent.SetNextSceneName("SceneTutorial");
				}
			}else {
				sceneControllerComponent.SetNextSceneName("SceneMyPage");
			}
		}
		else{
			// Network player id 1 stops the host; any other network id stops the client.
			if(gameManagerComponent.network_player_id == 1) {
				NetworkManager.singleton.StopHost();
			}
			else {
				NetworkManager.singleton.StopClient();
			}

			// NetworkBattleKind 2 or a self-retire goes straight to the card menu. Any other
			// network battle shows the exp stage.
			if (gameManagerComponent.NetworkBattleKind == 2) {
				gameManagerComponent.isNetworkBattle = true;
				sceneControllerComponent.SetNextSceneName("SceneCardMenu");
			} else {
				if (gameManagerComponent.pvpSelfRetire) {
					gameManagerComponent.isNetworkBattle = true;
					sceneControllerComponent.SetNextSceneName("SceneCardMenu");

				} else {
					gameObject.transform.Find ("uGUI/Canvas/exp_info").gameObject.SetActive (true);
					exp_anim_timer = EXP_ANIM_TIME;
				}
			}
		}
	}

	//OKボタンがクリックされた
	public void OnClick_exp_ok_button()
	{
		// Ignored while a soul-card request is pending.
		if(isConnectionWait == true)
		{
			return;
		}

		criManagerComponent.PlaySE("menu_kettei");

		gameObject.transform.Find("uGUI/Canvas/exp_info").gameObject.SetActive(false);
		gameObject.transform.Find("uGUI/Canvas/player_info").gameObject.SetActive(false);
		// Reloads unit, SP, point and skill info before the soul draw or the scene change.
		gameManagerComponent.UpdateUnitInfo ();
		gameManagerComponent.UpdateSPCardInfo();
		gameManagerComponent.UpdatePlayerPoint();
		gameManagerComponent.UpdatePlayerSkillInfo();
		// Solo battles with souls open the soul draw. Soul status 1 opens it with a single soul,
		// and anything else leaves by BattleKind. Network battles always go to the card menu.
		if (gameManagerComponent.network_player_id == 0) {
			// ソウルガチャへ
			if(gameManagerComponent.battle_end_info_number_of_souls > 0) {
				// ソウルガチャへ
				gameObject.transform.Find("uGUI/Canvas/soul_gacha").gameObject.SetActive(true);

				// ソウル演出
				souls[0].SetActive(false);
				souls[1].SetActive(false);
				souls[2].SetActive(false);
				souls[3].SetActive(false);
				souls[4].SetActive(false);
				// The soul count picks the image, so 3 souls activates souls[2].
				souls[gameManagerComponent.battle_end_info_number_of_souls-1].SetActive(true);

				// 集めた数全消費
				card_use_max = gameManagerComponent.battle_end_info_number_of_souls;
				// All souls start selected; the down arrow can lower the count to 1.
				card_use_num = gameManagerComponent.battle_end_info_number_of_souls;

				// Picks the message by count. A count outside 1..5 leaves the message unchanged.
				if(card_use_max == 5) {
					soul_gacha_message.text = "なんと！ソウルが5つ出現しておる。\nソウルカードを使えば、5枚まで\nカード化することができるぞ！";
				}
				else if(card_use_max == 4) {
					soul_gacha_message.text = "なんと！ソウルが4つ出現しておる。\nソウルカードを使えば、4枚まで\nカード化することができるぞ！";
				}
				else if(card_use_max == 3) {
					soul_gacha_message.text = "ソウルが3つ出現しておる。\nソウルカードを使えば、3枚まで\nカード化することができるぞ！";
				}
				else if(card_use_max == 2) {
					soul_gacha_message.text = "ソウルが2つ出現しておる。\nソウルカードを使えば、2枚まで\nカード化することができるぞ！";
				}
				else if(card_use_max == 1) {
					soul_gacha_message.text = "ソウルが1つ出現しておる。\nソウルカードを使えば、1枚まで\nカード化することができるぞ！";
				}
			}
			else if(gameManagerComponent.battle_end_info_soul_status == 1) {
				// ソウルガチャへ
				gameObject.transform.Find("uGUI/Canvas/soul_gacha").gameObject.SetActive(true);

				// ソウル演出
				souls[0].SetActive(true);
				souls[1].SetActive(false);
				souls[2].SetActive(false);
				souls[3].SetActive(false);
				souls[4].SetActive(false);

				// 集めた数全消費
				card_use_max = 1;
				// The single-soul path fixes both the maximum and the selected count at 1.
				card_use_num = 1;

				soul_gacha_message.text = "ソウルが1つ出現しておる。\nソウルカードを使えば、1枚まで\nカード化することができるぞ！";
			}
			else
			{
				if(gameManagerComponent.BattleKind == 1) {
					sceneControllerComponent.SetNextSceneName("SceneDuelMenu");
				}
				else if(gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY){
					sceneControllerComponent.SetNextSceneName("SceneStoryDetailMenu");
				}else if(gameManagerComponent.BattleKind == 5){
					sceneControllerComponent.SetNextSceneName("SceneTutorial");
				}else{
					sceneControllerComponent.SetNextSceneName("SceneMyPage");
				}
			}
		}
		else {
			gameManagerComponent.isNetworkBattle = true;
			sceneControllerComponent.SetNextSceneName("SceneCardMenu");
		}
	}

	//スキルウィンドウが閉じられた
	public void OnClick_skill_close_button()
	{
		if(isConnectionWait == true)
		{
			return;
		}

		criManagerComponent.PlaySE("menu_kettei2");

		skill_window.SetActive(false);
	}

	public  void OnClick_use_button()
	{

		// Ignored while a soul-card request is pending.
		if(isConnectionWait == true)
		{
			return;
		}

		criManagerComponent.PlaySE("menu_kettei");

		// With too few soul cards, a confirm window opens instead; windowCallback handles its
		// buttons.
		if(card_use_num > soul_card)
		{
			mainFrameComponent.OpenGeneralPurposeWindow ("確認", "ソウルカードが不足しています。\nソウルカードを購入しますか？", false, false, true, false, windowCallback);
		}
		else
		{
			// The connecting overlay and flag are set before the request so the callback can clear
			// both.
			StartCoroutine(sceneControllerComponent.StartConnectingScene());
			
			isConnectionWait = true;

			// Captures the enhancement point amount before the draw. If several entries matched,
			// the last one would win.
			for(int i=0; i<gameManagerComponent.player_point_type.Length; i++)
			{
				if(gameManagerComponent.player_point_type[i] == (int)PlayerPointType.ENHANCE)
				{
					powerup_point_before = gameManagerComponent.player_point_amount[i];
				}
			}

			// Souls from the count path use the multi request with the selected count; the
			// single-soul path uses the plain request.
			if(gameManagerComponent.battle_end_info_number_of_souls > 0) 
			{
				httpConnectionManagerComponent.UseSoulCardMultiConnection (UseSoulCardConnectionCallback, gameManagerComponent.battle_execute_info_battle_uniq_id, card_use_num);
			}
			else
			{
				httpConnectionManagerComponent.UseSoulCardConnection (UseSoulCardConnectionCallback, gameManagerComponent.battle_execute_info_battle_uniq_id);
			}
		}
	}

	public void windowCallback(string objectName) 
	{
		// Only the YES button opens the soul purchase window; any other button does nothing.
		if (objectName == "ButtonGeneralPurposeWindowYES") 
		{
			mainFrameComponent.ShowSoulPurchaseWindow (true);
		}
	}

	public  void OnClick_dont_use_button()
	{
		// Ignored while a soul-card request is pending.
		if(isConnectionWait == true)
		{
			return;
		}


		//チュートリアルの場合はスルー
		if (gameManagerComponent.BattleKind == 5) {
			// Returns in BattleKind 5, so the draw cannot be declined there.
			return;
		}


		criManagerComponent.PlaySE("menu_kettei");

		if(gameManagerComponent.BattleKind == 1) 
		{
			sceneControllerComponent.SetNextSceneName("SceneDuelMenu");
		}
		else if(gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY)
		{
			sceneControllerComponent.SetNextSceneName("SceneStoryDetailMenu");
		}else if(gameManagerComponent.BattleKind == 5){
			sceneControllerComponent.SetNextSceneName("SceneTutorial");
		}else
		{
			sceneControllerComponent.SetNextSceneName("SceneMyPage");
		}
	}

	public void UseSoulCardConnectionCallback()
	{
		// On success, swaps to the result panel and collects the obtained cards; on failure, only
		// the overlay and flag below are cleared.
		if(httpConnectionManagerComponent.IsConnectionSuccess())
		{
			gameObject.transform.Find("uGUI/Canvas/soul_gacha").gameObject.SetActive(false);
			gameObject.transform.Find("uGUI/Canvas/soul_gacha_result").gameObject.SetActive(true);
			criManagerComponent.PlaySE ("card_get");
			soulcard_anim_timer = 0;
			powerup_point = 0;

			// Clears the gauge state so nothing from a previous card carries over.
			nowCardRarity = 0;
			nowCardNumberOfCards = 0;
			isNowCardLevelLimitRelease = false;
			isNowCardLevelUpperLimitMax = false;

			// 初期化
			levelLimitObject.SetActive (false);
			levelLimitEffectObject.SetActive (false);

			// Fills the slots in order: new units, duplicate units, new SP cards, duplicate SP
			// cards. The order of the checks below sets the reveal order.
			get_cards = 0;
			disp_get_cards = 0;
			if(httpConnectionManagerComponent.GetReceiveProtocolIDList().Contains(6000))
			{
				for(int i=0; i<gameManagerComponent.add_unit_info_unit_id.Length; i++) 
				{
					get_card_powerup_point [get_cards] = false;
					get_card_type[get_cards] = 0;
					get_card_id[get_cards] = gameManagerComponent.add_unit_info_unit_id[i];
					++get_cards;
				}
			}
			if(httpConnectionManagerComponent.GetReceiveProtocolIDList().Contains(6001))
			{
				for(int i=0; i<gameManagerComponent.duplicate_unit_id_list.Length; i++) 
				{
					get_card_powerup_point [get_cards] = true;
					get_card_type[get_cards] = 0;
					get_card_id[get_cards] = gameManagerComponent.duplicate_unit_id_list[i];
					get_card_num[get_cards] = gameManagerComponent.unit_number_of_cards_number_of_cards[i];
					get_card_limit_break[get_cards] = (gameManagerComponent.unit_number_of_cards_is_level_limit_update[i] == 1)? true : false;
					++get_cards;
				}
			}
			if(httpConnectionManagerComponent.GetReceiveProtocolIDList().Contains(7000))
			{
				for(int i=0; i<gameManagerComponent.add_sp_info_sp_id.Length; i++) 
				{
					get_card_powerup_point [get_cards] = false;
					get_card_type[get_cards] = 1;
					get_card_id[get_cards] = gameManagerComponent.add_sp_info_sp_id[i];
					++get_cards;
				}
			}
			if(httpConnectionManagerComponent.GetReceiveProtocolIDList().Contains(7001))
			{
				for(int i=0; i<gameManagerComponent.duplicate_sp_id_list.Length; i++) 
				{
					get_card_powerup_point [get_cards] = true;
					get_card_type[get_cards] = 1;
					get_card_id[get_cards] = gameManagerComponent.duplicate_sp_id_list[i];
					get_card_num[get_cards] = gameManagerComponent.sp_number_of_cards_number_of_cards[i];
					get_card_limit_break[get_cards] = (gameManagerComponent.sp_number_of_cards_is_level_limit_update[i] == 1)? true : false;
					++get_cards;
				}
			}

			// Reloads card and point info so later screens see the draw.
			gameManagerComponent.UpdateUnitInfo();
			gameManagerComponent.UpdateSPCardInfo();
			gameManagerComponent.UpdatePlayerPoint();

			// Shows the first card; Update takes over from here.
			nextGetCard ();
		}

		// Always runs, whether or not the request succeeded, so the use button works again after a
		// failed request.
		sceneControllerComponent.EndConnectingSceneNow();
		isConnectionWait = false;
	}

	private long getNextPoint(int lv, long exp)
	{
		// Returns the exp still needed to leave level lv. At level 2 with 500 exp: 700 - 500 =
		// 200. Levels at or past the table length return 0.
		if (lv >= CARD_EXP_TABLE.Length)
			return 0;

		return CARD_EXP_TABLE[lv] - exp;
	}

	private long getNextPointMax(int lv)
	{
		// Returns the width of level lv, table[lv] - table[lv-1]; level 2 gives 700 - 200 = 500.
		// Levels at or past the table length return 0.
		if (lv >= CARD_EXP_TABLE.Length)
			return 0;

		return CARD_EXP_TABLE[lv] - CARD_EXP_TABLE[lv - 1];
	}


	private void checkTutorial(int tutorial_id)
	{
		// Each tutorial id shows once. The flag stays in PlayerPrefs, so the per-frame call with
		// 22 from Update shows it only the first time.
		if(getTutorialFlag(tutorial_id) == 0)
		{
			battle_tutorial_controller.dispTutorial (tutorial_id);
			setTutorialFlag (tutorial_id);

			//経験値チュートリアルも追加
			if (tutorial_id == 24) {
				setTutorialFlag (24);
			}
		}
	}

	private int getTutorialFlag(int n)
	{
		// A missing key reads as 0, which means not yet shown.
		return PlayerPrefs.GetInt ("BattleTutorialFlag" + n, 0);
	}

	private void setTutorialFlag(int n)
	{
		PlayerPrefs.SetInt ("BattleTutorialFlag" + n, 1);
	}

	public void OnClick_lineup_button()
	{
		// Ignored while a soul-card request is pending.
		if(isConnectionWait == true)
		{
			return;
		}

		criManagerComponent.PlaySE("menu_kettei2");

		// Opens the lineup URL from the battle end info in a web view with fixed layout arguments.
		mainFrameComponent.OpenWebView(gameManagerComponent.battle_end_info_gacha_lineup_url, 0, 0, 0, 150, false);
	}

	private void dispUnitCardDetailSmall(int card_id)
	{
		// Replaces any existing detail instance so only one exists.
		if(card_detail_small != null)
		{
			Destroy(card_detail_small);
			card_detail_small = null;
		}
		
		card_detail_small = Instantiate(Resources.Load("Prefab/UnitDetail", typeof(GameObject))) as GameObject;
		
		// Parents the detail under the unit area and zeroes its position and size delta so it is
		// laid out by that area.
		card_detail_small.transform.SetParent (card_text_area_bg1.transform);
		card_detail_small.transform.GetComponent<RectTransform> ().localPosition = Vector2.zero;
		card_detail_small.transform.GetComponent<RectTransform> ().sizeDelta = Vector2.zero;
		
		card_detail_small.GetComponent<UnitDetail>().InitUnit(card_id, 1, 0, false, false);
	}

	private void dispSpCardDetailSmall(int card_id)
	{
		// The same replace-then-create pattern as the unit detail, but parented under the SP area.
		if(card_detail_small != null)
		{
			Destroy(card_detail_small);
			card_detail_small = null;
		}
		
		card_detail_small = Instantiate(Resources.Load("Prefab/SPCardDetail", typeof(GameObject))) as GameObject;
		
		card_detail_small.transform.SetParent (card_text_area_bg2.transform);
		card_detail_small.transform.GetComponent<RectTransform> ().localPosition = Vector2.zero;
		card_detail_small.transform.GetComponent<RectTransform> ().sizeDelta = Vector2.zero;
		
		card_detail_small.GetComponent<SPCardDetail>().InitSPCard(card_id, 1, 0, false, false);
	}

	private bool nextGetCard()
	{
		// Returns false when every obtained card has been shown; callers then leave the scene.
		if (get_cards <= disp_get_cards) {
			return false;
		}

		criManagerComponent.PlaySE("card_get");

		// Restarts the reveal timer and gauge state for this card.
		soulcard_anim_timer = 0;

		nowCardRarity = 0;
		nowCardNumberOfCards = 0;
		isNowCardLevelLimitRelease = false;
		isNowCardLevelUpperLimitMax = false;

		// 初期化
		levelLimitObject.SetActive (false);
		levelLimitEffectObject.SetActive (false);

		if(get_card_type[disp_get_cards] == 0)
		{
			int unit_id = get_card_id[disp_get_cards];
			UnitMasterData unitMasterData = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, unit_id)];

			get_card_img.sprite = GameUtil.getUnitCardLSprite(gameManagerComponent, unit_id);
			card_name = unitMasterData.Name;
			card_rarity = unitMasterData.Rarity;

			// A new unit shows the obtained message and the detail panel. powerup_point_add is set
			// to 0 so Update takes the new-card path.
			if(get_card_powerup_point[disp_get_cards] == false)
			{
				gacha_result_message.text = "ソウルの封印に成功したぞ！\n"+ card_name + "が手に入ったのじゃ！";

				dispUnitCardDetailSmall(unit_id);
				card_text_area_bg1.SetActive(true);
				powerup_point_add = 0;
			}
			else
			{
				// A duplicate turns into enhancement points based on the master data's rarity,
				// evolution and parallel flags, and loads that card's gauge state.
				powerup_point_add = gameManagerComponent.GetKyoukaPoint((int)unitMasterData.Rarity, unitMasterData.IsEvolution, unitMasterData.IsParallel);
				gacha_result_message.text = "重複した" + card_name + "のソウルが\n" + powerup_point_add +"強化ポイントに変化したぞ！";

				nowCardRarity = card_rarity;
				nowCardNumberOfCards = get_card_num[disp_get_cards];
				isNowCardLevelLimitRelease = get_card_limit_break[disp_get_cards];

				// GetMaxLevel is read for the count before this draw. Reaching the column count of
				// MAX_LEVEL_PARAM without a release marks the card as capped.
				int nowValue = GameUtil.GetMaxLevel(nowCardRarity,nowCardNumberOfCards - 1);
				isNowCardLevelUpperLimitMax = ((GameUtil.MAX_LEVEL_PARAM.GetLength (1) <= nowValue) && (isNowCardLevelLimitRelease == false))? true : false;

				if(isNowCardLevelUpperLimitMax == true)
				{
					levelLimitObject.SetActive (false);
				}
			}
		}
		else
		{
			// SP cards follow the same new and duplicate rules as units, using SP master data and
			// the SP detail area.
			int sp_id = get_card_id[disp_get_cards];
			SPCardMasterData spCardMasterData = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, sp_id)];
			
			get_card_img.sprite = GameUtil.getSpCardLSprite(gameManagerComponent, sp_id);
			card_name = spCardMasterData.Name;
			card_rarity = spCardMasterData.Rarity;

			if(get_card_powerup_point[disp_get_cards] == false)
			{
				gacha_result_message.text = "ソウルの封印に成功したぞ！\n"+ card_name + "が手に入ったのじゃ！";
				dispSpCardDetailSmall(sp_id);
				card_text_area_bg2.SetActive(true);
				powerup_point_add = 0;
			}
			else
			{
				powerup_point_add = gameManagerComponent.GetKyoukaPoint((int)spCardMasterData.Rarity, spCardMasterData.IsEvolution, spCardMasterData.IsParallel);
				gacha_result_message.text = "重複した" + card_name + "のソウルが\n" + powerup_point_add +"強化ポイントに変化したぞ！";
				
				nowCardRarity = card_rarity;
				nowCardNumberOfCards = get_card_num[disp_get_cards];
				isNowCardLevelLimitRelease = get_card_limit_break[disp_get_cards];

				int nowValue = GameUtil.GetMaxLevel(nowCardRarity,nowCardNumberOfCards - 1);
				isNowCardLevelUpperLimitMax = ((GameUtil.MAX_LEVEL_PARAM.GetLength (1) <= nowValue) && (isNowCardLevelLimitRelease == false))? true : false;

				if(isNowCardLevelUpperLimitMax == true)
				{
					levelLimitObject.SetActive (false);
				}
			}
		}

		// Advances only after this card is set up, so the index always points at the next card.
		disp_get_cards ++;

		// Hides every effect and panel left over from the previous card.
		get_card.SetActive (false);
		get_card_effect3.SetActive (false);
		get_card_effect4.SetActive (false);
		get_card_effect5.SetActive (false);
		get_card_navi.SetActive (false);
		card_text_area.SetActive (false);

		levelLimitObject.SetActive (false);
		levelLimitEffectObject.SetActive (false);

		get_card_effect.SetActive(false);
		get_kyokapoint.SetActive(false);
		// Turning the panel off and back on restarts it, which runs OnDisable and OnEnable on its
		// components. Clearing the flag makes Update replay the intro.
		transform.Find ("uGUI/Canvas/soul_gacha_result").gameObject.SetActive(false);
		transform.Find ("uGUI/Canvas/soul_gacha_result").gameObject.SetActive(true);
		is_card_effect_start = false;
		return true;
	}


	public void OnClick_useSoulCardUp()
	{
		// Adds one, clamped to card_use_max: at a maximum of 3, pressing up from 3 stays at 3.
		card_use_num++;

		if(card_use_num > card_use_max)
		{
			card_use_num = card_use_max;
		}

		criManagerComponent.PlaySE("menu_kettei2");
	}

	public void OnClick_useSoulCardDown()
	{
		// Subtracts one, clamped to a minimum of 1, so at least one soul card is always selected.
		card_use_num--;
		
		if(card_use_num < 1)
		{
			card_use_num = 1;
		}

		criManagerComponent.PlaySE("menu_kettei2");
	}

}
