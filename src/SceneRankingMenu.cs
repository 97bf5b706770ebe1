/*
 * Drives a ranking screen that shows the player's own rank and scores for a day, week or month
 * period, either current or previous, plus an optional scrolling list of top players. Update runs
 * initialize once, then each frame turns the ranking and help panels back on and, while the list
 * is open, hides entries outside a vertical band. The period and current/previous buttons set
 * ranking_mode and ranking_type, show a connecting overlay and send a request. Its callback
 * redraws text, tabs, help image and title from the game manager's ranking fields.
 * isConnectionWait makes most buttons do nothing until that callback clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneRankingMenu : SceneObject
{
		/// <summary>
		/// Set when a request starts or Back is pressed, cleared only in the request callback; the
		/// period, top-list and Back handlers return early while it is true, but the close and
		/// reward handlers do not check it.
		/// </summary>
		private bool isConnectionWait = false;

		public Image background_image;
		/// <summary>
		/// 1, 2 or 3, set by the day, week and month buttons; it picks the tab, the help object,
		/// the title sprite and whether the three-score breakdown is shown.
		/// </summary>
		private int ranking_mode = 1;

		public GameObject tab1;
		public GameObject tab2;
		public GameObject tab3;

		public GameObject ranking_base;
		public GameObject help_base;
		public GameObject ranking_root;
		public GameObject top100_root;
		public GameObject help_root;
		
		public Text rank_text;
		public Text score_text;
		public Text score_text2;
		public Text diff_score_text;

		public Image ranking_title;
		/// <summary>
		/// Indices 0-2 are the current-period titles for modes 1-3 and 3-5 the previous-period
		/// ones, so at least six sprites are needed; mode 2 previous uses index 2 - 1 + 3 = 4.
		/// </summary>
		public Sprite[] ranking_title_sprite;

		public GameObject last_button;
		public GameObject current_button;

		public GameObject day_help;
		public GameObject week_help;
		public GameObject month_help;


		/// <summary>
		/// 1 while the top list is open, 0 after closing; only Update reads it, to decide whether
		/// to cull list entries.
		/// </summary>
		private int mode;
		/// <summary>
		/// 0 for the current period, 1 for the previous one; set before each request and read by
		/// setMyRankText and the callback.
		/// </summary>
		private int ranking_type;
		private int player_num;
		/// <summary>
		/// Entries built by setTop100; player_num is how many are live, so the next rebuild can
		/// destroy them.
		/// </summary>
		private GameObject[] parts;
	
		public override void Start ()
		{
				base.Start ();

				background_image.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_003");

				mainFrameComponent.SetHeaderDisp (true);
				mainFrameComponent.SetFooterDisp (true);

				criManagerComponent.PlayBGM ("main_page");
		}

		protected override void initialize ()
		{
				gameObject.transform.Find ("uGUI/CanvasCardDetail").GetComponent<Canvas> ().worldCamera = Camera.main;
				// Uses whatever ranking data the game manager already holds; ranking_type is still
				// 0 here, so no period suffix is added.
				setMyRankText ();

				// Both panels start hidden; Update switches them on once the scene is active.
				ranking_base.SetActive (false);
				help_base.SetActive (false);
				ranking_root.SetActive (true);
				help_root.SetActive (true);
				top100_root.SetActive (false);

				day_help.SetActive (true);
				week_help.SetActive (false);
				month_help.SetActive (false);

				last_button.SetActive (true);
				current_button.SetActive (false);


				base.initialize ();
		}
		
		public void Update ()
		{
		// isStartInitialize makes initialize run only once, and the first frame returns after it
		// without doing any per-frame work.
		if (!this.isInitialized) {
						if (!this.isStartInitialize) {
								this.isStartInitialize = true;
								this.initialize ();
								this.isInitialized = true;
						}
						return;
				}
		
				if (isActive) {
						// The callback deactivates these panels on success, so they come back on
						// the next active frame.
						if (!ranking_base.activeSelf) {
								ranking_base.SetActive (true);
						}
						if (!help_base.activeSelf) {
								help_base.SetActive (true);
						}

						if (mode == 1) {
								for (int i = 0; i < player_num; i++) {
										// Adds the entry's local y to the Content's scroll offset
										// to get its position in the viewport, and disables
										// entries above 330 or below -760. For example, an entry
										// at -910 is hidden while Content is at 0, and shown at
										// -710 once Content scrolls to 200.
										if (parts [i].transform.localPosition.y + parts [i].transform.parent.localPosition.y > 330 ||
												parts [i].transform.localPosition.y + parts [i].transform.parent.localPosition.y < -760) {
					parts[i].SetActive(false);
										} else {
					parts[i].SetActive(true);
										}
								}
						}
				}
		}
	
	public override void ButtonActionBack()
	{
				OnClick_Back();
	}

		public override void SceneEnable ()
		{
				base.SceneEnable ();
		}

		public override void SceneDisable ()
		{
				base.SceneDisable ();
		}

		private void setTop100 ()
		{
				// Uses the previous player_num; on the first call it is 0, so the null parts array
				// is never touched.
				for (int i = 0; i < player_num; i++) {
						Object.Destroy (parts [i], 0);
				}

				//playerパーツ作成
				player_num = gameManagerComponent.ranking_high_score_info_native_user_id.Length;
				parts = new GameObject[player_num];
		
				// Counts entries built so far that have a deck. Those take 390 units of height and
				// the rest take 210.
				int playable_num = 0;
		
				for (int i = 0; i < player_num; i++) {
						parts [i] = Instantiate (Resources.Load ("Prefab/RankingPlayerInfo", typeof(GameObject))) as GameObject;
						parts [i].transform.parent = transform.Find ("uGUI/Canvas/Top100/player_list/rankingScroll/Viewport/Content");
						// Stacks entries from y = -130 downward by the height of those above. For
						// i = 3 with two earlier deck entries: -130 - (390*2 + 210*1) = -1120.
						parts [i].transform.localPosition = new Vector3 (322, -130 - (390 * playable_num + 210 * (i - playable_num)), -1f);
						parts [i].name = "rankingPlayer" + i;
			
						int rank = gameManagerComponent.ranking_high_score_info_rank [i];
						long score = gameManagerComponent.ranking_high_score_info_score [i];
						string title_name = gameManagerComponent.TitleMasterDataList [GameUtil.GetPlayerTitleMasterIndex (gameManagerComponent, gameManagerComponent.ranking_high_score_info_title_id [i])].TitleName;
						int level = gameManagerComponent.ranking_high_score_info_level [i];
						// The flag arrives as an int, and only 1 counts as true.
						bool level_plus = gameManagerComponent.ranking_high_score_info_is_level_plus [i] == 1;
						string name = gameManagerComponent.ranking_high_score_info_name [i];
						parts [i].GetComponent<RankingPlayerController> ().SetPlayerInfo (rank, score, title_name, level, level_plus, name);
			parts [i].GetComponent<RankingPlayerController> ().SetAvatarUrl(httpConnectionManagerComponent.GetAvatarImageURL () + gameManagerComponent.ranking_high_score_info_avatar_image_path_info_avatar_image_path_list_1 [i]);
			
			// The deck is shown only when the unit-id array exists and this player's entry is
			// non-empty. It then reads four unit ids and levels and one spell id and level.
			if (gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id != null &&
			    gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id.Length > 0 &&
			    gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id [i] != null &&
			    gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id [i].Length > 0) {
							int card_id_1 = gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id [i] [0];
							int card_id_2 = gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id [i] [1];
							int card_id_3 = gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id [i] [2];
							int card_id_4 = gameManagerComponent.ranking_high_score_info_battle_unit_info_unit_id [i] [3];
							int spell = gameManagerComponent.ranking_high_score_info_battle_sp_info_sp_id [i] [0];
							int card_lv_1 = gameManagerComponent.ranking_high_score_info_battle_unit_info_level [i] [0];
							int card_lv_2 = gameManagerComponent.ranking_high_score_info_battle_unit_info_level [i] [1];
							int card_lv_3 = gameManagerComponent.ranking_high_score_info_battle_unit_info_level [i] [2];
				int card_lv_4 = gameManagerComponent.ranking_high_score_info_battle_unit_info_level[i][3];
				int spell_lv = gameManagerComponent.ranking_high_score_info_battle_sp_info_level[i][0];
							parts [i].GetComponent<RankingPlayerController> ().SetDeck (gameManagerComponent, card_id_1, card_id_2, card_id_3, card_id_4, spell, card_lv_1, card_lv_2, card_lv_3, card_lv_4,spell_lv);
				playable_num++;
			}
				}
				
				// Same spacing as the positions above. For example, 3 deck entries and 2 without
				// give 1170 + 420 = 1590.
				float canvas_height = 390f * playable_num + 210f * (player_num - playable_num);
				transform.Find ("uGUI/Canvas/Top100/player_list/rankingScroll/Viewport/Content").GetComponent<RectTransform> ().sizeDelta = new Vector2 (640, canvas_height);
				// 1 is the top of a ScrollRect, so a rebuilt list opens at first place.
				transform.Find ("uGUI/Canvas/Top100/player_list/rankingScroll").GetComponent<ScrollRect> ().verticalNormalizedPosition = 1;
		
	
		}

		private void setMyRankText ()
		{
				int rank = gameManagerComponent.ranking_high_score_info_my_rank;
				// A rank of 0 is shown as a dash instead of a number.
				if (rank == 0) {
						rank_text.text = "- 位";
				} else {
						rank_text.text = rank + "位";
				}

				// The period suffix is added only when showing the previous period.
				if (ranking_type == 1) {
						if (ranking_mode == 1) {
								rank_text.text += " [昨日]";
						} else if (ranking_mode == 2) {
								rank_text.text += " [先週]";
						} else {
								rank_text.text += " [先月]";
						}
				}

		
				score_text.text = "" + gameManagerComponent.ranking_high_score_info_my_score;

				// Week and month show the three high scores that make up the total. The day view
				// leaves this line blank.
				if (ranking_mode != 1) {
						score_text2.text = "( " + gameManagerComponent.ranking_high_score_info_my_high_score_1 + " + " + gameManagerComponent.ranking_high_score_info_my_high_score_2 + " + " + gameManagerComponent.ranking_high_score_info_my_high_score_3 + " )";
				} else {
						score_text2.text = "";
				}

				diff_score_text.text = "" + gameManagerComponent.ranking_high_score_info_diff_score;
		}

		public void OnClick_reward_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				// Opens the reward list page in a web view. There is no isConnectionWait check, so
				// it works during a request.
				mainFrameComponent.OpenWebView (gameManagerComponent.ranking_high_score_info_ranking_high_score_reward_list_url, 0, 0, 0, 150, false);
		}
	
		public void OnClick_top100_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				// The sound plays before the guard, so a blocked tap is still heard.
				if (isConnectionWait) {
						return;
				}

				// Built from data already held, with no new request.
				setTop100 ();

				ranking_root.SetActive (false);
				help_root.SetActive (false);
				top100_root.SetActive (true);
				mode = 1;
		}

		public void OnClick_close_top100_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				ranking_root.SetActive (true);
				help_root.SetActive (true);
				top100_root.SetActive (false);

				// Stops the per-frame culling; the entries stay until the next setTop100 destroys
				// them.
				mode = 0;
		}

		public void OnClick_day_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				if (isConnectionWait) {
						return;
				}

				StartCoroutine (sceneControllerComponent.StartConnectingScene ());
				// Set right after the overlay starts, so further taps are ignored until the
				// callback runs.
				isConnectionWait = true;

				ranking_mode = 1;
				// Switching period always returns to the current ranking.
				ranking_type = 0;
				httpConnectionManagerComponent.RankingHighScoreGetInfoConnection (RankingHighScoreGetInfoConnectionCallback, 1, "current");
		}

		public void OnClick_week_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				if (isConnectionWait) {
						return;
				}

				StartCoroutine (sceneControllerComponent.StartConnectingScene ());
				isConnectionWait = true;

				ranking_mode = 2;
				ranking_type = 0;
				httpConnectionManagerComponent.RankingHighScoreGetInfoConnection (RankingHighScoreGetInfoConnectionCallback, 2, "current");
		}

		public void OnClick_month_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				if (isConnectionWait) {
						return;
				}

				StartCoroutine (sceneControllerComponent.StartConnectingScene ());
				isConnectionWait = true;

				ranking_mode = 3;
				ranking_type = 0;
				httpConnectionManagerComponent.RankingHighScoreGetInfoConnection (RankingHighScoreGetInfoConnectionCallback, 3, "current");
		}

		public void OnClick_last_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				if (isConnectionWait) {
						return;
				}

				StartCoroutine (sceneControllerComponent.StartConnectingScene ());
				isConnectionWait = true;

				ranking_type = 1;
				// Keeps the selected period and asks for its previous results.
				httpConnectionManagerComponent.RankingHighScoreGetInfoConnection (RankingHighScoreGetInfoConnectionCallback, ranking_mode, "last");
		}

		public void OnClick_current_button ()
		{
				criManagerComponent.PlaySE ("menu_kettei2");
				if (isConnectionWait) {
						return;
				}

				StartCoroutine (sceneControllerComponent.StartConnectingScene ());
				isConnectionWait = true;

				ranking_type = 0;
				httpConnectionManagerComponent.RankingHighScoreGetInfoConnection (RankingHighScoreGetInfoConnectionCallback, ranking_mode, "current");
		}

		public void RankingHighScoreGetInfoConnectionCallback ()
		{
				// On failure the UI keeps its old state, but the overlay is still closed and the
				// flag cleared below.
				if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
						setMyRankText ();

						if (ranking_mode == 1) {
								tab1.SetActive (true);
								tab2.SetActive (false);
								tab3.SetActive (false);

								// One explain-image URL is loaded into whichever help object
								// matches the mode.
								day_help.GetComponent<Image>().sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.ranking_high_score_info_ranking_high_score_explain_image_url, null, true);
								day_help.SetActive (true);
								week_help.SetActive (false);
								month_help.SetActive (false);

						} else if (ranking_mode == 2) {
								tab1.SetActive (false);
								tab2.SetActive (true);
								tab3.SetActive (false);

								week_help.GetComponent<Image>().sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.ranking_high_score_info_ranking_high_score_explain_image_url, null, true);
								day_help.SetActive (false);
								week_help.SetActive (true);
								month_help.SetActive (false);
						} else {
								tab1.SetActive (false);
								tab2.SetActive (false);
								tab3.SetActive (true);

								month_help.GetComponent<Image>().sprite = ResourceDownloadManager.LoadSpriteFromCacheOrDownload(gameManagerComponent.ranking_high_score_info_ranking_high_score_explain_image_url, null, true);
								day_help.SetActive (false);
								week_help.SetActive (false);
								month_help.SetActive (true);
						}
						// Shows the button for the other period: "last" while viewing current,
						// "current" while viewing last.
						if (ranking_type == 0) {
								ranking_title.sprite = ranking_title_sprite [ranking_mode - 1];
								last_button.SetActive (true);
								current_button.SetActive (false);
						} else {
								ranking_title.sprite = ranking_title_sprite [ranking_mode - 1 + 3];
								last_button.SetActive (false);
								current_button.SetActive (true);
						}
						ranking_base.SetActive (false);
						help_base.SetActive (false);
				}
		
				// Runs on both success and failure, so the screen is never left locked behind the
				// overlay.
				sceneControllerComponent.EndConnectingSceneNow ();
				isConnectionWait = false;
		}
		
		public void OnClick_Back ()
		{
				if (isConnectionWait) {
						return;
				}
				// Nothing in this class clears the flag again, so every guarded button stays inert
				// while the next scene loads.
				isConnectionWait = true;
				criManagerComponent.PlaySE ("menu_kettei2");
				sceneControllerComponent.SetNextSceneName ("SceneMyPage");
		}
}
