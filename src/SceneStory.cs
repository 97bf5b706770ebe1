/*
 * Plays a story scenario. A text script is loaded from an asset bundle, split into lines of the
 * form COMMAND:param:param, and interpreted from Update. Commands change the background,
 * characters, unit art, sound and effects. PAGE and SELECT pause interpretation by setting
 * isInputWait until TextWindowAction or SelectTextAction clears it. Update also animates character
 * shakes, screen shakes and a fade overlay, or, while skip is on, advances through pages by
 * itself. DUEL, NEXT and END set sceneState to a non-zero value, which stops the interpreter, and
 * send a server request whose callback picks the next scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class SceneStory : SceneObject {
    /// <summary>
    /// Root of the story view. Its Image is the background, and its local position is what screen
    /// vibration moves; a finished shake returns it to Vector3.zero.
    /// </summary>
    private GameObject storyObject     = null;

    /// <summary>
    /// Script lines as left by loadScenario: split on newlines, with each |n turned into a line
    /// break and surrounding whitespace trimmed.
    /// </summary>
    private string[] scenarioData = null;

    /// <summary>
    /// Index of the last line interpreted. analyzeScenario increments before reading, so the line
    /// at index 0 is never run as a command.
    /// </summary>
    private int currentScenarioDataIndex = 0;

    /// <summary>
    /// While true, Update does not call analyzeScenario. PAGE and SELECT set it; TextWindowAction
    /// and SelectTextAction clear it.
    /// </summary>
    private bool isInputWait = false;

    /// <summary>
    /// The choice picked after a SELECT, or -1 when no choice is active. While it is not -1, PAGE,
    /// SE and voice lines run only inside the matching TAG block.
    /// </summary>
    private int selectID = -1;

    /// <summary>
    /// Number of choice buttons on screen. Zero means page mode, which TextWindowAction and the
    /// skip step both test for.
    /// </summary>
    private int selectNum = 0;

    /// <summary>
    /// True between a TAG line whose number equals selectID and the next TAG line.
    /// </summary>
    private bool isInBranch = false;

    /// <summary>
    /// Toggled by SkipButtonAction. While true, Update advances the script on a timer, and no
    /// shakes, fades, sound effects, voices or new effects are played.
    /// </summary>
    private bool isSkip = false;

    private Image bgImage;

    /// <summary>
    /// Slots are indexed 0 left, 1 center and 2 right, matching the l, c and r position fields of
    /// CHARA_IN and EFFECT.
    /// </summary>
    private Image[] charaImage;

    /// <summary>
    /// Name each slot's sprite was loaded with, or null when the slot is empty. CHARA_OUT matches
    /// against it, and EFFECT 2 without a slot shakes only non-null slots.
    /// </summary>
    private string[] charaImageName;

    private Image unitImage;

    private Text pageText;

    /// <summary>
    /// There are three buttons, so a SELECT shows at most three choices.
    /// </summary>
    private GameObject[] selectButton;

    private Text[] selectText;

    private GameObject nameBG;

    private Text nameText;

    private GameObject nextImageObject;

    private string[] nowSetCharaName = new string[3];

    /// <summary>
    /// Seconds between automatic steps while skipping; skipWaitTimer counts down from this value.
    /// </summary>
    private float skipWaitTime = 0.1f;

    private float skipWaitTimer = 0.1f;

    private bool isNoise;

    private bool isDifferentSpace;

    /// <summary>
    /// Per-slot shake state. Each shake is a series of legs interpolated from
    /// charaVibrationPoint[i][0] to [i][1], counted down by charaVibrationCount and timed by
    /// charaVibrationTime from 0 to 1.
    /// </summary>
    private bool[] isCharaVibration = new bool[3];

    private int[] charaVibrationCount = new int[3];

    private float[] charaVibrationTime = new float[3];

    private Vector3[][] charaVibrationPoint;

    /// <summary>
    /// Resting positions recorded in Start; a finished shake snaps the character back here.
    /// </summary>
    private Vector3[] charaVibrationOrijinalPoint = new Vector3[3];

    /// <summary>
    /// Fade overlay state. sceneChangeState 0 fades the overlay in and 1 fades it out, while
    /// sceneChangeTimer runs from 1 down to 0.
    /// </summary>
    private bool isSceneChange;

    private int sceneChangeState;

    private float sceneChangeTimer;

    private Image sceneChangeBGImage;

    private Image sceneChangeLogoImage;

    /// <summary>
    /// Screen shake state, using the same leg scheme as the character shake but moving storyObject
    /// on both x and y.
    /// </summary>
    private bool isScreenVibration;

    private int screenVibrationCount;

    private float screenVibrationTime;

    private Vector3[] screenVibrationPoint = new Vector3[2];

    public override void Start() {
        base.Start();

        // The header and footer stay hidden for the whole story.
        mainFrameComponent.SetHeaderDisp(false);
        mainFrameComponent.SetFooterDisp(false);

        storyObject = gameObject.transform.Find("uGUI/Canvas/Story").gameObject;

        bgImage = storyObject.GetComponent<Image>();

        charaImage = new Image[3];
        charaImageName = new string[3];

        charaImage[0] = gameObject.transform.Find("uGUI/Canvas/Story/CharacterLeft").gameObject.GetComponent<Image>();
        charaImageName[0] = null;
        charaImage[1] = gameObject.transform.Find("uGUI/Canvas/Story/CharacterCenter").gameObject.GetComponent<Image>();
        charaImageName[1] = null;
        charaImage[2] = gameObject.transform.Find("uGUI/Canvas/Story/CharacterRight").gameObject.GetComponent<Image>();
        charaImageName[2] = null;

        // Captures each slot's resting position before any shake can move it.
        charaVibrationOrijinalPoint[0] = charaImage[0].gameObject.transform.localPosition;
        charaVibrationOrijinalPoint[1] = charaImage[1].gameObject.transform.localPosition;
        charaVibrationOrijinalPoint[2] = charaImage[2].gameObject.transform.localPosition;

        charaVibrationPoint = new Vector3[3][];
        charaVibrationPoint[0] = new Vector3[2];
        charaVibrationPoint[1] = new Vector3[2];
        charaVibrationPoint[2] = new Vector3[2];

        unitImage = gameObject.transform.Find("uGUI/Canvas/Story/UnitImage").gameObject.GetComponent<Image>();

        pageText = gameObject.transform.Find("uGUI/Canvas/Story/TextWindow/PageText").gameObject.GetComponent<Text>();

        selectButton = new GameObject[3];
        selectText   = new Text[3];

        // Binds SelectButton_0 to SelectButton_2 and their Text children by name.
        for (int i = 0; i < selectText.Length; i++) {
            selectButton[i] = gameObject.transform.Find("uGUI/Canvas/Story/TextWindow/SelectButton_" + i).gameObject;
            selectText[i]   = gameObject.transform.Find("uGUI/Canvas/Story/TextWindow/SelectButton_" + i + "/Text").gameObject.GetComponent<Text>();
        }

        nameBG   = gameObject.transform.Find("uGUI/Canvas/Story/TextWindow/NameBG").gameObject;
        nameText = gameObject.transform.Find("uGUI/Canvas/Story/TextWindow/NameBG/Text").gameObject.GetComponent<Text>();

        nextImageObject = gameObject.transform.Find("uGUI/Canvas/Story/TextWindow/Next").gameObject;

        sceneChangeBGImage   = gameObject.transform.Find("uGUI/Canvas/Story/SceneChangeBG").gameObject.GetComponent<Image>();
        sceneChangeLogoImage = gameObject.transform.Find("uGUI/Canvas/Story/SceneChangeBG/SceneChangeLogo").gameObject.GetComponent<Image>();

        // Loads the script chosen on the previous screen, using the IDs kept in the game manager.
        loadScenario(gameManagerComponent.SelectStoryCategoryID, gameManagerComponent.SelectChapterID, gameManagerComponent.SelectSectionID, gameManagerComponent.SelectParagraphID);

        // sceneState 0 is the only state in which Update interprets the script.
        sceneState = 0;

        // Music stays stopped until a BGM line in the script starts it.
        criManagerComponent.StopBGM();
    }

    protected override void initialize() {
        base.initialize();
    }

    // Update is called once per frame
    public void Update() {
        // Both the animations and the skip timer are driven by this frame time.
        float deltatime = Time.deltaTime;

        if (!isInitialized) {
            if (!isStartInitialize) {
                isStartInitialize = true;

                initialize();
                isInitialized = true;
            }
        } else {
            if (isActive) {
                if (sceneState == 0) {
                    // スキップ処理
                    if (isSkip) {
                        // Every skipWaitTime seconds, one step is taken: a random visible choice
                        // is picked, or, with no choices shown, the text window is tapped. With
                        // the 0.1 second default, that is up to ten steps a second.
                        skipWaitTimer -= deltatime;

                        if (skipWaitTimer <= 0.0f) {
                            skipWaitTimer = skipWaitTime;

                            // The integer Range excludes its upper bound, so with two choices this
                            // picks 0 or 1.
                            if (selectNum != 0) {
                                SelectTextAction(UnityEngine.Random.Range(0, selectNum));
                            } else {
                                TextWindowAction();
                            }
                        }
                    } else {
                        // キャラクター振動
                        for (int i = 0; i < 3; i++) {
                            // Each leg advances at 8 per second, so it lasts an eighth of a
                            // second, and a five-leg shake lasts about 0.625 s. Only point[0] is
                            // replaced between legs, so every leg ends at the offset chosen when
                            // the shake started. Legs two to four start from new random x offsets
                            // within 10 units, the fifth starts from rest, and at zero the image
                            // snaps back to rest.
                            if (isCharaVibration[i]) {
                                charaVibrationTime[i] = Mathf.Min(charaVibrationTime[i] + deltatime * 8.0f, 1.0f);
                                charaImage[i].gameObject.transform.localPosition = Vector3.Lerp(charaVibrationPoint[i][0], charaVibrationPoint[i][1], charaVibrationTime[i]);

                                if (charaVibrationTime[i] >= 1.0f) {
                                    charaVibrationCount[i]--;
                                    charaVibrationTime[i] = 0.0f;
                                    charaVibrationPoint[i][0] = charaVibrationPoint[i][1];

                                    if (charaVibrationCount[i] == 0) {
                                        charaImage[i].gameObject.transform.localPosition = charaVibrationOrijinalPoint[i];
                                        isCharaVibration[i] = false;
                                    } else if (charaVibrationCount[i] == 1) {
                                        charaVibrationPoint[i][0] = charaVibrationOrijinalPoint[i];
                                    } else {
                                        charaVibrationPoint[i][0] = new Vector3(charaVibrationOrijinalPoint[i].x + UnityEngine.Random.Range(-10.0f, 10.0f), charaVibrationOrijinalPoint[i].y, 0.0f);
                                    }
                                }

                            }
                        }

                        // シーンチェンジ演出
                        if (isSceneChange) {
                            // The timer falls at 2 per second, so a fade takes half a second.
                            // State 0 raises the overlay alpha from 0 to 1; state 1 lowers it from
                            // 1 to 0.
                            sceneChangeTimer = Mathf.Max(sceneChangeTimer - deltatime * 2.0f, 0.0f);

                            if (sceneChangeState == 0) {
                                sceneChangeBGImage.color   = new Color(0.0f, 0.0f, 0.0f, 1.0f - sceneChangeTimer);
                                sceneChangeLogoImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - sceneChangeTimer);
                            } else if (sceneChangeState == 1) {
                                sceneChangeBGImage.color   = new Color(0.0f, 0.0f, 0.0f, sceneChangeTimer);
                                sceneChangeLogoImage.color = new Color(1.0f, 1.0f, 1.0f, sceneChangeTimer);
                            }

                            if (sceneChangeTimer <= 0.0f) {
                                isSceneChange = false;
                            }
                        }

                        // スクリーン振動
                        if (isScreenVibration) {
                            // Same leg scheme as the character shake, but moving storyObject by
                            // random x and y offsets within 10 units and ending at Vector3.zero.
                            screenVibrationTime = Mathf.Min(screenVibrationTime + deltatime * 8.0f, 1.0f);
                            storyObject.transform.localPosition = Vector3.Lerp(screenVibrationPoint[0], screenVibrationPoint[1], screenVibrationTime);

                            if (screenVibrationTime >= 1.0f) {
                                screenVibrationCount--;
                                screenVibrationTime = 0.0f;
                                screenVibrationPoint[0] = screenVibrationPoint[1];

                                if (screenVibrationCount == 0) {
                                    storyObject.transform.localPosition = Vector3.zero;
                                    isScreenVibration = false;
                                } else if (screenVibrationCount == 1) {
                                    screenVibrationPoint[0] = Vector3.zero;
                                } else {
                                    screenVibrationPoint[0] = new Vector3(UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-10.0f, 10.0f), 0.0f);
                                }
                            }
                        }
                    }

                    // This runs while skipping too, so skip only supplies the taps, and the script
                    // is read on up to the next wait.
                    if (!isInputWait) {
                        analyzeScenario();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the IDs back into the game manager, where the DUEL, NEXT and END requests read them,
    /// then loads and splits the script. For category STORY, chapter 2, section 3, paragraph 1, the
    /// bundle is scenario_m_c2 and the text asset is P0_c2_s3_p1. A category matching none of the
    /// three leaves the bundle name null.
    /// </summary>
    private void loadScenario(int categoryID, int chapterID, int sectionID, int paragraphID) {
        gameManagerComponent.SelectChapterID   = chapterID;
        gameManagerComponent.SelectSectionID   = sectionID;
        gameManagerComponent.SelectParagraphID = paragraphID;

        string assetBundleName = null;

        if (categoryID == (int)ConstantManager.ScenarioCategory.STORY) {
            assetBundleName = "scenario_m_c" + chapterID;
        } else if (categoryID == (int)ConstantManager.ScenarioCategory.CHARACTER) {
            assetBundleName = "scenario_c_c" + chapterID;
        } else if (categoryID == (int)ConstantManager.ScenarioCategory.EVENT) {
            assetBundleName = "scenario_e_c" + chapterID;
        }

        string resourcePath = "P0_c" + chapterID + "_s" + sectionID + "_p" + paragraphID;

        // Get Text Data
        string scenarioText = ResourceDownloadManager.GetTextFromAssetBundle(assetBundleName, resourcePath);

        // Replace Player Name
        scenarioText = scenarioText.Replace("《※※※※※※※※※※》", gameManagerComponent.player_name);

        // Split Text And Remove Space,Line Feed Code
        scenarioData = scenarioText.Split('\n');

        // Each player-name placeholder was already replaced before splitting. Trim also strips the
        // carriage return left by CRLF line endings. |n becomes a real line break only after the
        // split, so it stays inside one line; this is how SELECT packs several choices into a
        // single line.
        for (int i = 0; i < scenarioData.Length; i++) {
            scenarioData[i] = scenarioData[i].Replace("|n", "\n").Trim();
        }

        // Resets the cursor so interpretation starts again from the top.
        currentScenarioDataIndex = 0;
    }

    /// <summary>
    /// Interprets lines until one sets isInputWait or the cursor reaches the last line, so any
    /// number of non-waiting commands run within a single frame. DUEL, NEXT and END leave the loop
    /// at once with break.
    /// </summary>
    private void analyzeScenario() {
        if (currentScenarioDataIndex < scenarioData.Length) {
            do {
                currentScenarioDataIndex++;

                // Split Command And Parameter
                string[] analyzeText = scenarioData[currentScenarioDataIndex].Split(':');

                // Fields are split on every colon, so a PAGE line shows only the text between its
                // first and second colon.
                if (analyzeText[0] == "PAGE") {
                    // The page is shown outside a choice, or inside the branch that was chosen;
                    // otherwise it is passed over without waiting.
                    if (isInBranch || selectID == -1) {
                        int nameIndex = 0;

                        // Player Name Disp
                        if (analyzeText[1].StartsWith("【")) {
                            // A speaker name in 【】 at the start goes to the name plate. For 【A】Hi,
                            // IndexOf returns 2, the name is Substring(1, 1) = A, and after the
                            // increment the body is Substring(3) = Hi.
                            nameIndex = analyzeText[1].IndexOf("】");

                            nameBG.SetActive(true);
                            nameText.text = analyzeText[1].Substring(1, nameIndex - 1);

                            nameIndex++;
                        } else {
                            nameBG.SetActive(false);
                        }

                        pageText.gameObject.SetActive(true);
                        pageText.text = analyzeText[1].Substring(nameIndex);

                        // Hides any choice buttons left from an earlier SELECT.
                        for (int i = 0; i < selectButton.Length; i++) {
                            selectButton[i].SetActive(false);
                        }

                        isInputWait = true;
                        nextImageObject.SetActive(true);
                    }
                } else if (analyzeText[0] == "SELECT") {
                    // SELECT:END closes the choice block, so pages, sounds and voices after it
                    // play for every choice again.
                    if (analyzeText[1] == "END") {
                        selectID = -1;
                        selectNum = 0;
                        isInBranch = false;
                    } else {
                        selectID = -1;

                        // Check Disp Select Button Num
                        string[] selectTextArray = analyzeText[1].Split('\n');
                        // Choices are separated by |n in the script, which loadScenario already
                        // turned into line breaks. For A|nB, selectNum is 2, and buttons 0 and 1
                        // are shown.
                        selectNum = selectTextArray.Length;

                        pageText.gameObject.SetActive(false);

                        for (int i = 0; i < selectButton.Length; i++) {
                            selectButton[i].SetActive(false);
                        }

                        for (int i = 0; i < selectNum; i++) {
                            selectButton[i].SetActive(true);
                            selectText[i].text = selectTextArray[i];
                        }

                        // Waits for SelectTextAction to store the choice in selectID; isInBranch
                        // stays false until a matching TAG.
                        isInputWait = true;
                        isInBranch = false;
                    }
                } else if (analyzeText[0] == "TAG") {
                    // A TAG while inside the branch closes it; otherwise a TAG opens the branch
                    // only if its number equals selectID. With choice 1 picked, TAG:0 leaves
                    // isInBranch false, so the pages of that block are passed over. TAG:1 then
                    // sets it true, and the following TAG clears it.
                    if (isInBranch) {
                        isInBranch = false;
                    } else {
                        int target = int.Parse(analyzeText[1]);

                        if (target == selectID) {
                            isInBranch = true;
                        }
                    }
                } else if (analyzeText[0] == "BG") {
                    // 0 gives a plain black background and 1 a plain white one; any other value
                    // names a background sprite. BG and character commands run no matter which
                    // branch was chosen.
                    if (analyzeText[1] == "0") {
                        bgImage.color = Color.black;
                        bgImage.sprite = null;
                    } else if(analyzeText[1] == "1") {
                        bgImage.color = Color.white;
                        bgImage.sprite = null;
                    } else {
                        bgImage.color = Color.white;
                        bgImage.sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle(analyzeText[1]);
                    }

                    // Releases sprites that are no longer referenced after the swap; the same pair
                    // follows CHARA_IN, CHARA_OUT and UNIT_OUT.
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                } else if (analyzeText[0] == "CHARA_IN") {
                    // The third field picks the slot: c, l or r. Placing a character left or right
                    // also clears the center slot, while placing one in the center leaves both
                    // sides as they are.
                    if (analyzeText[2] == "c") {
                        charaImageName[1] = analyzeText[1];

                        charaImage[1].gameObject.SetActive(true);
                        charaImage[1].color = Color.white;
                        charaImage[1].sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(analyzeText[1]);
                    } else if (analyzeText[2] == "l") {
                        charaImageName[0] = analyzeText[1];

                        charaImage[0].gameObject.SetActive(true);
                        charaImage[0].color = Color.white;
                        charaImage[0].sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(analyzeText[1]);

                        charaImage[1].sprite = null;
                        charaImageName[1] = null;
                        charaImage[1].gameObject.SetActive(false);
                    } else if (analyzeText[2] == "r") {
                        charaImageName[2] = analyzeText[1];

                        charaImage[2].gameObject.SetActive(true);
                        charaImage[2].color = Color.white;
                        charaImage[2].sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle(analyzeText[1]);

                        charaImage[1].sprite = null;
                        charaImageName[1] = null;
                        charaImage[1].gameObject.SetActive(false);
                    }

                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                } else if (analyzeText[0] == "CHARA_OUT") {
                    // Clears only the first slot, checked left to right, whose stored name starts
                    // with the given text, so a short name matches any longer name beginning with
                    // it.
                    for (int i = 0; i < 3; i++) {
                        if (charaImageName[i] != null && charaImageName[i].StartsWith(analyzeText[1])) {
                            charaImage[i].sprite = null;
                            charaImageName[i] = null;
                            charaImage[i].gameObject.SetActive(false);

                            break;
                        }
                    }

                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                } else if (analyzeText[0] == "UNIT_IN") {
                    unitImage.gameObject.SetActive(true);
                    unitImage.color = Color.white;

                    // The unit's version in the master data picks the bundle. For ID 12 and
                    // version 3, the bundle is expansion3_l and the sprite is U0012l.
                    int unitMasterID = int.Parse(analyzeText[1]);
                    string expansionVersion = gameManagerComponent.UnitMasterDataList[GameUtil.GetUnitMasterIndex(gameManagerComponent, unitMasterID)].Version;

                    string assetBundleName = "expansion" + expansionVersion  + "_l";
                    string resourcePath = "U" + unitMasterID.ToString("D4") + "l";

                    unitImage.sprite = ResourceDownloadManager.GetSpriteFromAssetBundle(assetBundleName, resourcePath);
                } else if (analyzeText[0] == "UNIT_OUT") {
                    unitImage.sprite = null;
                    unitImage.gameObject.SetActive(false);

                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                } else if (analyzeText[0] == "BGM") {
                    criManagerComponent.PlayBGM(analyzeText[1]);
                } else if (analyzeText[0] == "BGMSTOP") {
                    criManagerComponent.StopBGM();
                } else if (analyzeText[0] == "SE") {
                    // Sound effects are dropped while skipping, and during a choice they play only
                    // inside the chosen branch.
                    if (!isSkip) {
                        if (isInBranch || selectID == -1) {
                            criManagerComponent.PlaySE(analyzeText[1]);
                        }
                    }
                } else if (analyzeText[0] == "FULLVOICE") {
                    // FULLVOICE and VOICE follow the same rules and make the same call.
                    if (!isSkip) {
                        if (isInBranch || selectID == -1) {
                            criManagerComponent.PlayVOICE(analyzeText[1]);
                        }
                    }
                } else if (analyzeText[0] == "VOICE") {
                    if (!isSkip) {
                        if (isInBranch || selectID == -1) {
                            criManagerComponent.PlayVOICE(analyzeText[1]);
                        }
                    }
                } else if (analyzeText[0] == "EFFECT") {
                    // No effect is started while skipping.
                    if (!isSkip) {
                        int effectID = int.Parse(analyzeText[1]);

                        switch (effectID) {
                        case 0:
                            break;
                        case 1:
                            break;
                        case 2:
                            // EFFECT:2 with a slot field shakes that character; without a third
                            // field, it shakes every slot holding a character. Each shake starts
                            // at rest, with a first target a random x offset within 10 units, and
                            // runs five legs.
                            if (3 <= analyzeText.Length) {
                                if (analyzeText[2] == "c") {
                                    isCharaVibration[1] = true;
                                    charaVibrationPoint[1][0] = charaVibrationOrijinalPoint[1];
                                    charaVibrationPoint[1][1] = new Vector3(charaVibrationPoint[1][0].x + UnityEngine.Random.Range(-10.0f, 10.0f), charaVibrationPoint[1][0].y, 0.0f);
                                    charaVibrationCount[1] = 5;
                                    charaVibrationTime[1] = 0.0f;
                                } else if (analyzeText[2] == "l") {
                                    isCharaVibration[0] = true;
                                    charaVibrationPoint[0][0] = charaVibrationOrijinalPoint[0];
                                    charaVibrationPoint[0][1] = new Vector3(charaVibrationPoint[0][0].x + UnityEngine.Random.Range(-10.0f, 10.0f), charaVibrationPoint[0][0].y, 0.0f);
                                    charaVibrationCount[0] = 5;
                                    charaVibrationTime[0] = 0.0f;
                                } else if (analyzeText[2] == "r") {
                                    isCharaVibration[2] = true;
                                    charaVibrationPoint[2][0] = charaVibrationOrijinalPoint[2];
                                    charaVibrationPoint[2][1] = new Vector3(charaVibrationPoint[2][0].x + UnityEngine.Random.Range(-10.0f, 10.0f), charaVibrationPoint[2][0].y, 0.0f);
                                    charaVibrationCount[2] = 5;
                                    charaVibrationTime[2] = 0.0f;
                                }
                            } else {
                                for (int i = 0; i < 3; i++) {
                                    if (charaImageName[i] != null) {
                                        isCharaVibration[i] = true;
                                        charaVibrationPoint[i][0] = charaVibrationOrijinalPoint[i];
                                        charaVibrationPoint[i][1] = new Vector3(charaVibrationPoint[i][0].x + UnityEngine.Random.Range(-10.0f, 10.0f), charaVibrationPoint[i][0].y, 0.0f);
                                        charaVibrationCount[i] = 5;
                                        charaVibrationTime[i] = 0.0f;
                                    }
                                }
                            }

                            break;
                        case 3:
                            // EFFECT:3:START fades the black overlay and white logo in from
                            // transparent; END starts them opaque and fades them out.
                            sceneChangeTimer = 1.0f;
                            isSceneChange = true;

                            if (analyzeText[2] == "START") {
                                sceneChangeBGImage.color   = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                                sceneChangeLogoImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

                                sceneChangeState = 0;
                            } else if (analyzeText[2] == "END") {
                                sceneChangeBGImage.color   = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                                sceneChangeLogoImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                                sceneChangeState = 1;
                            }

                            break;
                        case 4:
                            // EFFECT:4 shakes the whole story view for five legs, starting from
                            // Vector3.zero.
                            isScreenVibration = true;
                            screenVibrationCount = 5;
                            screenVibrationTime = 0.0f;
                            screenVibrationPoint[0] = Vector3.zero;
                            screenVibrationPoint[1] = new Vector3(UnityEngine.Random.Range(-10.0f, 10.0f), UnityEngine.Random.Range(-10.0f, 10.0f), 0.0f);

                            break;
                        }
                    } else if (int.Parse(analyzeText[1]) == 3 && analyzeText[2] == "END") {
                        // While skipping, only EFFECT:3:END takes effect: it hides the overlay at
                        // once, including one left opaque by an earlier START. The && keeps the
                        // third field from being read for other effect numbers.
                        sceneChangeBGImage.color   = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                        sceneChangeLogoImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

                        sceneChangeState = 1;
                        isSceneChange = false;
                    }
                } else if (analyzeText[0] == "DUEL") {
                    // NPC対戦
                    gameManagerComponent.isNetworkBattle = false;
                    // DUEL takes the NPC from the third field and the duel background from the
                    // fourth, then requests a story battle. sceneState 1 keeps the interpreter
                    // stopped while the request runs.
                    gameManagerComponent.BattleKind = (int)ConstantManager.BattleKind.STORY;

                    gameManagerComponent.StoryEncountNpcID = int.Parse(analyzeText[2]);
                    gameManagerComponent.StoryEncountDuelBG = analyzeText[3];

                    sceneState = 1;

                    StartCoroutine(sceneControllerComponent.StartConnectingScene());
                    httpConnectionManagerComponent.BattleStartConnection(new HttpConnectionManager.ConnectOnComplete(BattleStartConnectionCallBack), gameManagerComponent.BattleKind, (int)ConstantManager.NetWorkSplitBattleKind.MAIN, null, gameManagerComponent.SelectChapterID, gameManagerComponent.SelectSectionID, gameManagerComponent.SelectParagraphID, 0, 0L);
                    break;
                } else if (analyzeText[0] == "NEXT") {
                    // NEXT reports the paragraph as cleared; sceneState 2 makes the callback open
                    // the story detail menu.
                    sceneState = 2;

                    StartCoroutine(sceneControllerComponent.StartConnectingScene());
                    httpConnectionManagerComponent.StoryScenarioClearConnection(new HttpConnectionManager.ConnectOnComplete(StoryScenarioClearConnectionCallBack), gameManagerComponent.SelectChapterID, gameManagerComponent.SelectSectionID, gameManagerComponent.SelectParagraphID);
                    break;
                } else if (analyzeText[0] == "END") {
                    // Only STORY scenarios set IsStoryRewardDisp here. It gets the chapter ID, or
                    // -1 when the current chapter and section are already marked cleared in the
                    // section info arrays. For other categories, it keeps its previous value.
                    if (gameManagerComponent.SelectStoryCategoryID == (int)ConstantManager.ScenarioCategory.STORY) {
                        gameManagerComponent.IsStoryRewardDisp = gameManagerComponent.SelectChapterID;

                        // 初クリアか判定
                        for (int i = 0; i < gameManagerComponent.story_section_info_chapter_id.Length; i++) {
                            if (gameManagerComponent.story_section_info_chapter_id[i] == gameManagerComponent.SelectChapterID &&
                                gameManagerComponent.story_section_info_section_id[i] == gameManagerComponent.SelectSectionID &&
                                gameManagerComponent.story_section_info_is_cleared[i] == 1)
                            {
                                gameManagerComponent.IsStoryRewardDisp = -1;
                                break;
                            }
                        }
                    }

                    // The saved review state is read only when a reward display is due, defaulting
                    // to 0. For chapter 1, a NOT_YET state becomes STANDBY.
                    if (gameManagerComponent.IsStoryRewardDisp != -1) {
                        // レビューしてもらうかの判定
                        gameManagerComponent.ReviewState = PlayerPrefs.GetInt("ReviewState", 0);

                        if (gameManagerComponent.ReviewState == (int) GameManager.ReviewStateType.NOT_YET) {
                            // レビュー未記入
                            if (gameManagerComponent.SelectChapterID == 1) {
                                // 初クリアがチュートリアルなら処理済にしておく(チュートリアル終了時の表示はしないから…)
                                gameManagerComponent.ReviewState = (int) GameManager.ReviewStateType.STANDBY;
                            }
                        }
                    }

                    // sceneState 3 makes the clear callback go to the story menu rather than the
                    // detail menu.
                    sceneState = 3;

                    StartCoroutine(sceneControllerComponent.StartConnectingScene());
                    httpConnectionManagerComponent.StoryScenarioClearConnection(new HttpConnectionManager.ConnectOnComplete(StoryScenarioClearConnectionCallBack), gameManagerComponent.SelectChapterID, gameManagerComponent.SelectSectionID, gameManagerComponent.SelectParagraphID);
                    break;
                }
            } while (!isInputWait && currentScenarioDataIndex < scenarioData.Length - 1);
        }
    }

 	/// <summary>
 	/// On success, the story battle continues in SceneCardMenu. On failure, sceneState stays 1, so
 	/// the script does not resume. The connecting screen is ended in both cases.
 	/// </summary>
 	public void BattleStartConnectionCallBack() {
		if (httpConnectionManagerComponent.IsConnectionSuccess()) {
			// ConnectOn成功
			criManagerComponent.StopVOICE();
            gameManagerComponent.isNetworkBattle = false;

            sceneControllerComponent.SetNextSceneName("SceneCardMenu");
		} else {
			// ConnectOn失敗
		}

        StartCoroutine(sceneControllerComponent.EndConnectingScene());
	}

    /// <summary>
    /// On success, refreshes chapter, section and paragraph info, then picks the next scene from
    /// sceneState: 2 (NEXT) goes to the detail menu, 3 (END) to the story menu. The connecting
    /// screen is ended in both cases.
    /// </summary>
    public void StoryScenarioClearConnectionCallBack() {
        if (httpConnectionManagerComponent.IsConnectionSuccess()) {
            // ConnectOn成功
            gameManagerComponent.UpdateChapterInfo();
            gameManagerComponent.UpdateSectionInfo();
            gameManagerComponent.UpdateParagraphInfo();

            if (sceneState == 2) {
                criManagerComponent.StopVOICE();
                sceneControllerComponent.SetNextSceneName("SceneStoryDetailMenu");
            } else if (sceneState == 3) {
                criManagerComponent.StopVOICE();
                sceneControllerComponent.SetNextSceneName("SceneStoryMenu");
            }
        } else {
            // ConnectOn失敗
        }

        StartCoroutine(sceneControllerComponent.EndConnectingScene());
    }

    /// <summary>
    /// The body is empty, so the back action does nothing during a story.
    /// </summary>
    public override void ButtonActionBack() {
    }

    // シーン有効
    public override void SceneEnable() {
        base.SceneEnable();
    }

    // シーン無効
    public override void SceneDisable() {
        base.SceneDisable();
    }

    // Button Action
    public void TextWindowAction() {
        // Ignored while choices are shown. Otherwise it stops any voice, resumes the script and
        // hides the next-page marker; each skip step calls this too.
        if (selectNum == 0) {
            // 音声SE止める
            criManagerComponent.StopVOICE();

            criManagerComponent.PlaySE("menu_select");

            isInputWait = false;
            nextImageObject.SetActive(false);
        }
    }

    /// <summary>
    /// Ignored unless choices are shown. Clearing selectNum makes further choice taps do nothing
    /// until the next SELECT; the buttons themselves stay visible until a shown PAGE or a SELECT
    /// hides them.
    /// </summary>
    public void SelectTextAction(int index) {
        if (selectNum != 0) {
            // Menu SE
            criManagerComponent.PlaySE("menu_kettei2");

            selectID   = index;
            selectNum  = 0;
            isInputWait = false;
        }
    }

    /// <summary>
    /// Toggles skip, stopping any playing voice and hiding the next-page marker either way.
    /// </summary>
    public void SkipButtonAction() {
        // 音声SE止める
        criManagerComponent.StopVOICE();

        // Menu SE
        criManagerComponent.PlaySE("menu_kettei2");

        isSkip = !isSkip;

        nextImageObject.SetActive(false);
    }

    public void LogButtonAction() {
    }

    public void PauseButtonAction() {
    }
}
