/*
 * Drives the pre-battle card menu: it shows the selected deck's cards and stats, the opponent or
 * the player's PvP record, and routes the player into battle, deck editing or back out. Start
 * picks the background, titles, buttons and BGM; the first Update then calls initialize, which
 * fills the deck panel and, outside network battles, the opponent panel. Each button handler and
 * the per-frame logic check the shared isConnectionWait flag, which a pending request, confirm
 * window or skill window sets and the matching callback or close handler clears. Update also shows
 * a one-time tutorial and runs a long-press check that opens a card detail popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneCardMenu : SceneObject
{
	/// <summary>
	/// Its sprite is chosen in Start from the battle type and cleared again in SceneDisable.
	/// </summary>
	public Image background_image;

    /// <summary>
    /// Shows the battle tutorial that checkTutorial triggers when its PlayerPrefs flag is still
    /// unset.
    /// </summary>
    public BattleTutorialController battle_tutorial_controller;

    // バトルのプレイヤー(BOT)
    public GameObject battle_player_base;

    // 名前を見る
    public GameObject reload_button;
    // スキルを見る
    public GameObject skill_button;
    // デッキを確認
    public GameObject deck_button;
    // デッキ自動編成
    public GameObject auto_button;

    // 通信中フラグ
    private bool isConnectionWait = false;

    // デッキ選択
    public Image select_tab;
    /// <summary>
    /// Indexed by deck number minus one in setDeck, so deck 1 uses element 0 and deck 3 uses
    /// element 2; the array needs as many entries as the highest deck number passed to setDeck.
    /// </summary>
    public Sprite[] select_tab_sprite;


    // バトルのプレイヤー アバター画像
    public Image battle_player_avatar;
    public Text battle_player_title;
    public Text battle_player_level;
    public Text battle_player_name;

    // ミッションタイトル
    public GameObject mission_title;


    // デッキの詳細情報
    public Text deck_hp;
    public Text deck_name;
    public Text cp;

    // ユニット詳細
    public Text[] unit_hp;
    /// <summary>
    /// These stat arrays, like unit_hp above, are written by setDeck for deck slots 0 to 3, so each
    /// needs at least four elements.
    /// </summary>
    public Text[] unit_front;
    public Text[] unit_back;
    public Text[] unit_speed;

    // カード
    public Image card_sp;
    /// <summary>
    /// setDeck writes elements 0 to 3, one per unit slot of the deck, from the same deck entries as
    /// the stat texts.
    /// </summary>
    public Image[] card_unit;

    private bool isAvatarRequest = false;

    /// <summary>
    /// Opened by OnClick_SkillCheck and closed by OnClick_SkillClose; isConnectionWait keeps input
    /// locked while it is open.
    /// </summary>
    public GameObject skill_window;
    /// <summary>
    /// The p0 texts show the local player in offline battles; in network battles the local player
    /// moves to the p1 texts and these keep no skill names.
    /// </summary>
    public Text p0_name;
    public Text p0_skill1_name;
    public Text p0_skill1_text;
    public Text p0_skill2_name;
    public Text p0_skill2_text;
    /// <summary>
    /// The p1 texts show the opponent in offline battles and the local player in network battles.
    /// </summary>
    public Text p1_name;
    public Text p1_skill1_name;
    public Text p1_skill1_text;
    public Text p1_skill2_name;
    public Text p1_skill2_text;

    // カードデータ表示用の長押し判定
    private Vector3 press_pos;
    /// <summary>
    /// Seconds since the current press began; reset on each button-down and compared against one
    /// second in Update.
    /// </summary>
    private float press_timer;
    /// <summary>
    /// Master card ID, not the deck's unique ID, taken from the unit or SP info lists when the
    /// press starts.
    /// </summary>
    private int press_card_id;
    private int press_card_type; // 0:ユニット 1:SP
    /// <summary>
    /// Set when a press lands on a card and cleared on button-up or when the popup opens, so one
    /// long press opens at most one popup.
    /// </summary>
    private bool isPress = false;

    /// <summary>
    /// Found in initialize; while this menu object is active, Update skips all of its per-frame
    /// work.
    /// </summary>
    private GameObject MainMenu;

    public GameObject lineup;
    public GameObject duel_title;
    public GameObject pvp_title;
    public GameObject pvp_info;
    /// <summary>
    /// Shown in Start only when pvp_info_c_win is at least 2, so values 0 and 1 hide it.
    /// </summary>
    public GameObject pvp_info_win_count;
    public Image pvp_info_avatar;
    public Text pvp_info_total_win_count;
    public Text pvp_info_count;
    public Text pvp_info_arena_point;

    // バトル状況(通信対戦か否か)が切り替わるかチェックするための変数
    private bool isNetworkBattle_old;

    /// <summary>
    /// Start this instance.
    /// </summary>
    public override void Start()
    {
        base.Start();

        // Camera割当て
        gameObject.transform.Find("uGUI/CanvasTutorial").GetComponent<Canvas>().worldCamera = Camera.main;
        // Like the tutorial canvas above, the detail canvas renders through the main camera; it
        // hosts the long-press popups created in Update.
        gameObject.transform.Find("uGUI/CanvasCardDetail").GetComponent<Canvas>().worldCamera = Camera.main;

        // Network battles and battles against a non-NPC opponent (is_npc 0) use the same default
        // background; only NPC encounters load the story-specific one.
        if (gameManagerComponent.isNetworkBattle)
        {
            background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_001");
        }
        else
        {
            if (gameManagerComponent.player_summary_info_is_npc == 0)
            {
                background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_001");
            }
            else
            {
                background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle(gameManagerComponent.StoryEncountDuelBG);
            }
        }

        // The opponent labels start empty before the story branch below may put the mission text
        // into the title.
        battle_player_title.text = string.Empty;
        battle_player_level.text = string.Empty;
        battle_player_name.text = string.Empty;

        mainFrameComponent.SetHeaderDisp(true);
        mainFrameComponent.SetFooterDisp(true);

        if (gameManagerComponent.isNetworkBattle)
        {
            pvp_title.SetActive(true);
            duel_title.SetActive(false);

            // PVP戦績情報
            if (gameManagerComponent.pvp_info_c_win >= 2)
            {
                // Example: one win hides the count object, two wins show it.
                pvp_info_win_count.SetActive(true);
            }
            else
            {
                pvp_info_win_count.SetActive(false);
            }

            // アバター画像取得
            pvp_info_avatar.sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(httpConnectionManagerComponent.GetAvatarImageURL() + gameManagerComponent.avatar_image_path_list_1, "player_list_1", false);
            pvp_info_total_win_count.text = string.Empty + gameManagerComponent.pvp_info_win;
            // The count is capped for display: 150 shows as 99+, while 99 shows as 99.
            if (gameManagerComponent.pvp_info_c_win > 99)
            {
                pvp_info_count.text = "99+";
            }
            else
            {
                pvp_info_count.text = string.Empty + gameManagerComponent.pvp_info_c_win;
            }
            pvp_info_arena_point.text = string.Empty + gameManagerComponent.pvp_info_pvp_arena_point;
        }
        else
        {
            pvp_title.SetActive(false);
            duel_title.SetActive(true);

            // BattleKind 5 and story battles hide the reload button that changes the opponent; all
            // other offline kinds show it.
            if (gameManagerComponent.BattleKind == 5)
            {
                reload_button.SetActive(false);
                skill_button.SetActive(true);
                deck_button.SetActive(true);
                auto_button.SetActive(true);
            }
            else if (gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY)
            { // ストーリーバトル
                reload_button.SetActive(false);
                skill_button.SetActive(true);
                deck_button.SetActive(true);
                auto_button.SetActive(true);
                mission_title.SetActive(true);

                // getParagraphInfo fills all three values, but only the mission text is used here;
                // set_battle_player_data leaves the title alone for story battles, so this text
                // survives.
                string iconName = null;
                string paragraphTitle = null;
                string duelMission = null;
                getParagraphInfo(gameManagerComponent.SelectStoryCategoryID, gameManagerComponent.SelectChapterID, gameManagerComponent.SelectSectionID, gameManagerComponent.SelectParagraphID, ref iconName, ref paragraphTitle, ref duelMission);

                if (duelMission != null && duelMission.Length >= 1)
                {
                    battle_player_title.text = duelMission;
                }
            }
            else
            {
                reload_button.SetActive(true);
                skill_button.SetActive(true);
                deck_button.SetActive(true);
                auto_button.SetActive(true);
            }
        }

        // Both panels start hidden; Update shows the matching one on the first active frame not
        // blocked by isConnectionWait or the main menu.
        pvp_info.SetActive(false);
        battle_player_base.SetActive(false);

        // マイページBGM再生
        if (gameManagerComponent.isNetworkBattle)
        {
            criManagerComponent.PlayBGM("pvpbgm01");
        }
        else
        {
            criManagerComponent.PlayBGM("card_choice");
        }

        // Recorded so Update can restore gameManagerComponent.isNetworkBattle if anything changes
        // it while this scene is shown.
        isNetworkBattle_old = gameManagerComponent.isNetworkBattle;

    }

    /// <summary>
    /// Called once from the first Update after Start. It sets the deck from SelectedDeckNo, caches
    /// the main menu object and, outside network battles, fills the opponent panel before the base
    /// initialization runs.
    /// </summary>
    protected override void initialize()
    {

        // デッキ
        setDeck(gameManagerComponent.SelectedDeckNo);

        // An absolute path from the scene root; if MainFrame is not present, Find returns null and
        // reading gameObject throws.
        MainMenu = transform.Find("/MainFrame/uGUI/SubCanvas/Menu").gameObject;

        if(!gameManagerComponent.isNetworkBattle){
            set_battle_player_data(); // 相手プレイヤー表示
        }
        
        base.initialize();

    }


    /// <summary>
    /// Update this instance.
    /// </summary>
    public void Update()
    {

        // Initialization runs on the first frame, and that frame returns before any input
        // handling.
        if (!isInitialized)
        {
            if (!isStartInitialize)
            {
                isStartInitialize = true;
                initialize();
                isInitialized = true;
            }

            return;
        }

        if (isActive)
        {
            // While a request, confirm window or skill window is pending, nothing below runs,
            // including panel display and the long-press check.
            if (isConnectionWait)
            {
                return;
            }

            if (MainMenu.activeSelf)
            {
                return;
            }


            // The flag is forced back to the value saved in Start, so the panels below and the
            // button handlers keep acting on the battle type this menu was opened with.
            if (isNetworkBattle_old != gameManagerComponent.isNetworkBattle)
            {
                // バトル状況(通信対戦か否か)が切り替わったらゲームマネージャのフラグを元に戻す
                gameManagerComponent.isNetworkBattle = isNetworkBattle_old;
            }

            // These SetActive calls fire only while a panel is hidden; OnClick_BattlePlayerChange
            // hides battle_player_base, and this reactivates it once the callback clears
            // isConnectionWait.
            if (gameManagerComponent.isNetworkBattle)
            {
                if (pvp_info.activeSelf == false)
                {
                    pvp_info.SetActive(true);
                }
            }
            else{ 

                if (battle_player_base.activeSelf == false)
                {
                    battle_player_base.SetActive(true);
                }
            }

            // Called every frame, but the PlayerPrefs flag makes it display tutorial 1 only the
            // first time.
            checkTutorial(1);

            // カードデータポップアップ表示用の長押しチェック

            // カード長押し開始
            if (Input.GetMouseButtonDown(0))
            {
                press_pos = Input.mousePosition;
                press_timer = 0;


                // A 2D physics ray from the main camera picks the card under the pointer by its
                // GameObject name; a miss leaves the press state unchanged.
                Ray raycast_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D raycast_hit = Physics2D.Raycast(raycast_ray.origin, raycast_ray.direction, 10000.0f);


                if (raycast_hit.transform != null)
                {
                    GameObject raycast_obj = raycast_hit.transform.gameObject;

                    // The selected deck number is turned into an index into the deck_info lists
                    // before any card lookup.
                    int deck_id = gameManagerComponent.SelectedDeckNo; // 数値はID
                    int deckInfo_index = GameUtil.getDeckIndex(gameManagerComponent, deck_id); // 数値はindex


                    // The SP card is element 0 of the deck's SP list; its unique ID is mapped to
                    // the sp_info index and then to the master SP ID.
                    if (raycast_obj.name == "card_sp")
                    {
                        // SPカードデータ用
                        int spInfo_index = GameUtil.GetSpIndex(gameManagerComponent, gameManagerComponent.deck_info_sp_uniq_id_list[deckInfo_index][0]);
                        int sp_id = gameManagerComponent.sp_info_sp_id[spInfo_index];
                        press_card_id = sp_id;
                        press_card_type = 1; // SP
                        isPress = true;
                    }
                    else
                    {
                        // Names card_unit1 to card_unit4 map to deck unit slots 0 to 3, e.g.
                        // card_unit3 reads deck_info_unit_uniq_id_list[index][2].
                        for (int i = 1; i <= 4; i++)
                        {
                            if (raycast_obj.name == "card_unit" + i)
                            {

                                int unitInfo_index = GameUtil.GetUnitIndex(gameManagerComponent, gameManagerComponent.deck_info_unit_uniq_id_list[deckInfo_index][i - 1]);
                                int unit_id = gameManagerComponent.unit_info_unit_id[unitInfo_index];
                                press_card_id = unit_id;
                                press_card_type = 0; // ユニット
                                isPress = true;
                                break;
                            }
                        }
                    }
                }
            }


            // カード長押し終了
            if (Input.GetMouseButtonUp(0))
            {
                // A release anywhere ends the press, and moving the pointer away does not; a down
                // and up in the same frame cancel each other because this check follows the
                // raycast.
                isPress = false;
            }

            // カードデータポップアップ表示用の時間経過チェック
            if (isPress)
            {
                // The timer also advances on the frame of the press itself, so at 60 frames per
                // second the popup opens after just over 60 frames.
                press_timer += Time.deltaTime;

                // 1秒
                if (press_timer > 1.0f)
                {
                    // Cleared before spawning so the popup is created once per press.
                    isPress = false;

                    if (press_card_type == 0)
                    { // ユニット
                        // カード詳細表示
                        GameObject unit_detail = GameObject.Instantiate(Resources.Load("Prefab/UnitDetail", typeof(GameObject))) as GameObject;
                        unit_detail.transform.SetParent(gameObject.transform.Find("uGUI/CanvasCardDetail/card_detail"));
                        unit_detail.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
                        unit_detail.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                        // InitUnit and InitSPCard receive the master card ID gathered when the
                        // press started; the remaining arguments are fixed for this menu.
                        unit_detail.GetComponent<UnitDetail>().InitUnit(press_card_id, 1, 1, false, true);
                    }
                    else
                    { // SP
                        GameObject sp_detail = GameObject.Instantiate(Resources.Load("Prefab/SPCardDetail", typeof(GameObject))) as GameObject;
                        sp_detail.transform.SetParent(gameObject.transform.Find("uGUI/CanvasCardDetail/card_detail"));
                        sp_detail.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
                        sp_detail.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                        sp_detail.GetComponent<SPCardDetail>().InitSPCard(press_card_id, 1, 1, false, true);
                    }
                }
            }

        } // isActive
    }


    /// <summary>
    /// 対戦開始
    /// </summary>
    public void ButtonActionDuel()
    {
        // This handler sets isConnectionWait and does not clear it, so no further button or frame
        // logic runs while the next scene loads.
        if (isConnectionWait)
        {
            return;
        }

        if (sceneControllerComponent != null)
        {

            isConnectionWait = true;

            criManagerComponent.PlaySE("shutter");

            // Network battles go to matchmaking; offline battles reset network_player_id to 0 and
            // go straight to the battle scene.
            if (gameManagerComponent.isNetworkBattle)
            {
                sceneControllerComponent.SetNextSceneName("SceneMatching");
            }
            else
            {
                gameManagerComponent.network_player_id = 0;
                sceneControllerComponent.SetNextSceneName("SceneBattle");
            }
        }

    }

    /// <summary>
    /// DECKボタンアクション
    /// </summary>
    public void ButtonActionDeckChange()
    {
        if (isConnectionWait)
        {
            return;
        }

        // Changing the deck is refused for BattleKind 5. SceneCardLevelUpBackScene is set to CARD_MENU so
        // the level-up screen can route back.
        if (gameManagerComponent.BattleKind != 5)
        {
            if (sceneControllerComponent != null)
            {
                // Input stays locked from here on while the level-up scene loads.
                isConnectionWait = true;

                criManagerComponent.PlaySE("menu_kettei");
                gameManagerComponent.SceneCardLevelUpState = 1;
                gameManagerComponent.SceneCardLevelUpBackScene = CardMenuData.SCENE_TYPE.CARD_MENU;
                sceneControllerComponent.SetNextSceneName("SceneCardLevelUp");
            }
        }

    }

    /// <summary>
    /// Buttons the action back.
    /// </summary>
    public override void ButtonActionBack()
    {
        // Delegates to OnClick_Back, so the back action obeys the same isConnectionWait and
        // BattleKind 5 checks.
        OnClick_Back();
    }

    /// <summary>
    /// Scenes the enable.
    /// </summary>
    public override void SceneEnable()
    {
        base.SceneEnable();
    }


    /// <summary>
    /// Scenes the disable.
    /// </summary>
    public override void SceneDisable()
    {

        // Drops sprite references on teardown, including each select_tab_sprite entry; the array
        // keeps its length but its elements stay null.
        background_image.sprite = null;

        for (int i = 0; i < select_tab_sprite.Length; i++)
        {
            select_tab_sprite[i] = null;
        }

        base.SceneDisable();

    }


    /// <summary>
    /// デッキ切り替え
    /// </summary>
    /// <param name="no">No.</param>
    public void OnClick_DeckChange(int no)
    {
        if (isConnectionWait)
        {
            return;
        }

        // no is a deck number starting at 1, passed unchanged to setDeck.
        criManagerComponent.PlaySE("menu_select");
        setDeck(no);
    }

    /// <summary>
    /// Stores deck_id as SelectedDeckNo and fills the deck panel from gameManagerComponent's
    /// parallel lists: the deck number becomes a deck index, each slot's unique card ID becomes an
    /// info index, and that gives the master card ID for sprites and master data. deck_id must be 1
    /// or more and within select_tab_sprite, and the deck needs an SP entry and four units.
    /// </summary>
    private void setDeck(int deck_id)
    {
        gameManagerComponent.SelectedDeckNo = deck_id;
        select_tab.sprite = select_tab_sprite[deck_id - 1];

        int index = GameUtil.getDeckIndex(gameManagerComponent, deck_id);
        deck_name.text = gameManagerComponent.deck_info_name[index];


        int sp_index = GameUtil.GetSpIndex(gameManagerComponent, gameManagerComponent.deck_info_sp_uniq_id_list[index][0]);
        int sp_id = gameManagerComponent.sp_info_sp_id[sp_index];

        card_sp.sprite = GameUtil.getSpCardMSprite(gameManagerComponent, sp_id);

        SPCardMasterData sp_m = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, sp_id)];
        // The charge label shows NeedCP from the SP card's master record, found by its master ID.
        cp.text = "チャージ " + sp_m.NeedCP;


        // Deck HP is the sum of the four unit HP values, e.g. 1200, 900, 1100 and 800 give 4000.
        int deck_hp = 0;
        for (int j = 0; j < 4; j++)
        {
            int unit_index = GameUtil.GetUnitIndex(gameManagerComponent, gameManagerComponent.deck_info_unit_uniq_id_list[index][j]);
            int unit_id = gameManagerComponent.unit_info_unit_id[unit_index];

            card_unit[j].sprite = GameUtil.getUnitCardMSprite(gameManagerComponent, unit_id);
            unit_hp[j].text = string.Empty + gameManagerComponent.unit_info_hp[unit_index];
            unit_front[j].text = string.Empty + gameManagerComponent.unit_info_front_atp[unit_index];
            unit_back[j].text = string.Empty + gameManagerComponent.unit_info_rear_atp[unit_index];
            unit_speed[j].text = string.Empty + gameManagerComponent.unit_info_agility[unit_index];

            deck_hp += gameManagerComponent.unit_info_hp[unit_index];
        }

        // this. selects the Text field rather than the local total of the same name.
        this.deck_hp.text = string.Empty + deck_hp;
    }

    /// <summary>
    /// バトルプレイヤーの変更
    /// </summary>
    public void OnClick_BattlePlayerChange()
    {
        if (isConnectionWait)
        {
            return;
        }

        // Shows the connecting overlay and locks input before the request;
        // BattleStartConnectionCallback unlocks it, and the opponent panel hidden below reappears
        // through Update once the lock clears.
        criManagerComponent.PlaySE("menu_kettei2");
        StartCoroutine(sceneControllerComponent.StartConnectingScene());
        isConnectionWait = true;
        httpConnectionManagerComponent.BattleStartConnection(BattleStartConnectionCallback, 1, 1, null, 0, 0, 0, 0, 0);
        battle_player_base.SetActive(false);
    }

    /// <summary>
    /// スキルチェック画面を閉じる
    /// </summary>
    public void OnClick_SkillClose()
    {
        // Clears the input lock that OnClick_SkillCheck set when it opened the window.
        skill_window.SetActive(false);

        criManagerComponent.PlaySE("menu_kettei2");
        isConnectionWait = false;
    }


    /// <summary>
    /// スキルチェック
    /// </summary>
    public void OnClick_SkillCheck()
    {
        if (isConnectionWait)
        {
            return;
        }

        // Kind 5 refuses the skill window, as it refuses deck changes, auto building and back.
        if (gameManagerComponent.BattleKind == 5)
        {
            return;
        }

        skill_window.SetActive(true);

        // Every label is reset to an empty name and the unset-skill placeholder first, so a slot
        // without a skill keeps the placeholder rather than text from an earlier opening.
        p0_name.text = string.Empty;
        p0_skill1_name.text = "スキル未設定";
        p0_skill1_text.text = string.Empty;
        p0_skill2_name.text = "スキル未設定";
        p0_skill2_text.text = string.Empty;

        p1_name.text = string.Empty;
        p1_skill1_name.text = "スキル未設定";
        p1_skill1_text.text = string.Empty;
        p1_skill2_name.text = "スキル未設定";
        p1_skill2_text.text = string.Empty;

        if (!gameManagerComponent.isNetworkBattle)
        {
            p0_name.text = gameManagerComponent.player_name;

            // A null array or a unique ID of zero or less leaves the slot as the placeholder; slot
            // 1 needs Length of at least 1 and slot 2 at least 2.
            if (gameManagerComponent.player_skill_uniq_ids != null)
            {
                if (gameManagerComponent.player_skill_uniq_ids.Length >= 1 && gameManagerComponent.player_skill_uniq_ids[0] > 0)
                {
                    // The local player's skills are stored by unique ID: it is mapped to a skill
                    // ID and then to the master list index for name and text, while the level
                    // comes from the unique ID; a level 3 skill shows as 「name」 Lv.3.
                    string name = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]))].PlayerSkillName + "」";
                    name += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]);
                    p0_skill1_name.text = name;
                    p0_skill1_text.text = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]))].PlayerSkillText;
                }

                if (gameManagerComponent.player_skill_uniq_ids.Length >= 2 && gameManagerComponent.player_skill_uniq_ids[1] > 0)
                {
                    string name = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]))].PlayerSkillName + "」";
                    name += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]);
                    p0_skill2_name.text = name;
                    p0_skill2_text.text = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]))].PlayerSkillText;
                }
            }

            p1_name.text = gameManagerComponent.player_summary_info_name;

            // The opponent's arrays already hold master skill IDs and levels side by side, so
            // element 0 of both feeds slot 1 and element 1 feeds slot 2.
            if (gameManagerComponent.battle_player_skill_info_player_skill_id != null)
            {
                if (gameManagerComponent.battle_player_skill_info_player_skill_id.Length >= 1 && gameManagerComponent.battle_player_skill_info_player_skill_id[0] > 0)
                {
                    string name = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, gameManagerComponent.battle_player_skill_info_player_skill_id[0])].PlayerSkillName + "」";
                    name += " Lv." + gameManagerComponent.battle_player_skill_info_level[0];
                    p1_skill1_name.text = name;
                    p1_skill1_text.text = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, gameManagerComponent.battle_player_skill_info_player_skill_id[0])].PlayerSkillText;
                }

                if (gameManagerComponent.battle_player_skill_info_player_skill_id.Length >= 2 && gameManagerComponent.battle_player_skill_info_player_skill_id[1] > 0)
                {
                    string name = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, gameManagerComponent.battle_player_skill_info_player_skill_id[1])].PlayerSkillName + "」";
                    name += " Lv." + gameManagerComponent.battle_player_skill_info_level[1];
                    p1_skill2_name.text = name;
                    p1_skill2_text.text = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, gameManagerComponent.battle_player_skill_info_player_skill_id[1])].PlayerSkillText;
                }
            }

        }
        else
        {
            // In network battles the local player fills the p1 labels with the same lookup as the
            // offline branch.
            p1_name.text = gameManagerComponent.player_name;

            if (gameManagerComponent.player_skill_uniq_ids != null)
            {
                if (gameManagerComponent.player_skill_uniq_ids.Length >= 1 && gameManagerComponent.player_skill_uniq_ids[0] > 0)
                {
                    string name = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]))].PlayerSkillName + "」";
                    name += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]);
                    p1_skill1_name.text = name;
                    p1_skill1_text.text = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[0]))].PlayerSkillText;
                }

                if (gameManagerComponent.player_skill_uniq_ids.Length >= 2 && gameManagerComponent.player_skill_uniq_ids[1] > 0)
                {
                    string name = "「" + gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]))].PlayerSkillName + "」";
                    name += " Lv." + GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]);
                    p1_skill2_name.text = name;
                    p1_skill2_text.text = gameManagerComponent.PlayerSkillMasterDataList[GameUtil.GetPlayerSkillMasterIndex(gameManagerComponent, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[1]))].PlayerSkillText;
                }
            }

            // 対戦相手のスキル情報はまだ取得していない

            p0_skill1_name.text = string.Empty;
            // Both p0 skill names end empty instead of showing the placeholder, and the p0 text
            // labels keep the empty strings set above.
            p0_skill2_name.text = string.Empty;

        }

        criManagerComponent.PlaySE("menu_kettei2");
        // The window keeps input locked until OnClick_SkillClose.
        isConnectionWait = true;
    }

    /// <summary>
    /// デッキ自動編成
    /// </summary>
    public void OnClick_DeckAuto()
    {
        if (isConnectionWait)
        {
            return;
        }

        if (gameManagerComponent.BattleKind == 5)
        {
            return;
        }

        criManagerComponent.PlaySE("menu_kettei2");

        // The confirm window reports the pressed button's object name to windowCallback; input
        // stays locked until that callback, or the request it starts, finishes.
        mainFrameComponent.OpenGeneralPurposeWindow("確認", "デッキを自動編成します。\nよろしいですか？", false, false, true, false, windowCallback);
        isConnectionWait = true;
    }

    /// <summary>
    /// Only the object name ButtonGeneralPurposeWindowYES starts auto-building; any other name
    /// unlocks input. The request sends the selected deck number with the deck's current name, and
    /// DeckFullAutoUpdateConnectionCallback refreshes the panel and unlocks input.
    /// </summary>
    public void windowCallback(string objectName)
    {
        if (objectName == "ButtonGeneralPurposeWindowYES")
        {
            int deck_id = gameManagerComponent.SelectedDeckNo;
            int deck_index = GameUtil.getDeckIndex(gameManagerComponent, deck_id);

            //デッキの自動編成
            StartCoroutine(sceneControllerComponent.StartConnectingScene());
            isConnectionWait = true;
            httpConnectionManagerComponent.DeckFullAutoUpdateConnection(DeckFullAutoUpdateConnectionCallback, deck_id, gameManagerComponent.deck_info_name[deck_index], 0);
        }
        else
        {
            isConnectionWait = false;

        }
    }

    /// <summary>
    /// Called when the opponent-change request ends; on failure the previous opponent data stays,
    /// and in both cases the overlay closes and input unlocks.
    /// </summary>
    public void BattleStartConnectionCallback()
    {
        // 通信に成功しているか
        if (httpConnectionManagerComponent.IsConnectionSuccess())
        {
            // 画像読み込みを再開するのでSETする前にいったん非表示にする
            battle_player_avatar.enabled = false;
            isAvatarRequest = false;

            set_battle_player_data();
        }

        sceneControllerComponent.EndConnectingSceneNow();
        isConnectionWait = false;
    }

    /// <summary>
    /// Fills the opponent panel from the player_summary_info values; called from initialize for
    /// offline battles and after a successful opponent change. Story battles skip the text labels
    /// so the mission text set in Start stays in the title.
    /// </summary>
    private void set_battle_player_data()
    {
        if (gameManagerComponent.BattleKind != (int)ConstantManager.BattleKind.STORY)
        { // ストーリーバトルは任務タイトルを表示するため、ここでは何もしない。
            battle_player_title.text = gameManagerComponent.TitleMasterDataList[GameUtil.GetPlayerTitleMasterIndex(gameManagerComponent, gameManagerComponent.player_summary_info_title_id)].TitleName;
            // The level label gets a trailing + when is_level_plus is 1, e.g. level 50 becomes
            // Lv.50+.
            battle_player_level.text = "Lv." + gameManagerComponent.player_summary_info_level;
            if (gameManagerComponent.player_summary_info_is_level_plus == 1)
            {
                battle_player_level.text += "+";
            }
            battle_player_name.text = gameManagerComponent.player_summary_info_name;
        }

        // is_npc 0 loads the avatar from the avatar URL under cache key battle_player_list_1; any
        // other value builds an asset bundle sprite name from the NPC master HNName, e.g. an
        // HNName of abc gives abc_s_001.
        if (gameManagerComponent.player_summary_info_is_npc == 0)
        { // PC
            battle_player_avatar.sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(httpConnectionManagerComponent.GetAvatarImageURL() + gameManagerComponent.player_summary_info_avatar_image_path_info_avatar_image_path_list_1, "battle_player_list_1", true);
        }
        else
        { // NPC
            string name = gameManagerComponent.NPCMasterDataList[GameUtil.GetNpcMasterIndex(gameManagerComponent, gameManagerComponent.StoryEncountNpcID)].HNName + "_s_001";
            battle_player_avatar.sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(name);
        }
        battle_player_avatar.enabled = true;

        // The lineup button appears only when the lineup URL is neither null nor empty;
        // OnClick_Lineup opens that URL.
        if (gameManagerComponent.battle_player_data_use_soul_card_lineup_url != null && gameManagerComponent.battle_player_data_use_soul_card_lineup_url != string.Empty)
        {
            lineup.SetActive(true);
        }
        else
        {
            lineup.SetActive(false);
        }
    }

    /// <summary>
    /// Shows a tutorial only while its stored flag is 0; the flag is written right after display,
    /// so later frames read 1 and skip.
    /// </summary>
    private void checkTutorial(int tutorial_id)
    {
        if (getTutorialFlag(tutorial_id) == 0)
        {
            battle_tutorial_controller.dispTutorial(tutorial_id);
            setTutorialFlag(tutorial_id);
        }
    }

    /// <summary>
    /// Keys are BattleTutorialFlag plus the ID, e.g. BattleTutorialFlag1; a missing key reads as 0,
    /// meaning not yet shown.
    /// </summary>
    private int getTutorialFlag(int n)
    {
        return PlayerPrefs.GetInt("BattleTutorialFlag" + n, 0);
    }

    private void setTutorialFlag(int n)
    {
        PlayerPrefs.SetInt("BattleTutorialFlag" + n, 1);
    }

    /// <summary>
    /// Reads a scenario paragraph text asset and extracts its title, duel icon and mission text.
    /// The bundle name comes from category and chapter, the asset name from chapter, section and
    /// paragraph: chapter 3, section 2, paragraph 5 of the main story reads asset P0_c3_s2_p5 from
    /// bundle scenario_m_c3. The ref values stay null when no matching line exists.
    /// </summary>
    private void getParagraphInfo(int categoryID, int chapterID, int sectionID, int paragraphID, ref string iconName, ref string paragraphTitle, ref string duelMission)
    {
        string[] strSpl1 = null;

        // TKディレクトリのアセットバンドル名
        string bundleName = null;
        // A category outside these three cases leaves bundleName null, and it is passed on as it
        // is.
        if (categoryID == (int)ConstantManager.ScenarioCategory.STORY)
        { // メインストーリー
            bundleName = "scenario_m_c" + chapterID;
        }
        else if (categoryID == (int)ConstantManager.ScenarioCategory.CHARACTER)
        { // サイドストーリー
            bundleName = "scenario_c_c" + chapterID;
        }
        else if (categoryID == (int)ConstantManager.ScenarioCategory.EVENT)
        { // イベントストーリー
            bundleName = "scenario_e_c" + chapterID;
        }

        // アセットバンドルのアセット名（ファイル名）
        string paragraphAssetName = "P0_c" + chapterID + "_s" + sectionID + "_p" + paragraphID;
        string strText = ResourceDownloadManager.GetTextFromAssetBundle(bundleName, paragraphAssetName);
        // Each line is split on ':' and only PARAGRAPH and DUEL lines are used; a later line of
        // either kind overwrites the value from an earlier one.
        strSpl1 = strText.Split('\n');

        for (int i = 0; i < strSpl1.Length; i++)
        {
            string[] data = strSpl1[i].Split(':');

            if (data[0] == "PARAGRAPH")
            {
                paragraphTitle = data[1];
            }
            else if (data[0] == "DUEL")
            {
                iconName = data[1];

                string mission = string.Empty;
                // Fields from index 4 on are missions, each an ID optionally followed by ',' and a
                // parameter; fields 2 and 3 are not read here. int.Parse throws if the ID is not
                // numeric.
                for (int missionNo = 4; missionNo < data.Length; missionNo++)
                {
                    string[] missionData = data[missionNo].Split(',');
                    int missionID = int.Parse(missionData[0]);

                    // ミッション名の検索
                    for (int j = 0; j < gameManagerComponent.MissionMasterDataList.Length; j++)
                    {
                        // Every master entry with a matching ID appends a line, and an unknown ID
                        // appends nothing.
                        if (missionID == gameManagerComponent.MissionMasterDataList[j].MissionID)
                        {
                            // With a parameter, every $ in the mission text is replaced, e.g.
                            // field 12,3 puts 3 wherever mission 12's text has $.
                            if (2 <= missionData.Length)
                            { // ミッション文言にパラメータが含まれている場合
                                mission += gameManagerComponent.MissionMasterDataList[j].MissionText.Replace("$", missionData[1]) + "\n";
                            }
                            else
                            { // ミッション文言
                                mission += gameManagerComponent.MissionMasterDataList[j].MissionText + "\n";
                            }
                        }
                    }
                }
                // Trim removes the newline after the last mission; with no mission fields the
                // result is an empty string, which Start treats as no mission.
                duelMission = mission.Trim();
            }
        }
    }

    /// <summary>
    /// デッキ自動編成完了時にカードを更新
    /// </summary>
    public void DeckFullAutoUpdateConnectionCallback()
    {
        // On success the deck panel is rebuilt from the updated deck data for the same deck
        // number; either way the overlay closes and input unlocks.
        if (httpConnectionManagerComponent.IsConnectionSuccess())
        {
            setDeck(gameManagerComponent.SelectedDeckNo);
        }

        sceneControllerComponent.EndConnectingSceneNow();
        isConnectionWait = false;
    }

    /// <summary>
    /// Ons the click back.
    /// </summary>
    public void OnClick_Back()
    {
        if (isConnectionWait)
        {
            return;
        }

        if (gameManagerComponent.BattleKind == 5)
        {
            return;
        }

        // Input is locked before the scene change and not cleared in this handler.
        isConnectionWait = true;
        criManagerComponent.PlaySE("menu_kettei2");

        // Network battles return to my page, story battles to the story detail menu, and other
        // kinds to the duel menu.
        if (gameManagerComponent.isNetworkBattle)
        {
            sceneControllerComponent.SetNextSceneName("SceneMyPage");
        }
        else
        {
            if (gameManagerComponent.BattleKind == (int)ConstantManager.BattleKind.STORY)
            {
                sceneControllerComponent.SetNextSceneName("SceneStoryDetailMenu");
            }
            else
            {
                sceneControllerComponent.SetNextSceneName("SceneDuelMenu");
            }
        }
    }

    /// <summary>
    /// Opens the opponent's lineup URL in a web view without locking input; the button is visible
    /// only when set_battle_player_data found a URL.
    /// </summary>
    public void OnClick_Lineup()
    {
        if (isConnectionWait)
        {
            return;
        }

        criManagerComponent.PlaySE("menu_kettei2");
        mainFrameComponent.OpenWebView(gameManagerComponent.battle_player_data_use_soul_card_lineup_url, 0, 0, 0, 150, false);
    }

    /// <summary>
    /// Moves to the exchange scene; unlike the other scene changes here, it does not set
    /// isConnectionWait.
    /// </summary>
    public void OnClick_ArenaShop()
    {
        if (isConnectionWait)
        {
            return;
        }

        criManagerComponent.PlaySE("menu_kettei2");
        sceneControllerComponent.SetNextSceneName("SceneExchange");
    }
}
