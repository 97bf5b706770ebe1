/*
 * Shows the player's profile: name, ID, level, title, two skill slots, rankings, arena wins and
 * avatar. It also lets the player change the name, title and skills. initialize fills the view
 * from gameManagerComponent on the first Update. The OnClick_ handlers swap between the main info
 * panel and the coin, name, title and skill sub-panels, hiding the header and footer while a
 * sub-panel is open. Name, title and skill changes go through httpConnectionManagerComponent, and
 * on success the matching callback writes the new value back to gameManagerComponent and to the
 * view. isConnectionWait keeps to one request at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneProfile : SceneObject {

	/// <summary>
	/// True while a server request is pending, or after Back has been pressed. Update and every
	/// click handler return early while it is set, and only the three update callbacks clear it.
	/// </summary>
	bool isConnectionWait = false;

	[SerializeField] public Image background_image;
	[SerializeField] public GameObject player_info_base;
	[SerializeField] public Text player_name;
	[SerializeField] public Text player_id;
	[SerializeField] public Text player_level;
	[SerializeField] public Text player_title;
	[SerializeField] public Text[] skill_name;
	[SerializeField] public Text[] skill_level;
	[SerializeField] public Text rank_day;
	[SerializeField] public Text rank_week;
	[SerializeField] public Text rank_month;
	[SerializeField] public Text arena_total_win;
	[SerializeField] public Text arena_continue_win;
	
	[SerializeField] public GameObject coin_info;
	[SerializeField] public Text coin_info_text1n;
	[SerializeField] public Text coin_info_text2n;
	[SerializeField] public Text coin_info_text3n;
	
	[SerializeField] public GameObject avatar;
	[SerializeField] public GameObject avatar_s;
	
	[SerializeField] public GameObject player_info;
	[SerializeField] public GameObject player_name_change;
	[SerializeField] public GameObject player_title_change;
	[SerializeField] public GameObject player_skill_change;
	[SerializeField] public GameObject player_title_list;
	[SerializeField] public GameObject player_skill_list;

	[SerializeField] public InputField input_name;

	[SerializeField] public Text title_name;
	[SerializeField] public Text title_condition;
	[SerializeField] public GameObject title_scroll_content;
	/// <summary>
	/// Holds the number of rows in title_parts. OnClick_title_list destroys that many rows before
	/// rebuilding, so it must match the array length; it starts at 0, so the first build destroys
	/// nothing.
	/// </summary>
	int title_num;
	GameObject[] title_parts;
	/// <summary>
	/// Holds the title picked in the list, kept so PlayerTitleUpdateConnectionCallback can apply it
	/// once the server reports success.
	/// </summary>
	long tmp_title_uniq_id;

	[SerializeField] public Text set_skill_name_1;
	[SerializeField] public Text set_skill_level_1;
	[SerializeField] public Text set_skill_detail_1;
	[SerializeField] public Text set_skill_name_2;
	[SerializeField] public Text set_skill_level_2;
	[SerializeField] public Text set_skill_detail_2;
	[SerializeField] public GameObject skill_scroll_content;
	/// <summary>
	/// Holds the unique IDs now shown in the two skill slots, where 0 means an empty slot. It is
	/// used to mark rows that are already equipped and as the base for set_skills.
	/// </summary>
	long[] skill_uniq_ids = new long[2];
	int skill_num;
	GameObject[] skill_parts;
	long tmp_skill_uniq_id;
	/// <summary>
	/// Holds the slot (0 or 1) being changed, which the skill callback uses as the index into
	/// skill_name.
	/// </summary>
	long tmp_skill_slot;

	// 選択したさいしょにプレイする戦国武将アバター
	[SerializeField] public Image avatar_long;
	/// <summary>
	/// Holds the skill pair sent to the server: a copy of skill_uniq_ids with one slot replaced.
	/// </summary>
	long[] set_skills = new long[2];

	//-------------------------------------------------------------------
	// 初期化処理
	public override void Start()
	{
		// 基底クラスの初期化
		base.Start();

		background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_009");

		// メインフレームの共通設定
		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);

		// BGMの再生
		criManagerComponent.PlayBGM("main_page");

		for(int i = 0; i < gameManagerComponent.CardAlbumMasterDataList.Length; i++){
		}
	}

	// 初期化処理
	protected override void initialize()
	{
		// 基底クラスの初期化
		base.initialize ();

		// プレイヤーネーム
		player_name.text = gameManagerComponent.player_name;
		// プレイヤーID
		player_id.text = "ID: " + gameManagerComponent.player_id;
		// Lv
		player_level.text = "Lv." + gameManagerComponent.player_level;
		// An is_level_plus of exactly 1 appends a plus, so level 30 shows as Lv.30+.
		if (gameManagerComponent.is_level_plus == 1)
		{
			player_level.text += "+";
		}
		// プレイヤー称号
		player_title.text = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, GameUtil.GetPlayerTitleId(gameManagerComponent,  gameManagerComponent.title_uniq_id))].TitleName;

		// Both slots first get the unset label and a 0 ID. A null or short player_skill_uniq_ids,
		// or a non-positive entry, then leaves that slot shown as empty.
		skill_name[0].text  = "スキル未設定";
		skill_level[0].text = "";
		skill_name[1].text  = "スキル未設定";
		skill_level[1].text = "";
		skill_uniq_ids[0] = 0;
		skill_uniq_ids[1] = 0;
		if (gameManagerComponent.player_skill_uniq_ids != null && gameManagerComponent.player_skill_uniq_ids.Length >= 1 && gameManagerComponent.player_skill_uniq_ids[0] > 0)
		{
			skill_name[0].text  = "" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]))].PlayerSkillName;
			// The level is appended to skill_name, so skill_level stays empty in this view.
			skill_name[0].text += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]);
			skill_uniq_ids[0] = gameManagerComponent.player_skill_uniq_ids[0];
		}
		if (gameManagerComponent.player_skill_uniq_ids != null && gameManagerComponent.player_skill_uniq_ids.Length >= 2 && gameManagerComponent.player_skill_uniq_ids[1] > 0)
		{
			skill_name[1].text  = "" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]))].PlayerSkillName;
			skill_name[1].text += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]);
			skill_uniq_ids[1] = gameManagerComponent.player_skill_uniq_ids[1];
		}

		// ランキングランク
		string tmp_rank_day = "Day -位";
		string tmp_rank_week = "Week -位";
		string tmp_rank_month = "Month -位";
		for(int i=0; i<gameManagerComponent.ranking_high_score_rank_info_ranking_period_type.Length; i++)
		{
			if(gameManagerComponent.ranking_high_score_rank_info_ranking_period_type[i] == (int)GameDefine.RankingPeriodType.DAY && gameManagerComponent.ranking_high_score_rank_info_rank[i] != (int)GameDefine.RankingHighScoreRankInvalidValue.NORANKING) {
				tmp_rank_day = "Day " + gameManagerComponent.ranking_high_score_rank_info_rank[i] + "位";
			}
			else if(gameManagerComponent.ranking_high_score_rank_info_ranking_period_type[i] == (int)GameDefine.RankingPeriodType.WEEK && gameManagerComponent.ranking_high_score_rank_info_rank[i] != (int)GameDefine.RankingHighScoreRankInvalidValue.NORANKING) {
				tmp_rank_week = "Week " + gameManagerComponent.ranking_high_score_rank_info_rank[i] + "位";
			}
			else if(gameManagerComponent.ranking_high_score_rank_info_ranking_period_type[i] == (int)GameDefine.RankingPeriodType.MONTH && gameManagerComponent.ranking_high_score_rank_info_rank[i] != (int)GameDefine.RankingHighScoreRankInvalidValue.NORANKING) {
				tmp_rank_month = "Month " + gameManagerComponent.ranking_high_score_rank_info_rank[i] + "位";
			}
		}
		rank_day.text = tmp_rank_day;
		rank_week.text = tmp_rank_week;
		rank_month.text = tmp_rank_month;

		// ArenaRank
		arena_total_win.text = "総勝利数 " + gameManagerComponent.pvp_info_win;
		long tmp_arena_continue_win = gameManagerComponent.pvp_info_best_c_win;
		// The best streak is capped in the label: 100 shows as 99+ and 99 shows as 99.
		if (tmp_arena_continue_win > 99)
		{
			arena_continue_win.text = "最多連勝数 99+";
		}
		else
		{
			arena_continue_win.text = "最多連勝数 " + tmp_arena_continue_win;
		}

		// アバター
		avatar_long.sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(httpConnectionManagerComponent.GetAvatarImageURL() + gameManagerComponent.avatar_image_path_full_1, "MyAvatar", false);
	}
	
	// Update is called once per frame
	public void Update () {
		// 初期化
		if(isInitialized == false){
			// 初期化処理
			if(isStartInitialize != true){
				// The first frame only runs initialize and returns, so the code below first runs
				// one frame later.
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			// 初期化のフレームは処理しない
			return;
		}

		if(isActive == true){

			if(isConnectionWait == true){
				return;
			}

			// プロフィールの表示切り替え
			if(player_info_base.activeSelf == false){
				// If the profile base is hidden, it is shown on the first active frame after
				// initialization with no request pending.
				player_info_base.SetActive(true);
			}

			// タイトル変更画面
			if(player_title_list.activeSelf == true) {
				for(int i = 0; i < title_num; i++) {
					// Each row's y is its own local y plus the content's y, and rows outside the
					// band from -960 to 200 are hidden. For example, with the content at 0, row 6
					// sits at -868 and stays visible, while row 7 sits at -1002 and is hidden;
					// scrolling moves the content's y and changes which rows show.
					if(title_parts[i].transform.localPosition.y + title_parts[i].transform.parent.localPosition.y > 200 || title_parts[i].transform.localPosition.y + title_parts[i].transform.parent.localPosition.y < -960) {
						title_parts[i].SetActive(false);
					}
					else {
						title_parts[i].SetActive(true);
					}
				}
			}
		}
	}
	
	// 戻るボタン
	public override void ButtonActionBack()
	{
		// Going through OnClick_Back means the pending-request check and the flag it sets also
		// apply to this button.
		OnClick_Back();
	}

	// シーンの有効化
	public override void SceneEnable()
	{
		// 基底クラスの処理を行う
		base.SceneEnable();
	}
	
	// シーンの無効化
	public override void SceneDisable()
	{
		// 基底クラスの処理を行う
		base.SceneDisable();
	}

	//=====================================================================================
	public void OnClick_coin_info() {
		if(isConnectionWait == true){
			return;
		}
		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei");

		// Opening a sub-panel hides the info panel and both avatar objects, and below, the header
		// and footer. The matching close handler restores all of them.
		player_info.SetActive(false);
		avatar.SetActive(false);
		avatar_s.SetActive(false);
		coin_info.SetActive(true);

		// Shows the paid, free and total coin counts as they are stored in gameManagerComponent.
		coin_info_text1n.text = "" + gameManagerComponent.coin_info_has_paid_coins;
		coin_info_text2n.text = "" + gameManagerComponent.coin_info_has_free_coins;
		coin_info_text3n.text = "" + gameManagerComponent.coin_info_has_coins;

		mainFrameComponent.SetHeaderDisp(false);
		mainFrameComponent.SetFooterDisp(false);
	}

	public void OnClick_coin_info_close() {
		if(isConnectionWait == true){
			return;
		}
		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		player_info.SetActive(true);
		avatar.SetActive(true);
		avatar_s.SetActive(true);
		coin_info.SetActive(false);

		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);
	}

	public void OnClick_name_change() {
		if(isConnectionWait == true){
			return;
		}
		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei");

		// The field starts with the current name, which is also what the failure callback
		// restores.
		input_name.text = gameManagerComponent.player_name;

		player_info.SetActive(false);
		avatar.SetActive(false);
		avatar_s.SetActive(false);
		player_name_change.SetActive(true);

		mainFrameComponent.SetHeaderDisp(false);
		mainFrameComponent.SetFooterDisp(false);
	}

	public void OnClick_title_change() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei");

		// Shows the equipped title in brackets, plus its acquisition conditions, using the same
		// ID-to-row lookup as initialize.
		title_name.text = "「" + gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, GameUtil.GetPlayerTitleId(gameManagerComponent,  gameManagerComponent.title_uniq_id))].TitleName + "」";
		title_condition.text = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, GameUtil.GetPlayerTitleId(gameManagerComponent,  gameManagerComponent.title_uniq_id))].AcquisitionConditions;

		player_info.SetActive(false);
		avatar.SetActive(false);
		avatar_s.SetActive(false);
		player_title_change.SetActive(true);

		mainFrameComponent.SetHeaderDisp(false);
		mainFrameComponent.SetFooterDisp(false);
	}

	public void OnClick_skill_change() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei");

		// Uses the same empty-slot defaults and checks as initialize, but here the name, level and
		// description go to separate fields.
		set_skill_name_1.text = "スキル未設定";
		set_skill_level_1.text = "";
		set_skill_detail_1.text = "";
		set_skill_name_2.text = "スキル未設定";
		set_skill_level_2.text = "";
		set_skill_detail_2.text = "";
		if (gameManagerComponent.player_skill_uniq_ids != null && gameManagerComponent.player_skill_uniq_ids.Length >= 1 && gameManagerComponent.player_skill_uniq_ids[0] > 0)
		{
			set_skill_name_1.text = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]))].PlayerSkillName + "」";
			set_skill_level_1.text = "Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]);
			set_skill_detail_1.text =  gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]))].PlayerSkillText;
		}
		if (gameManagerComponent.player_skill_uniq_ids != null && gameManagerComponent.player_skill_uniq_ids.Length >= 2 && gameManagerComponent.player_skill_uniq_ids[1] > 0)
		{
			set_skill_name_2.text = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]))].PlayerSkillName + "」";
			set_skill_level_2.text = "Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]);
			set_skill_detail_2.text =  gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]))].PlayerSkillText;
		}

		player_info.SetActive(false);
		avatar.SetActive(false);
		avatar_s.SetActive(false);
		player_skill_change.SetActive(true);

		mainFrameComponent.SetHeaderDisp(false);
		mainFrameComponent.SetFooterDisp(false);
	}

	public void OnClick_name_ok() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei");

		// The connecting screen starts and the flag is set before the request is sent, so a second
		// click cannot start another request. PlayerNameUpdateConnectionCallback ends both.
		StartCoroutine(sceneControllerComponent.StartConnectingScene ());
		isConnectionWait = true;

		httpConnectionManagerComponent.PlayerNameUpdateConnection(PlayerNameUpdateConnectionCallback, input_name.text);
	}

	public void OnClick_name_cancel() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		player_info.SetActive(true);
		avatar.SetActive(true);
		avatar_s.SetActive(true);
		player_name_change.SetActive(false);

		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);
	}

	public void OnClick_name_list() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		player_info.SetActive(true);
		avatar.SetActive(true);
		avatar_s.SetActive(true);
		player_name_change.SetActive(false);

		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);
	}

	public void OnClick_title_close() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		player_info.SetActive(true);
		avatar.SetActive(true);
		avatar_s.SetActive(true);
		player_title_change.SetActive(false);
		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);
	}

	//=================================
	public void OnClick_title_list() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		// UpdateTitleInfo runs before title_info_title_uniq_id is read, so the rows reflect
		// whatever it leaves there.
		gameManagerComponent.UpdateTitleInfo();
		
		// 一旦全部消す
		for(int i=0; i<title_num; i++) {
			// Rows from an earlier opening are destroyed first, and title_num still holds the old
			// count at this point.
			Destroy(title_parts[i], 0);
		}
		
		title_num = gameManagerComponent.title_info_title_uniq_id.Length;
		title_parts = new GameObject[title_num];
		for(int i=0; i<title_num; i++) {
			title_parts[i] = Instantiate(Resources.Load("Prefab/title_list_parts", typeof(GameObject))) as GameObject;
			title_parts[i].transform.parent = title_scroll_content.transform;
			// Rows stack downward 134 units apart, starting at y = -64: row 0 is at -64, row 1 at
			// -198 and row 2 at -332.
			title_parts[i].transform.localPosition = new Vector3(255, -64 - 134*i, -1);
			title_parts[i].name = "title_parts" + i;

			title_parts[i].transform.Find("title_info/name").GetComponent<Text>().text = "「" + gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, gameManagerComponent.title_info_title_id[i])].TitleName + "」";
			title_parts[i].transform.Find("title_info/condition").GetComponent<Text>().text = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, gameManagerComponent.title_info_title_id[i])].AcquisitionConditions;

			Button tmp_setbtn = title_parts[i].transform.Find("set_button").GetComponent<Button>();
			// The equipped title shows no_set instead of the set button, so it cannot be chosen
			// again.
			if(gameManagerComponent.title_uniq_id == gameManagerComponent.title_info_title_uniq_id[i]) {
				title_parts[i].transform.Find("no_set").gameObject.SetActive(true);
				title_parts[i].transform.Find("set_button").gameObject.SetActive(false);
			}
			else {
				title_parts[i].transform.Find("no_set").gameObject.SetActive(false);
				title_parts[i].transform.Find("set_button").gameObject.SetActive(true);
			}

			// i is copied into a local so each listener keeps its own row index. If the listener
			// captured i itself, every listener would see the value i has after the loop ends.
			int tmp_num = i;
			tmp_setbtn.onClick.AddListener(() => {
				if(isConnectionWait == true){
					return;
				}
				
				// 決定音を再生する
				criManagerComponent.PlaySE("menu_kettei");

				// The picked ID is kept aside, and gameManagerComponent is only updated in the
				// callback if the server reports success.
				tmp_title_uniq_id = gameManagerComponent.title_info_title_uniq_id[tmp_num];
				StartCoroutine(sceneControllerComponent.StartConnectingScene ());
				isConnectionWait = true;
				
				httpConnectionManagerComponent.PlayerTitleUpdateConnection(PlayerTitleUpdateConnectionCallback, gameManagerComponent.title_info_title_uniq_id[tmp_num]);
			}
			);
		}
		
		// Content height is 134 per row, so 5 titles give 670, and the scroll view is reset to the
		// top.
		title_scroll_content.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 134*title_num);
		title_scroll_content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

		player_title_change.SetActive(false);
		player_title_list.SetActive(true);
	}

	public void PlayerTitleUpdateConnectionCallback()
	{
		// On success, this updates the stored title, the profile label and the header title, then
		// returns to the info panel. On failure the list stays open. In both cases the connecting
		// screen ends and input is unblocked.
		if(httpConnectionManagerComponent.IsConnectionSuccess() == true){
			// プロフィール更新
			gameManagerComponent.title_uniq_id = tmp_title_uniq_id;
			player_title.text = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, GameUtil.GetPlayerTitleId(gameManagerComponent,  gameManagerComponent.title_uniq_id))].TitleName;

			player_info.SetActive(true);
			avatar.SetActive(true);
			avatar_s.SetActive(true);
			player_title_list.SetActive(false);

			mainFrameComponent.SetPlayerTitle (tmp_title_uniq_id);

			mainFrameComponent.SetHeaderDisp(true);
			mainFrameComponent.SetFooterDisp(true);
		}

		sceneControllerComponent.EndConnectingSceneNow ();
		isConnectionWait = false;
	}
	
	public void OnClick_title_list_close() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		// Returns to the title detail panel rather than the info panel, so the header and footer
		// stay hidden.
		player_title_change.SetActive(true);
		player_title_list.SetActive(false);
	}


	//=================================
	public void OnClick_skill_close() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		player_info.SetActive(true);
		avatar.SetActive(true);
		avatar_s.SetActive(true);
		player_skill_change.SetActive(false);
		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);
	}

	/// <summary>
	/// slot is the skill slot being edited (0 or 1) and is used as the index into set_skills, and
	/// later into skill_name.
	/// </summary>
	public void OnClick_skill_list(int slot) {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		// 一旦全部消す
		for(int i=0; i<skill_num; i++) {
			// Rows from an earlier opening are destroyed using the old skill_num, which is 0 on
			// the first call.
			Destroy(skill_parts[i], 0);
		}

		// Rows are rebuilt from the player_skill_info arrays, where the same index in the unique
		// ID, skill ID and level arrays describes one owned skill.
		skill_num = gameManagerComponent.player_skill_info_player_skill_uniq_id.Length;
		skill_parts = new GameObject[skill_num];
		for(int i=0; i<skill_num; i++) {
			skill_parts[i] = Instantiate(Resources.Load("Prefab/skill_list_parts", typeof(GameObject))) as GameObject;
			skill_parts[i].transform.parent = skill_scroll_content.transform;
			// Rows are 192 units apart, starting at y = -100: row 0 is at -100 and row 1 at -292.
			skill_parts[i].transform.localPosition = new Vector3(255, -100 - 192*i, -1);
			skill_parts[i].name = "skill_parts" + i;
			skill_parts[i].transform.Find("skill_info/name").GetComponent<Text>().text = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, gameManagerComponent.player_skill_info_player_skill_id[i])].PlayerSkillName + "」";
			skill_parts[i].transform.Find("skill_info/detail").GetComponent<Text>().text = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, gameManagerComponent.player_skill_info_player_skill_id[i])].PlayerSkillText;
			skill_parts[i].transform.Find("skill_info/level").GetComponent<Text>().text = "Lv." + gameManagerComponent.player_skill_info_level[i];
			Button tmp_setbtn = skill_parts[i].transform.Find("set_button").GetComponent<Button>();
			// A skill already in either slot shows no_set, so one skill cannot fill both slots.
			if(gameManagerComponent.player_skill_info_player_skill_uniq_id[i] == skill_uniq_ids[0] || gameManagerComponent.player_skill_info_player_skill_uniq_id[i] == skill_uniq_ids[1]) {
				skill_parts[i].transform.Find("no_set").gameObject.SetActive(true);
				skill_parts[i].transform.Find("set_button").gameObject.SetActive(false);
			}
			else {
				skill_parts[i].transform.Find("no_set").gameObject.SetActive(false);
				skill_parts[i].transform.Find("set_button").gameObject.SetActive(true);
			}
			int tmp_num = i;
			tmp_setbtn.onClick.AddListener(() => {
				if(isConnectionWait == true){
					return;
				}
				

				// 決定音を再生する
				criManagerComponent.PlaySE("menu_kettei");

				tmp_skill_uniq_id = gameManagerComponent.player_skill_info_player_skill_uniq_id[tmp_num];
				tmp_skill_slot = slot;
				// set_skills starts as the current pair and only the edited slot is replaced. With
				// slots {5, 8}, choosing 9 for slot 1 sends {5, 9}.
				set_skills[0] = (skill_uniq_ids[0]);
				set_skills[1] = (skill_uniq_ids[1]);
				set_skills[slot] = (gameManagerComponent.player_skill_info_player_skill_uniq_id[tmp_num]);

				StartCoroutine(sceneControllerComponent.StartConnectingScene ());
				isConnectionWait = true;
				
				httpConnectionManagerComponent.PlayerSkillUpdateConnection(PlayerSkillUpdateConnectionCallback, set_skills);
			}
			);
		}

		// Content height is 192 per row, so 3 skills give 576.
		skill_scroll_content.GetComponent<RectTransform>().sizeDelta = new Vector2(640, 192*skill_num);
		skill_scroll_content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
		
		player_skill_change.SetActive(false);
		player_skill_list.SetActive(true);
	}

	public void PlayerSkillUpdateConnectionCallback()
	{
		if(httpConnectionManagerComponent.IsConnectionSuccess() == true){
			// プロフィール更新
			gameManagerComponent.player_skill_uniq_ids = set_skills;
			skill_uniq_ids = set_skills;
			set_skills = new long[2];
			// Only the edited slot's label is redrawn; the other slot already shows the right
			// skill.
			skill_name[tmp_skill_slot].text  = "" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[tmp_skill_slot]))].PlayerSkillName;
			skill_name[tmp_skill_slot].text += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[tmp_skill_slot]);

			player_info.SetActive(true);
			avatar.SetActive(true);
			avatar_s.SetActive(true);
			player_skill_list.SetActive(false);

			mainFrameComponent.SetHeaderDisp(true);
			mainFrameComponent.SetFooterDisp(true);
		}

		// Runs on both success and failure; on failure the skill list stays open for another try.
		sceneControllerComponent.EndConnectingSceneNow ();
		isConnectionWait = false;
	}

	public void OnClick_skill_list_close() {
		if(isConnectionWait == true){
			return;
		}

		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");


		// Returns to the skill detail panel, with the header and footer still hidden.
		player_skill_change.SetActive(true);
		player_skill_list.SetActive(false);
	}
	//=================================

	//-------------------------------------------------------------------
	public void PlayerNameUpdateConnectionCallback()
	{
		if(httpConnectionManagerComponent.IsConnectionSuccess() == true){
			// プロフィール更新
			gameManagerComponent.player_name = input_name.text;
			player_name.text = gameManagerComponent.player_name;
			
			player_info.SetActive(true);
			avatar.SetActive(true);
			avatar_s.SetActive(true);
			player_name_change.SetActive(false);

			mainFrameComponent.SetPlayerName (input_name.text);

			mainFrameComponent.SetHeaderDisp(true);
			mainFrameComponent.SetFooterDisp(true);
		}
		// 取得できていなかったら
		else {
			// On failure, the field is reset to the stored name and the name panel stays open.
			input_name.text = gameManagerComponent.player_name;
		}
	
		sceneControllerComponent.EndConnectingSceneNow ();
		isConnectionWait = false;
	}
	
	//-------------------------------------------------------------------
	public void OnClick_Back()
	{
		if(isConnectionWait == true){
			return;
		}
		// Setting the flag blocks every other handler and Update while the scene switches to
		// SceneMyPage.
		isConnectionWait = true;
		
		// 決定音を再生する
		criManagerComponent.PlaySE("menu_kettei2");

		sceneControllerComponent.SetNextSceneName("SceneMyPage");
	}
}
