/*
 * Builds the story chapter menu. On the first active frame it requests the story list from the
 * server, and the callback selects the remembered category tab and rebuilds the chapter buttons.
 * The callback then shows either a pending clear-reward window or, under PlayerPrefs-counted
 * conditions, a review request. selectStoryTypeDisp does the rebuild from the parallel arrays on
 * gameManagerComponent: one button prefab per chapter of the category, titled from the scenario
 * text bundles through getChapterTitle, with the message panel and map filled through
 * getSectionInfo. Tab buttons rebuild the list for another category, and pressing a chapter button
 * stores its chapter id and moves to the detail scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ストーリーメニューシーン
/// </summary>
public class SceneStoryMenu : SceneObject
{
	/// <summary>ストーリーリストのチャプターボタンオブジェクト（配列）</summary>
	private GameObject[] buttonChapter;
	/// <summary>ノーマル:クリア済み</summary>
	public Sprite clearChapterOFF;
	/// <summary>ノーマル:押下済み</summary>
	public Sprite clearChapterON;
	/// <summary>
	/// Tab background sprites, one per category, swapped into TabBG whenever the shown category
	/// changes.
	/// </summary>
	public Sprite TabBGMainSprite;
	public Sprite TabBGCharaSprite;
	public Sprite TabBGEventSprite;

	/// <summary>現在選択中のチャプタータイプ</summary>
	private int selectStoryType = 1;
		
	/// <summary>
	/// 開始時に1回だけ実行する関数
	/// </summary>
	public override void Start()
	{
		base.Start();

		// フッター・ヘッダーを無効にする（一時的）
		mainFrameComponent.SetHeaderFooterButtonEnable( false );
		
		// Each step is null-checked, so a scene without uGUI/SubCanvas or without its Canvas keeps
		// its current camera.
		Transform transUISubCanvas = transform.Find( "uGUI/SubCanvas" );
		if( transUISubCanvas != null ){
			GameObject objUISubCanvas = transUISubCanvas.gameObject;
			if( objUISubCanvas != null ){
				Canvas canvas = objUISubCanvas.GetComponent<Canvas>();
				if( canvas != null ){
					canvas.worldCamera = Camera.main;
				}
			}
		}
		
		// ヘッダー・フッターを表示する
		mainFrameComponent.SetHeaderDisp( true );
		mainFrameComponent.SetFooterDisp( true );
		
		// BGMを再生する
		criManagerComponent.PlayBGM( "main_page" );

		// 戦闘用プレイヤー情報は無効にしておく
		gameManagerComponent.HasBattlePlayerInfo = false;
		
		// メッセージ情報は非表示にしておく
		transform.Find( "uGUI/SubCanvas/MessageBG" ).gameObject.SetActive( false );

		// チュートリアル後にしておく
		PlayerPrefs.SetInt( "TutorialAfter", 1);
	}

	/// <summary>
	/// 更新前に1度だけ実行する関数
	/// </summary>
	protected override void initialize()
	{
		// 背景用のスプライトをセットする
		transform.Find( "uGUI/Canvas/BGImage" ).GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_001");

		// The background sprite is set before base.initialize runs.
		base.initialize();
	}

	/// <summary>
	/// 毎フレーム実行される
	/// </summary>
	public void Update()
	{
		// 未初期化の場合
		if( isInitialized == false ){
			
			// initialize runs on the first frame only; the return below means the active-state
			// logic first runs on the following frame.
			if( isStartInitialize == false ){
				isStartInitialize = true;
				
				// 初期化
				initialize();
				
				isInitialized = true;
			}
			
			return;
		}
		
		// アクティブな場合
		if( isActive == true ){
			
			// isFirstProc makes the list request happen once; the connecting transition started
			// here is ended in StoryGetListConnectionCallBack, outside its success check.
			if (isFirstProc == false){
				StartCoroutine( sceneControllerComponent.StartConnectingScene() );
				httpConnectionManagerComponent.StoryGetListConnection( StoryGetListConnectionCallBack );
				isFirstProc = true;
			}
		}
	}
		
	/// <summary>
	/// ストーリーリスト通信完了
	/// </summary>
	public void StoryGetListConnectionCallBack()
	{
		// On failure no list is built, but the transition is still ended and the header/footer
		// buttons re-enabled below.
		if (httpConnectionManagerComponent.IsConnectionSuccess ()) {
			// Passing true forces a rebuild even when the stored category equals selectStoryType,
			// which starts at 1.
			selectStoryTypeDisp( gameManagerComponent.SelectStoryCategoryID, true );

			// Shows the tab background of the active category and hides that category's own tab
			// button, keeping the other two clickable; the three ButtonAction methods repeat the
			// same pattern.
			if (gameManagerComponent.SelectStoryCategoryID == (int)ConstantManager.ScenarioCategory.STORY) {
				transform.Find ("uGUI/SubCanvas/TabBG").GetComponent<Image>().sprite = TabBGMainSprite;
				transform.Find ("uGUI/SubCanvas/ButtonMain").gameObject.SetActive (false);
				transform.Find ("uGUI/SubCanvas/ButtonChara").gameObject.SetActive (true);
				transform.Find ("uGUI/SubCanvas/ButtonEvent").gameObject.SetActive (true);
			} else if (gameManagerComponent.SelectStoryCategoryID == (int)ConstantManager.ScenarioCategory.CHARACTER) {
				transform.Find ("uGUI/SubCanvas/TabBG").GetComponent<Image>().sprite = TabBGCharaSprite;
				transform.Find ("uGUI/SubCanvas/ButtonMain").gameObject.SetActive (true);
				transform.Find ("uGUI/SubCanvas/ButtonChara").gameObject.SetActive (false);
				transform.Find ("uGUI/SubCanvas/ButtonEvent").gameObject.SetActive (true);
			} else if (gameManagerComponent.SelectStoryCategoryID == (int)ConstantManager.ScenarioCategory.EVENT) {
				transform.Find ("uGUI/SubCanvas/TabBG").GetComponent<Image>().sprite = TabBGEventSprite;
				transform.Find ("uGUI/SubCanvas/ButtonMain").gameObject.SetActive (true);
				transform.Find ("uGUI/SubCanvas/ButtonChara").gameObject.SetActive (true);
				transform.Find ("uGUI/SubCanvas/ButtonEvent").gameObject.SetActive (false);
			}
			
		}
		
		//! トランジションを終了する
		sceneControllerComponent.EndConnectingSceneNow();
		
		// フッター・ヘッダーを有効にする（一時的）
		mainFrameComponent.SetHeaderFooterButtonEnable( true );

		// ストーリー報酬表示フラグがたっていた場合
		if (gameManagerComponent.IsStoryRewardDisp != -1) {
			
			// Any value other than -1 is a chapter number to announce; 4 has its own message text,
			// and any other value is inserted into the generic text, e.g. 2 gives a message for
			// chapter 2.
			if (gameManagerComponent.IsStoryRewardDisp == 4) {
				// 汎用ウインドウを表示する
				mainFrameComponent.OpenGeneralPurposeWindow ("クリア報酬", "チャプター4クリア報酬\n100PC、マーリン[PL]を\nプレゼントボックス\nにお届けしました。", 
				                                             false, true, false, false, this.ReceiveGeneralPurposeWindowButtonAction);
			} else {
				// 汎用ウインドウを表示する
				mainFrameComponent.OpenGeneralPurposeWindow ("クリア報酬", "チャプター" + gameManagerComponent.IsStoryRewardDisp + "クリア報酬\n100PCを\nプレゼントボックス\nにお届けしました。", 
				                                             false, true, false, false, this.ReceiveGeneralPurposeWindowButtonAction);
			}

			// ストーリー報酬表示未実施状態に戻しておく
			gameManagerComponent.IsStoryRewardDisp = -1;

		} else {

			// レビューお願いダイアログ
			bool isNotReviewed = PlayerPrefs.GetInt ("ReviewState", 0) == 0;
			// isNotReviewed starts true when the stored ReviewState is 0, and is cleared below
			// when chapter 1 still has an uncleared section.
			bool storyClear = false;

			// チャプター1の情報があるかチェック
			for( int i = 0; i < gameManagerComponent.story_section_info_chapter_id.Length; i++ ){
				// storyClear only means some section entry belongs to chapter 1; whether those
				// sections are cleared is tested in the next loop.
				if (gameManagerComponent.story_section_info_chapter_id [i] == 1) {
					storyClear = true;
					break;
				}
			}

			if (storyClear == true) {

				// ストーリークリア状況をチェック
				for( int i = 0; i < gameManagerComponent.story_section_info_chapter_id.Length; i++ ){
					if( gameManagerComponent.story_section_info_chapter_id[i] == 1 &&
						gameManagerComponent.story_section_info_is_cleared[i] == (int)GameManager.IsClearType.IS_NOT_CLEAR ){
						// Any uncleared chapter 1 section blocks the PlayerPrefs-based prompt,
						// though a STANDBY ReviewState below still allows it.
						isNotReviewed = false;
						break;
					}
				}

				if( isNotReviewed || gameManagerComponent.ReviewState == (int) GameManager.ReviewStateType.STANDBY){
					
					// カウント数をマイナス
					int tmpCount = PlayerPrefs.GetInt ("ReviewStateCount", 0);
					// Each qualifying visit lowers the stored count by one; with the default 0 the
					// first visit gives -1 and the prompt appears at once.
					tmpCount -= 1;
					PlayerPrefs.SetInt ("ReviewStateCount", tmpCount );
					
					// Once the count is at or below zero the prompt opens on every qualifying
					// visit, until a button in it resets the count or changes the stored state.
					if( tmpCount <= 0 ){
						// 汎用ウインドウを表示する
						mainFrameComponent.OpenGeneralPurposeWindow ("レビューのお願い", "ピリオドゼロを\n遊んでくれてありがとうございます。\nもしよかったらレビュ―を\nお願いします。",
						                                             false, false, false, true, this.ReceiveGeneralPurposeWindowButtonAction);
						
						// 2重起動防止
						gameManagerComponent.ReviewState = (int) GameManager.ReviewStateType.NOT_YET;
					
					}

				}
			}
		}
		
	}
	
	/// <summary>
	/// ストーリータイプを選択して、表示を更新する
	/// </summary>
	/// <param name="value">1:Main, 2:キャラ 3:イベント</param>
	private void selectStoryTypeDisp( int value, bool flag = false)
	{
		// Re-pressing the tab that is already shown does nothing unless flag forces it.
		if( selectStoryType != value || flag == true ){
			// メッセージ情報は非表示にしておく
			transform.Find( "uGUI/SubCanvas/MessageBG" ).gameObject.SetActive( false );
			
			// メッセージ情報は表示にする
			transform.Find( "uGUI/SubCanvas/MessageBG" ).gameObject.SetActive( true );
			
			// StoryGetListConnectionCallBack reads SelectStoryCategoryID to pick the tab, so it is
			// kept equal to selectStoryType.
			selectStoryType = value;
			// ゲーム中のストーリー種別も更新しておく
			gameManagerComponent.SelectStoryCategoryID = value;
									
			// Every previous button is destroyed before the array is replaced, so switching tabs
			// leaves no old buttons under the scroll content.
			if( buttonChapter != null ){
				for( int i = 0; i < buttonChapter.Length; i++ ){
					
					// 古いオブジェクトを破棄する
					Destroy( buttonChapter[i] );
					buttonChapter[i] = null;
				}
				buttonChapter = null;
			}
			
			// Chapters of this category are counted first so the array and the scroll content can
			// be sized exactly.
			int chContNum = 0;
			if( gameManagerComponent.story_chapter_info_chapter_type != null ){
				
				for( int i = 0; i < gameManagerComponent.story_chapter_info_chapter_type.Length; i++ ){
					if( gameManagerComponent.story_chapter_info_chapter_type[i] == value ){
						chContNum++;
					}
				}
			}
						
			// With no chapters for the category, the old buttons are gone and nothing else is
			// rebuilt, so the message panel and map keep their previous content.
			if( 0 < chContNum ){
				// 新しいチャプターリストオブジェクトを作成する
				buttonChapter = new GameObject[ chContNum ];
				
				// Content height is this value times the chapter count, e.g. 5 chapters give 560.
				float ChapterHeight = 112;// チャプターボタン1つの高さ
								
				// ScrollViewの描画エリアを取得
				Transform transScrollContent = transform.Find( "uGUI/SubCanvas/Window/ScrollView/Viewport/Content" );
				
				// 描画エリアの座標をオリジナル値に変更する
				transScrollContent.GetComponent<RectTransform>().sizeDelta = new Vector2( 0, (ChapterHeight * chContNum) );
				
				// These stay null until the message panel is filled; the null test further down
				// keeps the panel from being overwritten by a later match.
				string resIconName = null;
				string resTitleName = null;
				string resMessageName = null;
				string titleName = null;
				
				// ボタンの配色設定
				SpriteState colorSprite = new SpriteState();
				
				// プレイ中のチャプターを表示する値
				int tmpSelectChapter = -1;
				// ContIndex packs matching chapters into buttonChapter in source order, so a
				// button's slot differs from its index i in the chapter arrays.
				int ContIndex = 0;
				
				// ストーリーボタンの表示処理							
				for( int i = 0; i < gameManagerComponent.story_chapter_info_chapter_type.Length; i++ ){
					
					// チャプター名を取得する
					titleName = null;
					
					if( gameManagerComponent.story_chapter_info_chapter_type[i] == value ){
						// The prefab is chosen by category: normal, character or event.
						if( value == (int)StoryChapterType.NORMAL ){// ノーマル
							buttonChapter[ContIndex] = Instantiate( Resources.Load( "Prefab/ButtonChapterNormal", typeof( GameObject ) ) ) as GameObject;
							
						}else if( value == (int)StoryChapterType.CHARACTER ){// キャラ
							buttonChapter[ContIndex] = Instantiate( Resources.Load( "Prefab/ButtonChapterCharacter", typeof( GameObject ) ) ) as GameObject;
							
						}else if( value == (int)StoryChapterType.EVENT ){// イベント
							buttonChapter[ContIndex] = Instantiate( Resources.Load( "Prefab/ButtonChapterEvent", typeof( GameObject ) ) ) as GameObject;
							
						}
						buttonChapter[ContIndex].transform.SetParent( transScrollContent );
						// ReceiveButtonAction checks for this name.
						buttonChapter[ContIndex].name = "ButtonChapter";
						
						// Without paragraph data the title falls back to the word for chapter
						// followed by the chapter id.
						if (gameManagerComponent.story_paragraph_info_chapter_id == null || gameManagerComponent.story_chapter_info_chapter_id.Length == 0) {
							titleName = "チャプター" + gameManagerComponent.story_chapter_info_chapter_id [i];
						} else {
							
							// Paragraphs are scanned from last to first, so the latest AVAILABLE
							// or CLEAR paragraph of the chapter supplies the title.
							for (int j = gameManagerComponent.story_paragraph_info_chapter_id.Length -1; 0 <= j; j--) {
								
								if (gameManagerComponent.story_chapter_info_chapter_id [i] == gameManagerComponent.story_paragraph_info_chapter_id [j]) {
									
									if (gameManagerComponent.story_paragraph_info_paragraph_status [j] == (int)StoryParagraphStatus.AVAILABLE ||
									    gameManagerComponent.story_paragraph_info_paragraph_status [j] == (int)StoryParagraphStatus.CLEAR
									    ) {
										// チャプター名を取得する
										titleName = getChapterTitle (value, 
										                             gameManagerComponent.story_paragraph_info_chapter_id [j], 
										                             gameManagerComponent.story_paragraph_info_section_id [j],
									    	                         gameManagerComponent.story_paragraph_info_paragraph_id [j]
									        	                     );
										
										// An AVAILABLE paragraph marks this button as the new one;
										// later chapters overwrite the value, so the last such
										// chapter in the list wins.
										if( gameManagerComponent.story_paragraph_info_paragraph_status[j] == (int)StoryParagraphStatus.AVAILABLE ){
										    // NEW表示用
										    tmpSelectChapter = ContIndex;
										}
										break;
									}
								}
								
								// This is reached only when the scan gets to the first paragraph
								// without a break, so a chapter with no usable paragraph gets the
								// fallback title.
								if (j == 0) {
									titleName = "チャプター" + gameManagerComponent.story_chapter_info_chapter_id [i];
								}
							}
						}

						// クリア状況を元にスプライトを変更する
						bool flgAllCleared = true;
						// A chapter counts as fully cleared unless one of its sections is
						// IS_NOT_CLEAR; a chapter with no section entries also counts as cleared.
						for( int j = 0; j < gameManagerComponent.story_section_info_chapter_id.Length; j++ ){
							
							if( gameManagerComponent.story_section_info_chapter_id[j] == gameManagerComponent.story_chapter_info_chapter_id[i] ){
								if( gameManagerComponent.story_section_info_is_cleared[j] == (int)GameManager.IsClearType.IS_NOT_CLEAR ){
									flgAllCleared = false;
									break;
								}
							}
						}
						
						if (flgAllCleared == true) {
							buttonChapter [ContIndex].GetComponent<Button>().image.sprite = clearChapterOFF;
							// colorSprite is shared across iterations, and only its pressedSprite
							// is ever set.
							colorSprite.pressedSprite = clearChapterON;
							buttonChapter [ContIndex].GetComponent<Button>().spriteState = colorSprite;
						}
						
						// titleName can still be null here when no title was found.
						buttonChapter[ContIndex].transform.Find( "Title" ).gameObject.GetComponent<Text>().text = titleName;
						
						// Only normal chapters show their id in No; character and event chapters
						// leave it blank.
						if( value == (int)StoryChapterType.NORMAL ){// ノーマル
							// チャプター番号を表示する
							buttonChapter[ContIndex].transform.Find( "No" ).gameObject.GetComponent<Text>().text = gameManagerComponent.story_chapter_info_chapter_id[i].ToString();
							
						}else if( value == (int)StoryChapterType.CHARACTER ){// キャラ
							
							// チャプター番号を表示する
							buttonChapter[ContIndex].transform.Find( "No" ).gameObject.GetComponent<Text>().text = "";
							
						}else if( value == (int)StoryChapterType.EVENT ){// イベント
							
							// チャプター番号を表示する
							buttonChapter[ContIndex].transform.Find( "No" ).gameObject.GetComponent<Text>().text = "";
						}
						
						// ボタン修正の情報を設定する
						buttonChapter[ContIndex].GetComponent<ScrollViewContent>().index = gameManagerComponent.story_chapter_info_chapter_id[i];
						
						ContIndex++;
					}
				}
				
				// 該当のチャプターを探す
				for( int i = gameManagerComponent.story_chapter_info_chapter_type.Length -1; 0 <= i; i-- ){
					
					if( gameManagerComponent.story_chapter_info_chapter_type[i] == value &&
					    gameManagerComponent.story_paragraph_info_chapter_id != null &&
					    0 < gameManagerComponent.story_chapter_info_chapter_id.Length ){
						
						for( int j = gameManagerComponent.story_paragraph_info_chapter_id.Length -1; 0 <= j; j-- ){
							
							if( gameManagerComponent.story_chapter_info_chapter_id[i] == gameManagerComponent.story_paragraph_info_chapter_id[j] ){
								
								if( ( tmpSelectChapter != -1 && gameManagerComponent.story_paragraph_info_paragraph_status[j] == (int)StoryParagraphStatus.AVAILABLE ) ||
								    ( tmpSelectChapter == -1 && gameManagerComponent.story_paragraph_info_paragraph_status[j] == (int)StoryParagraphStatus.CLEAR )
								  ){
									
									// The break below only leaves the paragraph loop. This check
									// keeps later chapters from replacing the panel, unless
									// getSectionInfo found no SECTION line and left all three
									// values null.
									if( resIconName == null && resTitleName == null && resMessageName == null ){
										
										// 適正LV中のパラグラフ情報を取得する
										getSectionInfo (value, 
										                gameManagerComponent.story_paragraph_info_chapter_id [j], 
										                gameManagerComponent.story_paragraph_info_section_id [j],
									    	            gameManagerComponent.story_paragraph_info_paragraph_id [j],
									        	        out resIconName,
									            	    out resTitleName,
									                	out resMessageName
									               );
										
										// チャプターセクション表示情報を更新
										transform.Find( "uGUI/SubCanvas/MessageBG/CharaIcon" ).gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(resIconName);
										
										// テキストを挿入する
										transform.Find( "uGUI/SubCanvas/MessageBG/CharaName" ).gameObject.GetComponent<Text>().text = resTitleName;
										transform.Find( "uGUI/SubCanvas/MessageBG/CharaMessage" ).gameObject.GetComponent<Text>().text = resMessageName;
										
										// 地図情報を更新
										transform.Find( "uGUI/SubCanvas/Map" ).gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetMapSpriteFromAssetBundle(value, gameManagerComponent.story_paragraph_info_chapter_id[j]);
										
										break;
									}
								}
							}
						}
					}
				}
				
				// Starts the new-marker animation on the button recorded in the first pass; the
				// list is then scrolled to the bottom, where a normalized position of 0 lies, and
				// assets left unused after the Resources.Load calls are released.
				if( tmpSelectChapter != -1 ){
					
					// NEW表示のアニメーション開始！
					buttonChapter[tmpSelectChapter].transform.Find( "Frame" ).GetComponent<StoryButtonAnimation>().ChangeActive( true );
				}
				
				// 表示位置を一番下にする
				transform.Find( "uGUI/SubCanvas/Window/ScrollView" ).GetComponent<ScrollRect>().verticalNormalizedPosition = 0f;
				
				// 未使用リソースを破棄する（リソースロード剥がし用）
				Resources.UnloadUnusedAssets();
			}
		}
	}
	
	
	/// <summary>
	/// 指定したパラグラフのチャプター名を取得する
	/// </summary>
	/// <returns>The chapter title.</returns>
	/// <param name="categoryID">Category ID.</param>
	/// <param name="chapterID">Chapter ID.</param>
	/// <param name="sectionID">Section ID.</param>
	/// <param name="paragraphID">Paragraph ID.</param>
	private string getChapterTitle( int categoryID, int chapterID, int sectionID, int paragraphID )
	{
		// Stays null, and is returned as null, when the text has no CHAPTER line.
		string value = null;
		
		string[] retText = null;
		string chapterBundleName = null;
		
		// The bundle prefix depends on the category; for normal chapter 3 the bundle is
		// scenario_m_c3.
		if( categoryID == (int)StoryChapterType.NORMAL ){// ノーマル
			chapterBundleName = "scenario_m_c" + chapterID;
		}else if( categoryID == (int)StoryChapterType.CHARACTER ){// キャラ
			chapterBundleName = "scenario_c_c" + chapterID;
		}else if( categoryID == (int)StoryChapterType.EVENT ){// イベント
			chapterBundleName = "scenario_e_c" + chapterID;
			
		}
		// For chapter 3, section 2, paragraph 5 this builds P0_c3_s2_p5.
		string resFileName = "P0_c" + chapterID + "_s" + sectionID + "_p" + paragraphID;
		string retString = ResourceDownloadManager.GetTextFromAssetBundle ( chapterBundleName, resFileName);
		retText = retString.Split('\n');
		
		for( int i = 0; i < retText.Length; i++ ){
			// Each line is key:value; a line CHAPTER:Name yields Name, and only the first CHAPTER
			// line is used.
			string[] cont = retText[i].Split(':');
			if( cont[0] == "CHAPTER" ){
				value = cont[1];
				break;
			}
		}
		
		return value;
	}
	
	/// <summary>
	/// 指定したパラグラフのセクション情報を取得する
	/// </summary>
	/// <param name="categoryID">Category ID.</param>
	/// <param name="chapterID">Chapter ID.</param>
	/// <param name="sectionID">Section ID.</param>
	/// <param name="paragraphID">Paragraph ID.</param>
	private void getSectionInfo( int categoryID, int chapterID, int sectionID, int paragraphID, out string iconName, out string charaName, out string charaMessage )
	{
		// All three outputs stay null when no SECTION line exists, and the caller's null test
		// relies on this.
		iconName = null;
		charaName = null;
		charaMessage = null;
		
		string[] retText = null;
		string chapterBundleName = null;
		
		if( categoryID == (int)StoryChapterType.NORMAL ){// ノーマル
			chapterBundleName = "scenario_m_c" + chapterID;
		}else if( categoryID == (int)StoryChapterType.CHARACTER ){// キャラ
			chapterBundleName = "scenario_c_c" + chapterID;
		}else if( categoryID == (int)StoryChapterType.EVENT ){// イベント
			chapterBundleName = "scenario_e_c" + chapterID;
			
		}
		string resFileName = "P0_c" + chapterID + "_s" + sectionID + "_p" + paragraphID;
		string retString = ResourceDownloadManager.GetTextFromAssetBundle ( chapterBundleName, resFileName);
		retText = retString.Split('\n');
		
		for( int i = 0; i < retText.Length; i++ ){
			string[] cont = retText[i].Split(':');
			// A SECTION line holds the icon, the character name and the message in fields 1 to 3
			// after the key.
			if( cont[0] == "SECTION" ){
				iconName = cont[1];
				charaName = cont[2];
				charaMessage = cont[3];
				break;
			}
		}
	}
	
	/// <summary>
	/// ボタンが押されたときのアクション
	/// </summary>
	public void ButtonActionMain()
	{
		// Each tab button plays the select sound and rebuilds the list for its category, then
		// swaps the tab background and the visible tab buttons the way the list callback does.
		criManagerComponent.PlaySE( "menu_select" );
		
		selectStoryTypeDisp( (int)StoryChapterType.NORMAL );
		
		transform.Find ("uGUI/SubCanvas/TabBG").GetComponent<Image>().sprite = TabBGMainSprite;
		transform.Find ("uGUI/SubCanvas/ButtonMain").gameObject.SetActive (false);
		transform.Find ("uGUI/SubCanvas/ButtonChara").gameObject.SetActive (true);
		transform.Find ("uGUI/SubCanvas/ButtonEvent").gameObject.SetActive (true);
	}

	/// <summary>
	/// ボタンが押されたときのアクション
	/// </summary>
	public void ButtonActionChara()
	{
		criManagerComponent.PlaySE( "menu_select" );
		
		selectStoryTypeDisp( (int)StoryChapterType.CHARACTER );
		
		transform.Find ("uGUI/SubCanvas/TabBG").GetComponent<Image>().sprite = TabBGCharaSprite;
		transform.Find ("uGUI/SubCanvas/ButtonMain").gameObject.SetActive (true);
		transform.Find ("uGUI/SubCanvas/ButtonChara").gameObject.SetActive (false);
		transform.Find ("uGUI/SubCanvas/ButtonEvent").gameObject.SetActive (true);
	}

	/// <summary>
	/// ボタンが押されたときのアクション
	/// </summary>
	public void ButtonActionEvent()
	{
		criManagerComponent.PlaySE( "menu_select" );
		
		selectStoryTypeDisp( (int)StoryChapterType.EVENT );

		transform.Find ("uGUI/SubCanvas/TabBG").GetComponent<Image>().sprite = TabBGEventSprite;
		transform.Find ("uGUI/SubCanvas/ButtonMain").gameObject.SetActive (true);
		transform.Find ("uGUI/SubCanvas/ButtonChara").gameObject.SetActive (true);
		transform.Find ("uGUI/SubCanvas/ButtonEvent").gameObject.SetActive (false);
	}
		
	/// <summary>
	/// 戻るボタンが押されたときの処理
	/// </summary>
	public override void ButtonActionBack()
	{
		// Start disables the buttons and the list callback re-enables them, so back presses before
		// the list arrives are ignored.
		if( mainFrameComponent.IsHeaderFooterButtonEnable() == true ){
			
			criManagerComponent.PlaySE( "menu_kettei2" );
			
			// MyPageシーンに遷移する
			sceneControllerComponent.SetNextSceneName( "SceneMyPage" );
		}
	}
		
	/// <summary>
	/// シーンで扱うボタンが押されたときに処理関数を設定する
	/// </summary>
	/// <param name="objectName">オブジェクト名</param>
	/// <param name="index">オブジェクトのindexNo</param>
	public override void ReceiveButtonAction( string objectName, int index ) 
	{
		// Only buttons created by selectStoryTypeDisp carry this name.
		if( objectName == "ButtonChapter" ){
			
			criManagerComponent.PlaySE( "menu_kettei2" );

			// ゲーム中のストーリー種別も更新しておく
			gameManagerComponent.SelectStoryCategoryID = selectStoryType;
			
			// チャプター詳細シーンに遷移する
			gameManagerComponent.SelectChapterID = index;
			// SelectStoryCategoryID and SelectChapterID are both set before the scene change is
			// requested.
			sceneControllerComponent.SetNextSceneName( "SceneStoryDetailMenu" );
		}
	}

	/// <summary>
	/// 汎用ウインドウで扱うボタンが押されたときの処理関数
	/// </summary>
	public void ReceiveGeneralPurposeWindowButtonAction( string objectName )
	{
		// For OK, a STANDBY ReviewState opens the review request and sets NOT_YET so it opens only
		// once. YES stores FINISH in the PlayerPrefs ReviewState and opens the store page. NO sets
		// the countdown back to REVIEW_COUNT, so the list callback counts down from there again.
		if( objectName == "ButtonGeneralPurposeWindowOK" ){		
			
			if( gameManagerComponent.ReviewState == (int) GameManager.ReviewStateType.STANDBY ){
				
				// 汎用ウインドウを表示する
				mainFrameComponent.OpenGeneralPurposeWindow ("レビューのお願い", "ピリオドゼロを\n遊んでくれてありがとうございます。\nもしよかったらレビュ―を\nお願いします。",
				                                             false, false, false, true, this.ReceiveGeneralPurposeWindowButtonAction);
				
				// 2重起動防止
				gameManagerComponent.ReviewState = (int) GameManager.ReviewStateType.NOT_YET;
				
			}
		}else if( objectName == "ButtonGeneralPurposeWindowReviewYES" ){		
			// レビューした情報にしておく
			PlayerPrefs.SetInt ("ReviewState", (int) GameManager.ReviewStateType.FINISH );
			// ストアにジャンプさせる
			Application.OpenURL( "market://details?id=" + "com.example.periodzero" );
			
		}else if( objectName == "ButtonGeneralPurposeWindowReviewNO" ){
			// レビューお願いのカウント数を戻す
			PlayerPrefs.SetInt ("ReviewStateCount", (int) GameManager.ReviewStateType.REVIEW_COUNT );
		}
	}

	/// <summary>
	/// シーン表示した時に呼び出される処理
	/// </summary>
	public override void SceneEnable()
	{
		base.SceneEnable();
		
	}
	
	/// <summary>
	/// シーンを非表示にするときに呼び出される処理
	/// </summary>
	public override void SceneDisable()
	{
		base.SceneDisable();
	}
}
