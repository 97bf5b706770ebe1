/*
 * Builds a chapter screen that lists the selected chapter's visible paragraphs, grouped by
 * section, as buttons in a scroll view, and routes taps either to the story scene or to a story
 * battle. Update runs initialize once. On the first active frame it then either builds the list
 * straight away (when the previous scene was SceneStoryMenu) or first fetches the story list from
 * the server and builds it in StoryGetListConnectionCallBack. updateChapter reads the parallel
 * story_* arrays held by gameManagerComponent and pulls titles, duel icons and mission text from
 * scenario text in asset bundles. A duel tap sends a battle start request, and its success
 * callback sets isNeedChangeScene, which Update turns into a move to SceneCardMenu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneStoryDetailMenu : SceneObject {
	private UnityEngine.GameObject[] sectionBaseObjects = null;
	/// <summary>
	/// One row per section of the selected chapter and one entry per visible paragraph in it; sized
	/// and filled by updateChapter.
	/// </summary>
	private UnityEngine.GameObject[][] paragraphObjects = null;

	/// <summary>
	/// Each OFF/ON pair is the resting and pressed image of a cleared paragraph button;
	/// updateChapter picks the pair by button kind (first, normal or duel).
	/// </summary>
	public UnityEngine.Sprite clearParagraphNormalOFF = null;		// ノーマル戦
	public UnityEngine.Sprite clearParagraphNormalON = null;
	public UnityEngine.Sprite clearParagraphDuelOFF = null;			// 対戦戦
	public UnityEngine.Sprite clearParagraphDuelON = null;
	public UnityEngine.Sprite clearParagraphFirstOFF = null;
	public UnityEngine.Sprite clearParagraphFirstON = null;

	/// <summary>
	/// Indexed directly by score rank, and updateChapter only shows ranks 1 to 5, so index 0 is
	/// never read here.
	/// </summary>
	public UnityEngine.Sprite[] RankSprite;

	/// <summary>
	/// Set by BattleStartConnectionCallBack after a successful battle start; from then on button
	/// taps are ignored and Update moves to the card scene.
	/// </summary>
	private bool isNeedChangeScene = false;

	/// <summary>
	/// The SubCanvas is given the main camera so it renders through it; header and footer buttons
	/// stay disabled until the paragraph list has been built.
	/// </summary>
	public override void Start() {
        base.Start();
		UnityEngine.Transform subCanvas = base.gameObject.transform.Find("uGUI/SubCanvas");
		if(subCanvas != null) {
			UnityEngine.GameObject obj = subCanvas.gameObject;
			if(obj != null) {
				UnityEngine.Canvas canvas = obj.GetComponent<Canvas>();
				if(canvas != null) {canvas.worldCamera = UnityEngine.Camera.main;}
			}
		}
		mainFrameComponent.SetHeaderFooterButtonEnable(false);
		mainFrameComponent.SetHeaderDisp(true);
		mainFrameComponent.SetFooterDisp(true);
		criManagerComponent.PlayBGM("main_page");
    }
	/// <summary>
	/// Sets the background and, when the selected chapter is flagged with an explain page (value
	/// 1), swaps the plain title for the title button; only the first matching chapter id is
	/// checked.
	/// </summary>
	protected override void initialize() {
		base.gameObject.transform.Find("uGUI/Canvas/BGImage").GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_001");

		if(gameManagerComponent.story_chapter_info_is_explain_page != null) {
			for(int i=0; i<gameManagerComponent.story_chapter_info_chapter_id.Length; ++i) {
				if(gameManagerComponent.story_chapter_info_chapter_id[i] == gameManagerComponent.SelectChapterID) {
					if(gameManagerComponent.story_chapter_info_is_explain_page[i] == 1) {
						base.gameObject.transform.Find("uGUI/SubCanvas/Title").gameObject.SetActive(false);
						base.gameObject.transform.Find("uGUI/SubCanvas/TitleButton").gameObject.SetActive(true);
					}
					break;
				}
			}
		}

        base.initialize();
	}
	/// <summary>
	/// The first frame only runs initialize (guarded by isStartInitialize) and returns, so list
	/// building starts no earlier than the next frame.
	/// </summary>
	public void Update() {
		if(!isInitialized) {
			if(!isStartInitialize) {
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
			return;
		}

		if(isActive) {
			if(!isFirstProc) {				
				// Coming back from SceneStoryMenu, the story arrays already held are used as they
				// are; from any other scene they are fetched first and the list is built in the
				// callback.
				if(sceneControllerComponent.GetOldSceneName() != "SceneStoryMenu") {
					StartCoroutine(sceneControllerComponent.StartConnectingScene());
					httpConnectionManagerComponent.StoryGetListConnection(StoryGetListConnectionCallBack);
				} else {
					updateChapter();
					mainFrameComponent.SetHeaderFooterButtonEnable(true);
				}
				isFirstProc = true;
			} else if (isNeedChangeScene && !sceneControllerComponent.IsConnecting()) {
				gameManagerComponent.isNetworkBattle = false;
				sceneControllerComponent.SetNextSceneName("SceneCardMenu"); //SceneTutorialは対戦前にカード情報が必要な為
			}
		}
	}
	/// <summary>
	/// Works in two passes over the same arrays. The first counts the chapter's sections and, per
	/// section, the paragraphs whose status is AVAILABLE or CLEAR, to size paragraphObjects. The
	/// second instantiates one button per such paragraph. Both passes must use the same filter, or
	/// para1 would run past its row. Example: sections A and B, where A has three paragraphs with
	/// two visible and B has one visible, give rows of length 2 and 1.
	/// </summary>
	private void updateChapter() {
		UnityEngine.Transform content = base.gameObject.transform.Find("uGUI/SubCanvas/Window/ScrollView/Viewport/Content");

		int sectionNum = 0;
		List<int> paragraphNumList = new List<int>();
		for(int i=0; i<gameManagerComponent.story_section_info_chapter_id.Length; ++i) {
			if(gameManagerComponent.story_section_info_chapter_id[i] == gameManagerComponent.SelectChapterID) {
				++sectionNum;
				int paragraphNum = 0;
				for(int j=0; j<gameManagerComponent.story_paragraph_info_chapter_id.Length; ++j) {
					if(gameManagerComponent.story_paragraph_info_chapter_id[j] == gameManagerComponent.SelectChapterID &&
					 gameManagerComponent.story_paragraph_info_section_id[j] == gameManagerComponent.story_section_info_section_id[i]) {
						if( gameManagerComponent.story_paragraph_info_paragraph_status[j] == (int)StoryParagraphStatus.AVAILABLE ||
							gameManagerComponent.story_paragraph_info_paragraph_status[j] == (int)StoryParagraphStatus.CLEAR
						) {
							++paragraphNum;
						}
					}
				}
				paragraphNumList.Add(paragraphNum);
			}
		}

		// The outer length equals the count of matching sections, and each row length comes from
		// paragraphNumList in the same order.
		paragraphObjects = new GameObject[sectionNum][];
		for(int i=0; i<sectionNum; ++i) {
			paragraphObjects[i] = new GameObject[paragraphNumList[i]];
		}

		// sec1 and para1 are the write position. secPos, paraPos and paraMaxPos remember the last
		// button built (its slot and its source index j) for the highlight after the loop.
		int sec1 = 0, para1 = 0;
		int secPos = -1, paraPos = -1, paraMaxPos = -1;
		float contentHeight = 0;
		// SpriteState is a struct, so each assignment to a button stores its own copy; reusing one
		// variable only carries over pressedSprite, which every cleared branch overwrites.
		SpriteState paraState;
		paraState = new SpriteState();

		for(int i=0; i<gameManagerComponent.story_section_info_chapter_id.Length; ++i) {
			if(gameManagerComponent.story_section_info_chapter_id[i] == gameManagerComponent.SelectChapterID) {
				para1 = 0;
				for(int j=0; j<gameManagerComponent.story_paragraph_info_chapter_id.Length; ++j) {
					if(gameManagerComponent.story_paragraph_info_chapter_id[j] == gameManagerComponent.SelectChapterID &&
					 gameManagerComponent.story_paragraph_info_section_id[j] == gameManagerComponent.story_section_info_section_id[i]) {
						if( gameManagerComponent.story_paragraph_info_paragraph_status[j] == (int)StoryParagraphStatus.AVAILABLE ||
							gameManagerComponent.story_paragraph_info_paragraph_status[j] == (int)StoryParagraphStatus.CLEAR
						) {
							// The first visible paragraph of a section always uses the
							// first-paragraph prefab, whatever its type; later ones use
							// paragraph_type 1 (normal) or 2 (duel), and any other type creates no
							// button and does not advance para1.
							if(para1 == 0) {
								paragraphObjects[sec1][para1] = Instantiate(Resources.Load("Prefab/ButtonFirstParagraph", typeof(GameObject))) as GameObject;
								// The section id after the last underscore is parsed back by
								// ReceiveButtonAction.
								paragraphObjects[sec1][para1].name = "ButtonFirstParagraph_" + gameManagerComponent.story_paragraph_info_section_id[j];

								string paragraphTitle = getParagraphTitle(gameManagerComponent.SelectStoryCategoryID, gameManagerComponent.SelectChapterID,
														gameManagerComponent.story_paragraph_info_section_id[j], gameManagerComponent.story_paragraph_info_paragraph_id[j]);
								paragraphObjects[sec1][para1].transform.Find("Title").gameObject.GetComponent<Text>().text = paragraphTitle;
								// The child holding ScrollViewContent gets the button's name and
								// the paragraph id as its index, which ReceiveButtonAction reads
								// as the paragraph id.
								ScrollViewContent firstsvc = paragraphObjects[sec1][para1].GetComponentInChildren<ScrollViewContent>();
								firstsvc.index = gameManagerComponent.story_paragraph_info_paragraph_id[j];
								firstsvc.name = paragraphObjects[sec1][para1].name;

								// Rewards are hidden by default. Cleared paragraphs show the clear
								// images, and uncleared ones show at most two reward icons.
								// Example: three rewards with amounts 3, 1 and 5 show x3 and x1
								// only.
								paragraphObjects[sec1][para1].transform.Find("RewardBG").gameObject.SetActive(false);
								if (gameManagerComponent.story_paragraph_info_paragraph_status [j] == (int)StoryParagraphStatus.CLEAR) {
									paragraphObjects [sec1] [para1].GetComponentInChildren<Button> ().image.sprite= clearParagraphFirstOFF;
									paraState.pressedSprite = clearParagraphFirstON;
									paragraphObjects [sec1] [para1].GetComponentInChildren<Button> ().spriteState= paraState;
								} else {
									if (gameManagerComponent.story_paragraph_info_asset_info_asset_type != null && gameManagerComponent.story_paragraph_info_asset_info_asset_type [j] != null) {
										paragraphObjects [sec1] [para1].transform.Find ("RewardBG").gameObject.SetActive (true);
										for (int k = 0; k < gameManagerComponent.story_paragraph_info_asset_info_asset_type [j].Length && k < 2; ++k) {
											Sprite img = getAssetIcon (
												gameManagerComponent.story_paragraph_info_asset_info_asset_type [j] [k],
												gameManagerComponent.story_paragraph_info_asset_info_asset_id [j] [k]
											);
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k).gameObject.SetActive (true);
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k + "/Icon_" + k).GetComponent<Image> ().sprite = img;
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k + "/Num").GetComponent<Text> ().text = "x" + gameManagerComponent.story_paragraph_info_asset_info_amount [j] [k];
										}
									}
								}
									
								
								// The content height is the sum of each button's height plus 10.
								contentHeight += paragraphObjects[sec1][para1].GetComponent<CustomRectTransform>().GetSizeDelta().y + 10;
								secPos = sec1; paraPos = para1; paraMaxPos = j;
								++para1;
							} else if(gameManagerComponent.story_paragraph_info_paragraph_type[j] == 1) {	//通常戦
								paragraphObjects[sec1][para1] = Instantiate(Resources.Load("Prefab/ButtonNormalParagraph", typeof(GameObject))) as GameObject;
								paragraphObjects[sec1][para1].name = "ButtonNormalParagraph_" + gameManagerComponent.story_paragraph_info_section_id[j];

								string paragraphTitle = getParagraphTitle(gameManagerComponent.SelectStoryCategoryID, gameManagerComponent.SelectChapterID,
															gameManagerComponent.story_paragraph_info_section_id[j], gameManagerComponent.story_paragraph_info_paragraph_id[j]);
								paragraphObjects[sec1][para1].transform.Find("Title").gameObject.GetComponent<Text>().text = paragraphTitle;
								ScrollViewContent normalsvc = paragraphObjects[sec1][para1].GetComponentInChildren<ScrollViewContent>();
								normalsvc.index = gameManagerComponent.story_paragraph_info_paragraph_id[j];
								normalsvc.name = paragraphObjects[sec1][para1].name;


								paragraphObjects[sec1][para1].transform.Find("RewardBG").gameObject.SetActive(false);
								if (gameManagerComponent.story_paragraph_info_paragraph_status [j] == (int)StoryParagraphStatus.CLEAR) {
									paragraphObjects [sec1] [para1].GetComponentInChildren<Button> ().image.sprite= clearParagraphNormalOFF;
									paraState.pressedSprite = clearParagraphNormalON;
									paragraphObjects [sec1] [para1].GetComponentInChildren<Button> ().spriteState= paraState;
								} else {
									if (gameManagerComponent.story_paragraph_info_asset_info_asset_type != null && gameManagerComponent.story_paragraph_info_asset_info_asset_type [j] != null) {
										paragraphObjects [sec1] [para1].transform.Find ("RewardBG").gameObject.SetActive (true);
										for (int k = 0; k < gameManagerComponent.story_paragraph_info_asset_info_asset_type [j].Length && k < 2; ++k) {
											Sprite img = getAssetIcon (
												gameManagerComponent.story_paragraph_info_asset_info_asset_type [j] [k],
												gameManagerComponent.story_paragraph_info_asset_info_asset_id [j] [k]
											);
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k).gameObject.SetActive (true);
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k + "/Icon_" + k).GetComponent<Image> ().sprite = img;
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k + "/Num").GetComponent<Text> ().text = "x" + gameManagerComponent.story_paragraph_info_asset_info_amount [j] [k];
										}
									}
								}
								contentHeight += paragraphObjects[sec1][para1].GetComponent<CustomRectTransform>().GetSizeDelta().y + 10;
								secPos = sec1; paraPos = para1; paraMaxPos = j;
								++para1;
							} else if(gameManagerComponent.story_paragraph_info_paragraph_type[j] == 2) {	//対人戦
								paragraphObjects[sec1][para1] = Instantiate(Resources.Load("Prefab/ButtonDuelParagraph", typeof(GameObject))) as GameObject;
								paragraphObjects[sec1][para1].name = "ButtonDuelParagraph_" + gameManagerComponent.story_paragraph_info_section_id[j];

								string iconName = null, paragraphTitle = null, duelMission = null;
								getParagraphInfo(
									gameManagerComponent.SelectStoryCategoryID, gameManagerComponent.SelectChapterID,
									gameManagerComponent.story_paragraph_info_section_id[j], gameManagerComponent.story_paragraph_info_paragraph_id[j],
									ref iconName, ref paragraphTitle, ref duelMission
								);
								paragraphObjects[sec1][para1].transform.Find("Icon").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(iconName);
								paragraphObjects[sec1][para1].transform.Find("Title").gameObject.GetComponent<Text>().text		= paragraphTitle;
								paragraphObjects[sec1][para1].transform.Find("Mission").gameObject.GetComponent<Text>().text	= duelMission;
								ScrollViewContent battlesvc = paragraphObjects[sec1][para1].GetComponentInChildren<ScrollViewContent>();
								battlesvc.index = gameManagerComponent.story_paragraph_info_paragraph_id[j];
								battlesvc.name = paragraphObjects[sec1][para1].name;


								paragraphObjects[sec1][para1].transform.Find("RewardBG").gameObject.SetActive(false);
								if (gameManagerComponent.story_paragraph_info_paragraph_status [j] == (int)StoryParagraphStatus.CLEAR) {
									paragraphObjects [sec1] [para1].GetComponentInChildren<Button> ().image.sprite= clearParagraphDuelOFF;
									paraState.pressedSprite = clearParagraphDuelON;
									paragraphObjects [sec1] [para1].GetComponentInChildren<Button> ().spriteState= paraState;
								} else {
									if (gameManagerComponent.story_paragraph_info_asset_info_asset_type != null && gameManagerComponent.story_paragraph_info_asset_info_asset_type [j] != null) {
										paragraphObjects [sec1] [para1].transform.Find ("RewardBG").gameObject.SetActive (true);
										for (int k = 0; k < gameManagerComponent.story_paragraph_info_asset_info_asset_type [j].Length && k < 2; ++k) {
											Sprite img = getAssetIcon (
												gameManagerComponent.story_paragraph_info_asset_info_asset_type [j] [k],
												gameManagerComponent.story_paragraph_info_asset_info_asset_id [j] [k]
											);
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k).gameObject.SetActive (true);
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k + "/Icon_" + k).GetComponent<Image> ().sprite = img;
											paragraphObjects [sec1] [para1].transform.Find ("RewardBG/IconBG_" + k + "/Num").GetComponent<Text> ().text = "x" + gameManagerComponent.story_paragraph_info_asset_info_amount [j] [k];
										}
									}
								}


								// The lineup button is shown only when a URL string longer than 7
								// characters exists for this paragraph; the button then keeps that
								// URL.
								if(	gameManagerComponent.story_paragraph_info_lineup_url == null ||
									gameManagerComponent.story_paragraph_info_lineup_url[j] == null ||
									gameManagerComponent.story_paragraph_info_lineup_url[j].Length <= 7
								) {
									paragraphObjects[sec1][para1].transform.Find("LineupButton").gameObject.SetActive(false);
								} else {
									paragraphObjects[sec1][para1].transform.Find("LineupButton").gameObject.SetActive(true);
									paragraphObjects[sec1][para1].GetComponentInChildren<ButtonDuelParagraphLineup>().LineupURL = gameManagerComponent.story_paragraph_info_lineup_url[j];
								}

								// The rank image shows only for ranks 1 to 5; zero, negative
								// values and 6 or more hide it, as do missing rank data or
								// sprites.
								if( gameManagerComponent.story_paragraph_info_score_rank == null ||
									gameManagerComponent.story_paragraph_info_score_rank[j] <= 0 || 6 <= gameManagerComponent.story_paragraph_info_score_rank[j] ||
									RankSprite == null
								) {
									paragraphObjects[sec1][para1].transform.Find("Rank").gameObject.SetActive(false);
								} else {
									paragraphObjects[sec1][para1].transform.Find("Rank").gameObject.SetActive(true);
									paragraphObjects[sec1][para1].transform.Find("Rank").GetComponent<Image>().sprite = RankSprite[gameManagerComponent.story_paragraph_info_score_rank[j]];
								}
								

								contentHeight += paragraphObjects[sec1][para1].GetComponent<CustomRectTransform>().GetSizeDelta().y + 10;
								secPos = sec1; paraPos = para1; paraMaxPos = j;
								++para1;
							}
						}
					}
				}
				++sec1;
			}
		}
		// If the last paragraph built is still AVAILABLE (not cleared), its frame animation is
		// switched on; -1 means no button was built.
		if( paraMaxPos != -1 && gameManagerComponent.story_paragraph_info_paragraph_status[paraMaxPos] == (int)StoryParagraphStatus.AVAILABLE )
		{
			paragraphObjects[secPos][paraPos].transform.Find("Frame").GetComponent<StoryButtonAnimation>().ChangeActive(true);
		}
		// The content height sets the scroll range to the summed button heights.
		content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, contentHeight);

		// Stacks buttons downward from y = 0. For each button after the first, the previous bottom
		// extent plus 5 is subtracted, then its own top extent plus 5, and x is half its width.
		// Example: top 40 gives y = -45; with bottom 30 and a next top of 40, y = -45 - 35 - 45 =
		// -125.
		float locY = 0, locX = 0, offsetY = 0, prevMarginB = 0;
		for(int i=0; i<paragraphObjects.Length; ++i) {
			if(paragraphObjects[i] != null) {
				for(int j=0; j<paragraphObjects[i].Length; ++j) {
					if(locY != 0) {locY -= prevMarginB + 5;}
					locX = paragraphObjects[i][j].GetComponent<CustomRectTransform>().GetSizeDelta().x;
					locY -= paragraphObjects[i][j].GetComponent<CustomRectTransform>().GetTopSize() + 5;
					prevMarginB = paragraphObjects[i][j].GetComponent<CustomRectTransform>().GetBottomSize();
					paragraphObjects[i][j].transform.SetParent(content);
					paragraphObjects[i][j].transform.localPosition = new Vector3(locX * 0.5f, locY, 0);
				}
			}
		}

		// A normalized position of 0 scrolls to the bottom, where the last paragraphs in array
		// order sit.
		base.gameObject.transform.Find("uGUI/SubCanvas/Window/ScrollView").GetComponent<ScrollRect>().verticalNormalizedPosition = 0;

		// Releases loaded resources that no object still references, such as prefab data loaded
		// above.
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Picks the bundle by category (scenario_m_c, scenario_c_c or scenario_e_c plus the chapter)
	/// and the text key P0_c{chapter}_s{section}_p{paragraph}. Example: chapter 3, section 2,
	/// paragraph 5 gives P0_c3_s2_p5. Returns the second colon field of the first line starting
	/// with PARAGRAPH, or null if there is none.
	/// </summary>
	private string getParagraphTitle(int categoryID, int chapterID, int sectionID, int paragraphID) {
		string paragraphTitle = null;

		string[] strAry = null;
		string assetBundleName = null;

		if(categoryID == (int)ConstantManager.ScenarioCategory.STORY) {
			assetBundleName = "scenario_m_c" + chapterID;
		} else if(categoryID == (int)ConstantManager.ScenarioCategory.CHARACTER) {
			assetBundleName = "scenario_c_c" + chapterID;
		} else if(categoryID == (int)ConstantManager.ScenarioCategory.EVENT) {
			assetBundleName = "scenario_e_c" + chapterID;
		}

		string prefix = "P" + "0" + "_c" + chapterID + "_s" + sectionID + "_p" + paragraphID;
		string strSeq = ResourceDownloadManager.GetTextFromAssetBundle(assetBundleName, prefix);

		strAry = strSeq.Split('\n');
		for(int i=0; i<strAry.Length; ++i) {
			string[] item = strAry[i].Split(':');
			if(item[0] == "PARAGRAPH") {
				paragraphTitle = item[1];
				break;
			}
		}

		return paragraphTitle;
	}
	/// <summary>
	/// Uses the same bundle and key as getParagraphTitle but reads every line, so a later PARAGRAPH
	/// or DUEL line overwrites an earlier one, and fields with no matching line keep their passed
	/// values.
	/// </summary>
	private void getParagraphInfo(int categoryID, int chapterID, int sectionID, int paragraphID, ref string iconName, ref string paragraphTitle, ref string duelMission) {
		string[] strAry = null;
		string assetBundleName = null;

		if(categoryID == (int)ConstantManager.ScenarioCategory.STORY) {
			assetBundleName = "scenario_m_c" + chapterID;
		} else if(categoryID == (int)ConstantManager.ScenarioCategory.CHARACTER) {
			assetBundleName = "scenario_c_c" + chapterID;
		} else if(categoryID == (int)ConstantManager.ScenarioCategory.EVENT) {
			assetBundleName = "scenario_e_c" + chapterID;
		}

		string prefix = "P" + "0" + "_c" + chapterID + "_s" + sectionID + "_p" + paragraphID;
		string strSeq = ResourceDownloadManager.GetTextFromAssetBundle(assetBundleName, prefix);

		strAry = strSeq.Split('\n');
		for(int i=0; i<strAry.Length; ++i) {
			string[] item = strAry[i].Split(':');
			if(item[0] == "PARAGRAPH") {
				paragraphTitle = item[1];
			} else if(item[0] == "DUEL") {
				iconName		= item[1];
				string mission	= string.Empty;
				for(int j=4; j<item.Length; ++j) {
					string[] m = item[j].Split(',');
					// int.Parse throws on a mission field that is not a number.
					int id = int.Parse(m[0]);
					for(int k=0; k<gameManagerComponent.MissionMasterDataList.Length; ++k) {
						if(id == gameManagerComponent.MissionMasterDataList[k].MissionID) {
							if(2 <= m.Length) {
								mission += gameManagerComponent.MissionMasterDataList[k].MissionText.Replace("$", m[1]) + "\n";
							} else {
								mission += gameManagerComponent.MissionMasterDataList[k].MissionText + "\n";
							}

						}
					}
				}
				// Trim drops the trailing newline added after the last mission.
				duelMission = mission.Trim();
			}
		}
	}
	/// <summary>
	/// Reads the NPC id (field 2, parsed with int.Parse) and battle background (field 3) from the
	/// first DUEL line of the same scenario text; ReceiveButtonAction passes gameManagerComponent
	/// fields by ref, so they are written in place.
	/// </summary>
	private void getDuelInfo(int categoryID, int chapterID, int sectionID, int paragraphID, ref int storyEncountNpcID, ref string storyEncountDuelBG) {
		string[] strAry = null;
		string assetBundleName = null;

		if(categoryID == (int)ConstantManager.ScenarioCategory.STORY) {
			assetBundleName = "scenario_m_c" + chapterID;
		} else if(categoryID == (int)ConstantManager.ScenarioCategory.CHARACTER) {
			assetBundleName = "scenario_c_c" + chapterID;
		} else if(categoryID == (int)ConstantManager.ScenarioCategory.EVENT) {
			assetBundleName = "scenario_e_c" + chapterID;
		}

		string prefix = "P" + "0" + "_c" + chapterID + "_s" + sectionID + "_p" + paragraphID;
		string strSeq = ResourceDownloadManager.GetTextFromAssetBundle(assetBundleName, prefix);

		strAry = strSeq.Split('\n');
		for(int i=0; i<strAry.Length; ++i) {
			string[] item = strAry[i].Split(':');
			if(item[0] == "DUEL") {
				storyEncountNpcID = int.Parse(item[2]);
				storyEncountDuelBG = item[3];
				break;
			}
		}
	}
	/// <summary>
	/// First and normal buttons go straight to the story scene. Duel buttons set up NPC data and
	/// wait for the battle start response before any scene change.
	/// </summary>
	public override void ReceiveButtonAction(string objectName, int index) {
		if(isNeedChangeScene) {
			return;
		}

		if(objectName.StartsWith("ButtonFirstParagraph") || objectName.StartsWith("ButtonNormalParagraph")) {
			criManagerComponent.PlaySE("menu_kettei2");
			// Example: the name ButtonNormalParagraph_4 gives section 4.
			gameManagerComponent.SelectSectionID = int.Parse(objectName.Substring(objectName.LastIndexOf('_') + 1));
			gameManagerComponent.SelectParagraphID = index;
			sceneControllerComponent.SetNextSceneName("SceneStory");
		} else if(objectName.StartsWith("ButtonDuelParagraph")) {
			//ストーリー対戦する場合はNPC情報のみを作る為、
			//CheckWinThenFriendOrLevel等で通信対戦と誤って判定してしまわない様に最初に初期化
			gameManagerComponent.isNetworkBattle = false;

			criManagerComponent.PlaySE("menu_kettei2");
			// The section and paragraph must be stored before getDuelInfo, which reads them back
			// from gameManagerComponent.
			gameManagerComponent.SelectSectionID = int.Parse(objectName.Substring(objectName.LastIndexOf('_') + 1));
			gameManagerComponent.SelectParagraphID = index;
			getDuelInfo(gameManagerComponent.SelectStoryCategoryID, gameManagerComponent.SelectChapterID, gameManagerComponent.SelectSectionID, gameManagerComponent.SelectParagraphID,
						ref gameManagerComponent.StoryEncountNpcID, ref gameManagerComponent.StoryEncountDuelBG);

			gameManagerComponent.BattleKind = (int)ConstantManager.BattleKind.STORY;

			StartCoroutine(sceneControllerComponent.StartConnectingScene());
			httpConnectionManagerComponent.BattleStartConnection(
				BattleStartConnectionCallBack,
				gameManagerComponent.BattleKind,
				(int)ConstantManager.NetWorkSplitBattleKind.MAIN,
				null,
				gameManagerComponent.SelectChapterID,
				gameManagerComponent.SelectSectionID,
				gameManagerComponent.SelectParagraphID,
				0,
				0
			);
		}
	}
	/// <summary>
	/// Works only once the header and footer buttons are enabled, which happens after the list is
	/// built.
	/// </summary>
	public override void ButtonActionBack() {
		if(mainFrameComponent.IsHeaderFooterButtonEnable()) {
			criManagerComponent.PlaySE("menu_kettei2");
			sceneControllerComponent.SetNextSceneName("SceneStoryMenu");
		}
	}
	/// <summary>
	/// Opens the selected chapter's explain page URL in a web view, using the first matching
	/// chapter id.
	/// </summary>
	public void ButtonActionStoryDetail() {
		if(mainFrameComponent.IsHeaderFooterButtonEnable()) {
			criManagerComponent.PlaySE("menu_kettei2");
			for(int i=0; i<gameManagerComponent.story_chapter_info_chapter_id.Length; ++i) {
				if(gameManagerComponent.story_chapter_info_chapter_id[i] == gameManagerComponent.SelectChapterID) {
					mainFrameComponent.OpenWebView(
						gameManagerComponent.story_chapter_info_explain_page_url[i],
						0,0,0,150,
						false
					);
					break;
				}
			}
		}
	}

	/// <summary>
	/// On success the list is built from the freshly fetched data; in either case the connecting
	/// overlay is closed and the header and footer buttons are enabled.
	/// </summary>
	public void StoryGetListConnectionCallBack() {
		if(httpConnectionManagerComponent.IsConnectionSuccess()) {
			updateChapter();
		} else {
			//エラー処理は別マネージャ側で実施。
		}
		sceneControllerComponent.EndConnectingSceneNow();
		mainFrameComponent.SetHeaderFooterButtonEnable(true);
	}
	public void BattleStartConnectionCallBack() {
		// The overlay is closed before the result is checked, so it ends on failure as well.
		sceneControllerComponent.EndConnectingSceneNow();
		if(httpConnectionManagerComponent.IsConnectionSuccess()) {
			//battleStart/get 取得成功後にbattleStart/setに送信する為、
			//ここでbattleStart/setに送信するとバトル終了時に送信するパケットとも送信する為に整合性が取れなくなる。
			//バトル画面に遷移した時に送る様に
			gameManagerComponent.HasBattlePlayerInfo = true;
			isNeedChangeScene = true;
		} else {
			//エラー処理は別マネージャ側で実施。
		}
	}

	/// <summary>
	/// Card and SP card rewards load from an expansion bundle named by the master data's version,
	/// with the file name U or S plus a four-digit id plus m; for example, card 37 gives U0037m.
	/// Other types load a fixed common icon from Resources by a type code. Only item ids 30, 31 and
	/// 41 get a code, and any unlisted asset type gets the title icon.
	/// </summary>
	private Sprite getAssetIcon(int asset_type, int asset_id)
	{
		Sprite result = null;
        string chara_asset_version;
        string chara_asset_bundle_resource;
        string chara_image_file_name;
		string iconType = null;



        if (asset_type == (int)ConstantManager.MpAssetType.CARDVIEW) {
			chara_asset_version = gameManagerComponent.UnitMasterDataList [GameUtil.GetUnitMasterIndex (gameManagerComponent, asset_id)].Version;
            chara_asset_bundle_resource = "expansion" + chara_asset_version + "_m";
			chara_image_file_name = "U" + asset_id.ToString ("D4") + "m";
            result = ResourceDownloadManager.GetSpriteFromAssetBundle(chara_asset_bundle_resource, chara_image_file_name);
        } else if (asset_type == (int)ConstantManager.MpAssetType.SPCARDVIEW) {
			chara_asset_version = gameManagerComponent.SPCardMasterDataList [GameUtil.GetSpMasterIndex (gameManagerComponent, asset_id)].Version;
            chara_asset_bundle_resource = "expansion" + chara_asset_version + "_m";
			chara_image_file_name = "S" + asset_id.ToString ("D4") + "m";
            result = ResourceDownloadManager.GetSpriteFromAssetBundle(chara_asset_bundle_resource, chara_image_file_name);
		} else {
			if(asset_type == (int)ConstantManager.MpAssetType.CHARASKIN) { //コレクションキャラスキン
				iconType = "12_0";
			} else if(asset_type == (int)ConstantManager.MpAssetType.FRAME) {
				iconType = "20_0";
			} else if(asset_type == (int)ConstantManager.MpAssetType.COUNT) {
				iconType = "31_0";
			} else if(asset_type == (int)ConstantManager.MpAssetType.SPCOUNT) {
				iconType = "40_0";
			} else if(asset_type == (int)ConstantManager.MpAssetType.ITEM) { //アイテム
				if(asset_id == 30) {
					iconType = "50_30";
				} else if(asset_id == 31) {
					iconType = "50_31";
				} else if(asset_id == 41) {
					iconType = "50_41";
				}
			} else { //タイトル
				iconType = "10_0";
			}

			result = Resources.Load<Sprite>("Graphics/30_Common/asset_icon_"+iconType);
		}

        return result;
    }

	public override void SceneEnable() {
		base.SceneEnable();
	}
	public override void SceneDisable() {
		base.SceneDisable();
	}
}
