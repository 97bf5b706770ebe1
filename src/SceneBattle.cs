using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Battle screen. Sets BTManager up from the battle data in GameManager (the selected deck against
/// the opponent of the battle start), runs its phases at the duel speed and shows HP, turn, power,
/// speed, critical cores, damage and the battle log. The player sets front and rear each turn (the
/// engine does it at auto speed); in a network battle both players do, each on its own client. At the end the result and the engine's figures and battle log are
/// sent, and SceneResult follows.
/// </summary>
public class SceneBattle : SceneObject
{
	/// <summary>
	/// Seconds a shown phase stays at normal speed; x2 halves it.
	/// </summary>
	const float STEP_TIME = 0.6f;

	const int STATE_SELECT = 0;
	const int STATE_BATTLE = 1;
	const int STATE_END = 2;

	private BTManager btManager;
	private BattleTutorialController battleTutorialController;
	private List<int> tutorialQueue = new List<int>();

	private int[] selectUnit = new int[2];
	private bool isSelected;
	private bool isCritical;
	private float stepTimer;
	private int turn;
	private int sentTurn;
	private bool isOptionOpen;
	private GameObject cardDetail;

	/// <summary>
	/// The opponent's units seen on the field so far (0-3; 4, its SP card, stays unseen); only these
	/// are named in the deck info.
	/// </summary>
	private bool[] isOpenEnemyCard = new bool[5];

	public override void Start()
	{
		base.Start();

		gameObject.transform.Find("uGUI/CanvasTutorial").GetComponent<Canvas>().worldCamera = Camera.main;
		gameObject.transform.Find("uGUI/CanvasCardDetail").GetComponent<Canvas>().worldCamera = Camera.main;

		mainFrameComponent.SetHeaderDisp(false);
		mainFrameComponent.SetFooterDisp(false);
	}

	/// <summary>
	/// Sets the engine up with both players' cards, skills and names, and shows them.
	/// </summary>
	protected override void initialize()
	{
		btManager = gameObject.GetComponent<BTManager>();
		battleTutorialController = gameObject.transform.Find("uGUI/CanvasTutorial/battle_tutorial").GetComponent<BattleTutorialController>();
		battleTutorialController.gameObject.SetActive(false);
		gameObject.transform.Find("uGUI/Canvas/select").gameObject.SetActive(false);
		gameObject.transform.Find("uGUI/Canvas/end").gameObject.SetActive(false);
		gameObject.transform.Find("uGUI/CanvasCardDetail/deck_info").gameObject.SetActive(false);
		gameObject.transform.Find("uGUI/Canvas/BGImage").GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle(
			(gameManagerComponent.player_summary_info_is_npc != 0 && !gameManagerComponent.isNetworkBattle) ? gameManagerComponent.StoryEncountDuelBG : "haikei_001");

		gameManagerComponent.player_level_before = gameManagerComponent.player_level;
		gameManagerComponent.player_exp_before = gameManagerComponent.player_exp;
		gameManagerComponent.is_level_plus_before = gameManagerComponent.is_level_plus;

		btManager.init();
		if (gameManagerComponent.network_player_id == 0) {
			btManager.setCpuBattle();
		} else {
			btManager.setNetworkBattle((short)(gameManagerComponent.network_player_id - 1));
		}
		btManager.initRandom((int)gameManagerComponent.battle_execute_info_battle_uniq_id);

		// 自分のデッキ
		int deck_index = GameUtil.getDeckIndex(gameManagerComponent, gameManagerComponent.SelectedDeckNo);
		for (int i = 0; i < 4; i++) {
			int u = GameUtil.GetUnitIndex(gameManagerComponent, gameManagerComponent.deck_info_unit_uniq_id_list[deck_index][i]);
			btManager.setUserUnitCard(i, createUnitCard(gameManagerComponent.unit_info_unit_id[u], gameManagerComponent.unit_info_level[u], gameManagerComponent.unit_info_attr_id[u], gameManagerComponent.unit_info_race_id[u],
				gameManagerComponent.unit_info_ap[u], gameManagerComponent.unit_info_hp[u], gameManagerComponent.unit_info_front_atp[u], gameManagerComponent.unit_info_rear_atp[u], gameManagerComponent.unit_info_agility[u]));
		}
		int s = GameUtil.GetSpIndex(gameManagerComponent, gameManagerComponent.deck_info_sp_uniq_id_list[deck_index][0]);
		btManager.setUserSPCard(0, createSPCard(gameManagerComponent.sp_info_sp_id[s], gameManagerComponent.sp_info_level[s]));
		for (int i = 0; gameManagerComponent.player_skill_uniq_ids != null && i < gameManagerComponent.player_skill_uniq_ids.Length; i++) {
			if (gameManagerComponent.player_skill_uniq_ids[i] > 0) {
				btManager.setPlayerSkill(BTManager.PLAYER_ID_USER, GameUtil.GetPlayerSkillId(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[i]), GameUtil.GetPlayerSkillLevel(gameManagerComponent, gameManagerComponent.player_skill_uniq_ids[i]));
			}
		}
		btManager.setPlayerName(BTManager.PLAYER_ID_USER, gameManagerComponent.player_name);

		// 対戦相手のデッキ
		for (int i = 0; i < 4; i++) {
			btManager.setCpuUnitCard(i, createUnitCard(gameManagerComponent.battle_unit_info_unit_id[i], gameManagerComponent.battle_unit_info_level[i], gameManagerComponent.battle_unit_info_attr_id[i], gameManagerComponent.battle_unit_info_race_id[i],
				gameManagerComponent.battle_unit_info_ap[i], gameManagerComponent.battle_unit_info_hp[i], gameManagerComponent.battle_unit_info_front_atp[i], gameManagerComponent.battle_unit_info_rear_atp[i], gameManagerComponent.battle_unit_info_agility[i]));
		}
		btManager.setCpuSPCard(0, createSPCard(gameManagerComponent.battle_sp_info_sp_id[0], gameManagerComponent.battle_sp_info_level[0]));
		for (int i = 0; gameManagerComponent.battle_booster_info_booster_id != null && i < gameManagerComponent.battle_booster_info_booster_id.Length && i < 2; i++) {
			btManager.setCpuBoosterCard(i, createBoosterCard(gameManagerComponent.battle_booster_info_booster_id[i], gameManagerComponent.battle_booster_info_amount[i]));
		}
		for (int i = 0; gameManagerComponent.battle_player_skill_info_player_skill_id != null && i < gameManagerComponent.battle_player_skill_info_player_skill_id.Length; i++) {
			if (gameManagerComponent.battle_player_skill_info_player_skill_id[i] > 0) {
				btManager.setPlayerSkill(BTManager.PLAYER_ID_CPU, gameManagerComponent.battle_player_skill_info_player_skill_id[i], gameManagerComponent.battle_player_skill_info_level[i]);
			}
		}
		btManager.setPlayerName(BTManager.PLAYER_ID_CPU, gameManagerComponent.player_summary_info_name);

		for (int p = 0; p < 2; p++) {
			Transform player = gameObject.transform.Find("uGUI/Canvas/player" + p);
			player.Find("name").GetComponent<Text>().text = btManager.getPlayerName(p);
			if (p == 0) {
				player.Find("level").GetComponent<LevelNumDispController>().SetLevelNum(gameManagerComponent.player_level, gameManagerComponent.is_level_plus != 0);
			} else {
				player.Find("level").GetComponent<LevelNumDispController>().SetLevelNum(gameManagerComponent.player_summary_info_level, gameManagerComponent.player_summary_info_is_level_plus != 0);
			}
			player.Find("damage").gameObject.SetActive(false);
			player.Find("judge").gameObject.SetActive(false);
		}
		dispStatus(0.0f);

		sceneState = STATE_BATTLE;
		base.initialize();
	}

	public void Update()
	{
		if (isInitialized == false) {
			if (isStartInitialize == false) {
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			return;
		}

		if (isActive == false || sceneState == STATE_END) {
			return;
		}

		// オプションと説明の表示中はバトルを止める
		if (isOptionOpen) {
			if (mainFrameComponent.transform.Find("uGUI/SubCanvas/DuelOption").gameObject.activeSelf) {
				return;
			}
			isOptionOpen = false;
			gameObject.transform.Find("uGUI/CanvasCardDetail/deck_info").gameObject.SetActive(false);
			if (cardDetail != null) {
				Destroy(cardDetail);
				cardDetail = null;
			}
		}
		if (battleTutorialController.gameObject.activeSelf) {
			return;
		}
		if (tutorialQueue.Count > 0) {
			battleTutorialController.dispTutorial(tutorialQueue[0]);
			tutorialQueue.RemoveAt(0);
			return;
		}

		if (sceneState == STATE_SELECT && gameManagerComponent.DuelOptionSpeed == 1) {
			gameObject.transform.Find("uGUI/Canvas/select").gameObject.SetActive(false);
			sceneState = STATE_BATTLE;
		}
		if (sceneState == STATE_BATTLE) {
			stepTimer -= Time.deltaTime;
			if (stepTimer <= 0.0f) {
				stepTimer = (gameManagerComponent.DuelOptionSpeed == 2) ? STEP_TIME / 2 : STEP_TIME;
				stepBattle();
			}
		}
	}

	/// <summary>
	/// Runs the engine's phases up to the next one worth showing and shows it. Before the players'
	/// cards are placed it waits for the selection, except at auto speed, where the engine picks;
	/// in a network battle it also waits for the other player's pick.
	/// </summary>
	private void stepBattle()
	{
		int phase;
		do {
			int next = btManager.getNextPhaseID();
			int[] param = null;
			if (next == BTManager.PHASE_ID_POST_SELECT_CARD) {
				if (!isSelected && gameManagerComponent.DuelOptionSpeed != 1) {
					startSelect();
					return;
				}
				param = isSelected ? new int[] { selectUnit[0], selectUnit[1], -1, -1 } : new int[] { -1, -1, -1, -1 };
				if (gameManagerComponent.network_player_id != 0 && !getNetworkSelect(param)) {
					return;
				}
			}
			phase = btManager.procPhase(param);
			dispPhase(phase);
		} while (!isShownPhase(phase));

		dispStatus(stepTimer);
		if (phase == BTManager.PHASE_ID_POST_END_OF_BATTLE || phase == BTManager.PHASE_ID_THROW_EXCEPTION) {
			endBattle(btManager.battleResult != 0 ? btManager.battleResult : 3);
		}
	}

	/// <summary>
	/// True for the phases the screen stops at.
	/// </summary>
	private bool isShownPhase(int phase)
	{
		switch (phase) {
		case BTManager.PHASE_ID_START_OF_TURN:
		case BTManager.PHASE_ID_1ST_USE_BOOSTER_01:
		case BTManager.PHASE_ID_1ST_USE_BOOSTER_02:
		case BTManager.PHASE_ID_2ND_USE_BOOSTER_01:
		case BTManager.PHASE_ID_2ND_USE_BOOSTER_02:
		case BTManager.PHASE_ID_SET_ATK_ODR:
		case BTManager.PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL:
		case BTManager.PHASE_ID_ATK_ODR_1ST_REAR_SPECIAL:
		case BTManager.PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL:
		case BTManager.PHASE_ID_ATK_ODR_2ND_REAR_SPECIAL:
		case BTManager.PHASE_ID_ATTRIBUTE_JUDGE:
		case BTManager.PHASE_ID_CRITICAL_JUDGE:
		case BTManager.PHASE_ID_ATTACK:
		case BTManager.PHASE_ID_NOT_ATTACK:
		case BTManager.PHASE_ID_AP_CP_CHARGE:
		case BTManager.PHASE_ID_POST_END_OF_BATTLE:
		case BTManager.PHASE_ID_THROW_EXCEPTION:
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sends this turn's pick to the other player once, and sets the other player's pick of this
	/// turn into the rear half of select, as the engine's CPU side.
	/// </summary>
	/// <returns><c>true</c> once the other player's pick has come.</returns>
	private bool getNetworkSelect(int[] select)
	{
		if (sentTurn != turn) {
			sentTurn = turn;
			GameObject.Find("/NetworkPlayer" + gameManagerComponent.network_player_id).GetComponent<NetworkBattlePlayer>().CmdAddSelect(select[0], select[1]);
		}
		string[] picks = (GameObject.Find("/NetworkPlayer" + (3 - gameManagerComponent.network_player_id)).GetComponent<NetworkBattlePlayer>().select_list ?? string.Empty).Split(';');
		if (picks.Length <= turn) {
			return false;
		}
		string[] pick = picks[turn - 1].Split(',');
		select[2] = int.Parse(pick[0]);
		select[3] = int.Parse(pick[1]);
		return true;
	}

	/// <summary>
	/// Shows what a phase decided, and queues the battle tutorial that explains it.
	/// </summary>
	private void dispPhase(int phase)
	{
		short p = btManager.nowPlayerID;
		switch (phase) {
		case BTManager.PHASE_ID_START_OF_TURN:
			turn++;
			isSelected = false;
			for (int i = 0; i < 2; i++) {
				gameObject.transform.Find("uGUI/Canvas/player" + i + "/damage").gameObject.SetActive(false);
				gameObject.transform.Find("uGUI/Canvas/player" + i + "/judge").gameObject.SetActive(false);
			}
			break;
		case BTManager.PHASE_ID_POST_SELECT_CARD:
			int[] select = (int[])btManager.phaseReturnValue;
			isOpenEnemyCard[select[2]] = true;
			isOpenEnemyCard[select[3]] = true;
			break;
		case BTManager.PHASE_ID_ATK_ODR_1ST_FRONT_SPECIAL:
		case BTManager.PHASE_ID_ATK_ODR_1ST_REAR_SPECIAL:
		case BTManager.PHASE_ID_ATK_ODR_2ND_FRONT_SPECIAL:
		case BTManager.PHASE_ID_ATK_ODR_2ND_REAR_SPECIAL:
			checkTutorial(20);
			break;
		case BTManager.PHASE_ID_SET_ATK_ODR:
			JudgeAnimation judge = gameObject.transform.Find("uGUI/Canvas/player" + ((int[])btManager.phaseReturnValue)[0] + "/judge").GetComponent<JudgeAnimation>();
			judge.SetSpeedType(gameManagerComponent.DuelOptionSpeed == 2 ? 1 : 0);
			judge.transform.Find("text").GetComponent<Text>().text = "先攻";
			judge.gameObject.SetActive(true);
			checkTutorial(8);
			break;
		case BTManager.PHASE_ID_ATTRIBUTE_JUDGE:
			checkTutorial(9);
			break;
		case BTManager.PHASE_ID_CRITICAL_JUDGE:
			isCritical = ((short[])btManager.phaseReturnValue)[0] == 1;
			if (p == BTManager.PLAYER_ID_USER) {
				checkTutorial(10);
				checkTutorial(isCritical ? 12 : 11);
			} else {
				checkTutorial(13);
			}
			break;
		case BTManager.PHASE_ID_ATTACK:
			int damage = ((short[])btManager.phaseReturnValue)[0];
			GameObject obj = gameObject.transform.Find("uGUI/Canvas/player" + (p ^ BTManager.PLAYER_ID_YOU) + "/damage").gameObject;
			obj.SetActive(false);
			obj.GetComponent<DamagePointAnimation>().isCritical = isCritical;
			obj.GetComponent<NumImageUguiController>().SetNum(damage);
			obj.transform.Find("text").GetComponent<Text>().text = string.Empty + damage;
			obj.SetActive(true);
			checkTutorial(p == BTManager.PLAYER_ID_USER ? 15 : 14);
			break;
		case BTManager.PHASE_ID_RUNNING_CHECK_SPECIAL_EFFICACY:
			checkTutorial(16);
			break;
		case BTManager.PHASE_ID_AP_CP_CHARGE:
			checkTutorial(17);
			break;
		}

		string log = btManager.getAppBattleLog();
		if (log != null) {
			gameObject.transform.Find("uGUI/Canvas/log").GetComponent<Text>().text = log.Replace("$p0$", btManager.getPlayerName(0)).Replace("$p1$", btManager.getPlayerName(1));
		}
	}

	/// <summary>
	/// Shows HP, power, speed, critical cores, SP charge and the cards on the field of both players,
	/// and the turn.
	/// </summary>
	private void dispStatus(float time)
	{
		for (int p = 0; p < 2; p++) {
			Transform player = gameObject.transform.Find("uGUI/Canvas/player" + p);
			float hp = (float)btManager.getNowHP(p) / Mathf.Max(1, btManager.getInitHP(p));
			player.Find("hp").GetComponent<Text>().text = btManager.getNowHP(p) + "/" + btManager.getInitHP(p);
			if (p == 0) {
				player.Find("hp_bar").GetComponent<HpGaugeController>().SetHp(hp, time);
			} else {
				player.Find("hp_bar").GetComponent<HpGaugeController2>().SetHp(hp, time);
			}
			player.Find("power").GetComponent<NumImageUguiController>().SetNum(btManager.getNowPower(p));
			player.Find("speed").GetComponent<SpeedImageUguiController>().SetSpeed(btManager.getNowSpeed(p));
			player.Find("core").GetComponent<CoreImageController>().SetCore(btManager.getNowCriticalDice(p));
			player.Find("cp").GetComponent<Text>().text = btManager.spCard[p, 0].CP + "/" + btManager.spCard[p, 0].NeedCP;
			for (int i = 0; btManager.battleUnitCards != null && btManager.battleUnitCards[p, 0] != null && i < 2; i++) {
				UnitCardStruct card = btManager.battleUnitCards[p, i];
				Transform obj = player.Find(i == 0 ? "front" : "rear");
				obj.GetComponent<Image>().sprite = GameUtil.getUnitCardMSprite(gameManagerComponent, card.Identification);
				obj.Find("text").GetComponent<Text>().text = card.Name + " " + btManager.calcNowPower(p, card.Index, i);
			}
		}
		gameObject.transform.Find("uGUI/Canvas/turn").GetComponent<TurnImageUguiController>().SetTurn(turn);
		gameObject.transform.Find("uGUI/Canvas/turn/text").GetComponent<Text>().text = "TURN " + turn;
	}

	/// <summary>
	/// Opens the card selection of the turn with the player's four units.
	/// </summary>
	private void startSelect()
	{
		selectUnit[0] = -1;
		selectUnit[1] = -1;
		Transform select = gameObject.transform.Find("uGUI/Canvas/select");
		select.gameObject.SetActive(true);
		for (int i = 0; i < 4; i++) {
			UnitCardStruct card = btManager.unitCards[0, i];
			Transform obj = select.Find("card" + (i + 1));
			obj.GetComponent<Image>().sprite = GameUtil.getUnitCardMSprite(gameManagerComponent, card.Identification);
			obj.Find("text").GetComponent<Text>().text = card.Name + " " + btManager.calcNowPower(0, i, BTManager.POSITION_ID_FRONT) + "/" + btManager.calcNowPower(0, i, BTManager.POSITION_ID_REAR) + " AP" + card.AP + "/" + card.NeedAP;
		}
		dispSelect();
		sceneState = STATE_SELECT;

		checkTutorial(turn == 1 ? 2 : 18);
		checkTutorial(7);
	}

	/// <summary>
	/// Shows the cards set to front and rear.
	/// </summary>
	private void dispSelect()
	{
		Transform select = gameObject.transform.Find("uGUI/Canvas/select");
		select.Find("front").GetComponent<Text>().text = (selectUnit[0] < 0) ? string.Empty : btManager.unitCards[0, selectUnit[0]].Name;
		select.Find("rear").GetComponent<Text>().text = (selectUnit[1] < 0) ? string.Empty : btManager.unitCards[0, selectUnit[1]].Name;
	}

	/// <summary>
	/// Sets a unit card to the front, or to the rear once the front is set; a set card is taken back.
	/// </summary>
	/// <param name="index">Unit 0-3 of the deck.</param>
	public void OnClick_Card(int index)
	{
		if (sceneState != STATE_SELECT) {
			return;
		}
		criManagerComponent.PlaySE("card_set");
		if (selectUnit[0] == index) {
			selectUnit[0] = -1;
		} else if (selectUnit[1] == index) {
			selectUnit[1] = -1;
		} else if (selectUnit[0] < 0) {
			selectUnit[0] = index;
		} else if (selectUnit[1] < 0) {
			selectUnit[1] = index;
		}
		dispSelect();

		checkTutorial(3);
		if (selectUnit[0] >= 0 || selectUnit[1] >= 0) {
			checkTutorial((selectUnit[1] < 0) ? 4 : (selectUnit[0] < 0) ? 5 : 6);
		}
	}

	/// <summary>
	/// Ends the card selection once front and rear are set, and fights the turn.
	/// </summary>
	public void OnClick_Attack()
	{
		if (sceneState != STATE_SELECT || selectUnit[0] < 0 || selectUnit[1] < 0) {
			return;
		}
		criManagerComponent.PlaySE("menu_kettei");
		gameObject.transform.Find("uGUI/Canvas/select").gameObject.SetActive(false);
		isSelected = true;
		stepTimer = 0.0f;
		sceneState = STATE_BATTLE;
	}

	/// <summary>
	/// Back key: opens MainFrame's duel option, the battle waiting until it is closed, or closes it.
	/// </summary>
	public override void ButtonActionBack()
	{
		if (isOptionOpen) {
			mainFrameComponent.CloseDuelOption();
		} else if (sceneState != STATE_END) {
			isOptionOpen = true;
			if (gameManagerComponent.network_player_id == 0) {
				mainFrameComponent.OpenDuelOption();
			} else {
				mainFrameComponent.OpenPvpDuelOption();
			}
		}
	}

	/// <summary>
	/// Shows the deck info: the player's cards, and the opponent's cards that have been on the field.
	/// </summary>
	public void dispDeckInfo()
	{
		Transform info = gameObject.transform.Find("uGUI/CanvasCardDetail/deck_info");
		info.gameObject.SetActive(true);
		for (int p = 0; p < 2; p++) {
			for (int i = 0; i < 5; i++) {
				CardStruct card = (i < 4) ? (CardStruct)btManager.unitCards[p, i] : btManager.spCard[p, 0];
				info.Find("player" + p + "/card" + (i + 1)).GetComponent<Text>().text = (p == 0 || isOpenEnemyCard[i]) ? card.Name : "？？？";
			}
		}
	}

	/// <summary>
	/// Opens the detail of a card of the deck info, or closes the one that is open.
	/// </summary>
	/// <param name="card_index">0-3 the player's units and 4 its SP card; 5-9 the opponent's.</param>
	/// <returns><c>true</c> when a detail was opened.</returns>
	public bool OnClick_dispCardInfo(int card_index)
	{
		if (cardDetail != null) {
			Destroy(cardDetail);
			cardDetail = null;
			return false;
		}
		int p = card_index / 5;
		int i = card_index % 5;
		if (p == 1 && !isOpenEnemyCard[i]) {
			return false;
		}
		if (i < 4) {
			cardDetail = GameObject.Instantiate(Resources.Load("Prefab/UnitDetail", typeof(GameObject))) as GameObject;
			cardDetail.GetComponent<UnitDetail>().InitUnit(btManager.unitCards[p, i].Identification, p + 1, btManager.unitCards[p, i].Level, p == 1, true);
		} else {
			cardDetail = GameObject.Instantiate(Resources.Load("Prefab/SPCardDetail", typeof(GameObject))) as GameObject;
			cardDetail.GetComponent<SPCardDetail>().InitSPCard(btManager.spCard[p, 0].Identification, p + 1, btManager.spCard[p, 0].Level, p == 1, true);
		}
		cardDetail.transform.SetParent(gameObject.transform.Find("uGUI/CanvasCardDetail/card_detail"));
		cardDetail.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;
		cardDetail.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
		return true;
	}

	/// <summary>
	/// Ends the battle: keeps the result and figures for SceneResult and sends them.
	/// </summary>
	/// <param name="result">1 win, 2 loss, 3 draw.</param>
	private void endBattle(int result)
	{
		sceneState = STATE_END;
		gameObject.transform.Find("uGUI/Canvas/select").gameObject.SetActive(false);
		Transform end = gameObject.transform.Find("uGUI/Canvas/end");
		end.gameObject.SetActive(true);
		end.Find("text").GetComponent<Text>().text = (result == 1) ? "WIN" : (result == 2) ? "LOSE" : "DRAW";
		criManagerComponent.PlaySE("end");

		// 送信はHP, ダメージ, AP, 属性勝ち, 先攻, 攻撃, クリティカル, ターンの順、リザルトはHP, AP, ダメージの順
		int[] f = btManager.getBattleResultParam(BTManager.PLAYER_ID_USER);
		gameManagerComponent.BattleResult = result;
		gameManagerComponent.BattleResultParam = new int[] { f[0], f[2], f[1], f[3], f[4], f[5], f[6], f[7] };
		StartCoroutine(sendBattleEnd(result, f, btManager.getBattleLog()));
	}

	/// <summary>
	/// Sends the battle end until it is received, then goes to SceneResult.
	/// </summary>
	private IEnumerator sendBattleEnd(int result, int[] f, string log)
	{
		StartCoroutine(sceneControllerComponent.StartConnectingScene());
		do {
			if (gameManagerComponent.network_player_id == 0) {
				httpConnectionManagerComponent.BattleEndConnection(null, gameManagerComponent.BattleKind,
					gameManagerComponent.SelectChapterID, gameManagerComponent.SelectSectionID, gameManagerComponent.SelectParagraphID, 0, 0, null,
					gameManagerComponent.battle_execute_info_battle_uniq_id, 1, result, f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], log);
				do {
					yield return new WaitForSeconds(0.01f);
				} while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.battle_end));
			} else {
				httpConnectionManagerComponent.PvpBattleEndConnection(null, null,
					gameManagerComponent.battle_execute_info_battle_uniq_id, 1, result, f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], log);
				do {
					yield return new WaitForSeconds(0.01f);
				} while (!httpConnectionManagerComponent.IsEndOfConnection(ConnectionID.pvp_battle_end));
			}
		} while (!httpConnectionManagerComponent.IsConnectionSuccess());
		StartCoroutine(sceneControllerComponent.EndConnectingScene());
		sceneControllerComponent.SetNextSceneName("SceneResult");
	}

	/// <summary>
	/// A unit card of the engine from the card's stats and its master data.
	/// </summary>
	private UnitCardStruct createUnitCard(int unit_id, int level, int attr, int race, int ap, int hp, int front, int rear, int speed)
	{
		UnitMasterData master = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, unit_id)];
		UnitCardStruct card = new UnitCardStruct();
		setSpecial(card, unit_id, master.Name, master.SpecialAttackName, master.SpecialAttackText, master.SpecialAttackID, master.SpecialEfficacyParam, master.SpecialEffectID);
		card.SpecialEfficacyLogText01 = master.SpecialAttackLogText;
		card.SpecialEfficacyLogText02 = master.InductionLogText;
		card.AttackLogText = master.NormalAttackLogText;
		card.Rarity = (byte)master.Rarity;
		card.Level = (short)level;
		card.BaseAttributeID = (byte)attr;
		card.BaseTribeID = (byte)race;
		card.BaseNotAttack = master.NotAttackFlag != 0;
		card.NeedAP = (short)ap;
		card.HP = (short)hp;
		card.FrontBaseAttackPower = (short)front;
		card.RearBaseAttackPower = (short)rear;
		card.BaseSpeed = (short)speed;
		return card;
	}

	/// <summary>
	/// An SP card of the engine from its master data, which lists no efficacy.
	/// </summary>
	private SPCardStruct createSPCard(int sp_id, int level)
	{
		SPCardMasterData master = gameManagerComponent.SPCardMasterDataList[GameUtil.GetSpMasterIndex(gameManagerComponent, sp_id)];
		SPCardStruct card = new SPCardStruct();
		setSpecial(card, sp_id, master.Name, master.Name, master.SpecialAttackText, null, null, 0);
		card.Rarity = (byte)master.Rarity;
		card.Level = (short)level;
		card.NeedCP = master.NeedCP;
		card.Priority = master.Priority;
		return card;
	}

	/// <summary>
	/// A booster card of the engine from its master data.
	/// </summary>
	private BoosterCardStruct createBoosterCard(int booster_id, long amount)
	{
		BoosterMasterData master = System.Array.Find(gameManagerComponent.BoosterMasterDataList, m => m.Identification == booster_id);
		BoosterCardStruct card = new BoosterCardStruct();
		setSpecial(card, booster_id, master.Name, master.Name, master.BoosterText, master.SpecialAttackID, master.SpecialEfficacyParam, master.SpecialEffectID);
		card.SpecialEfficacyLogText01 = master.BoosterLogText;
		card.Num = (short)amount;
		return card;
	}

	/// <summary>
	/// Name and special efficacy of a card; the parameters are copied into the card's own 8 by 8 table.
	/// </summary>
	private void setSpecial(CardStruct card, int id, string name, string special_name, string special_text, int[] efficacy_id, short[][] efficacy_param, short effect_id)
	{
		card.Identification = id;
		card.Name = name;
		card.SpecialName = special_name;
		card.SpecialText = special_text;
		card.SpecialEfficacyID = (efficacy_id != null) ? (int[])efficacy_id.Clone() : new int[0];
		for (int i = 0; efficacy_param != null && i < efficacy_param.Length && i < 8; i++) {
			for (int j = 0; efficacy_param[i] != null && j < efficacy_param[i].Length && j < 8; j++) {
				card.SpecialEfficacyParam[i][j] = efficacy_param[i][j];
			}
		}
		card.SpecialEffectID = (byte)effect_id;
	}

	/// <summary>
	/// Queues a battle tutorial block once, tracked by the PlayerPrefs key BattleTutorialFlag plus the
	/// id; Update shows the queue one block at a time. A network battle shows none, as its duel
	/// option has no navigation.
	/// </summary>
	private void checkTutorial(int tutorial_id)
	{
		if (gameManagerComponent.network_player_id == 0 && PlayerPrefs.GetInt("BattleTutorialFlag" + tutorial_id, 0) == 0) {
			PlayerPrefs.SetInt("BattleTutorialFlag" + tutorial_id, 1);
			tutorialQueue.Add(tutorial_id);
		}
	}
}
