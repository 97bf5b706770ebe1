/*
 * Runs the new-player tutorial scene as a numbered state machine. sceneState picks which panel is
 * shown, sceneStateInitialize builds each state's UI, Update animates the three character-creation
 * panels, and the button handlers move the state forward. States 0, 4, 5, 6, 8 and 9 page through
 * text arrays with workIndex, one line per tap of ButtonActionIntroduction. States 1 to 3 pick
 * sex, face and name behind timed intro animations driven by playerCreateState and
 * playerCreateTimer, and state 7 sends the account-creation request whose callback opens state 8.
 * The state is read from the TutorialState preference on the first Update and written back in
 * states 8 and 9 and after the last line of state 9, so a later load of this scene resumes there.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class SceneTutorial : SceneObject
{
	//シーン内で使うデータの定義
	private static string[] IntroductionText1 = new string[]
	{
		"｢ようこそ。巨大仮想都市\n Tokyo Area Zeroへ｣",
		"｢アカウント手続きを開始します。\n ――――――｣"
	};

	/// <summary>
	/// Lines of state 4. The $PN$ token in the first line is replaced with inputPlayerName when the
	/// state opens; later lines are shown as they are.
	/// </summary>
	private static string[] IntroductionText2 = new string[]
	{
		"｢$PN$様ですね｣",
		"｢歓迎します。ようこそ！\n この新たなる仮想の世界へ――｣"
	};

	/// <summary>
	/// Lines of state 5, shown in the Introduction02 panel instead of the Introduction01 text box.
	/// </summary>
	private static string[] IntroductionText3 = new string[]
	{
		"見つけた。\nキミならばきっと……。",
		"……たくそう。この切り札を。\nこの都市を……。\nあの子のことをたのむ。"
	};

	/// <summary>
	/// Voice cue names matched to IntroductionText3 by index, so both arrays must stay the same
	/// length; each cue starts when its line is shown.
	/// </summary>
	private static string[] IntroductionVoice3 = new string[]
	{
		"voice_h_001",
		"voice_h_002"
	};

	/// <summary>
	/// Lines of state 6. ButtonActionIntroduction also swaps the character sprite at some indexes
	/// of this array, so reordering lines also moves those sprite changes.
	/// </summary>
	private static string[] IntroductionText4 = new string[]
	{
		"｢続けてカードゲーム\n 《ピリオドゼロ》のチュート\n リアルを開始します｣",
		"｢では、ここからはワシが\n おぬしを案内しよう｣",
		"｢ん？　何をおどろいて\n おるのだ｣",
		"｢ワシの名は\n 《Navigator_Owl》の\n ナビウル｣",
		"｢新規者特典でおぬしを\n サポートすることになった。\n ひとつ、よろしく頼むぞ｣",
		"｢さて、この仮想都市ゼロ区では\n 《ピリオドゼロ》という\n カードゲームが大流行中だ｣",
		"｢このルールについて説明するから\n しっかり聞いておくのだぞ｣",
		"｢習うより慣れろともいう。\n まずは実際にプレイしてみると\n しよう｣",
		"｢なに、難しく考えることはない。\n まずは気軽にさわってみるのだ｣",
		"｢さて、おぬしにデッキを\n１つプレゼントしよう｣"
	};

	/// <summary>
	/// Matched to IntroductionText4 by index and must keep its length of 10. The first entry is not
	/// played here, because state 6 opens without starting a voice and the tap handler only reads
	/// index 1 and up.
	/// </summary>
	private static string[] IntroductionVoice4 = new string[]
	{
		"",
		"voice_e_124",
		"voice_e_124b",
		"voice_e_125",
		"voice_e_126",
		"voice_e_127",
		"voice_e_128",
		"voice_e_129",
		"voice_e_130",
		""
	};

	private static string[] DeckSelectDeckName = new string[]
	{
		"スターターデッキ（火）",
		"スターターデッキ（木）",
		"スターターデッキ（水）"
	};

	/// <summary>
	/// Shown once when state 7 opens; taps in state 7 do not page through this array.
	/// </summary>
	private static string[] DeckSelectText = new string[]
	{
		"｢ホーホー、これでおぬしもデュエリストの仲間入りだ｣"
	};

	/// <summary>
	/// Lines of state 8; the tap after the last one sets up the story duel and requests
	/// SceneCardMenu.
	/// </summary>
	private static string[] IntroductionText5 = new string[]
	{
		"｢さて、デッキも手に入ったことだ\nさっそくデュエルをしにいくぞ｣"
	};

	/// <summary>
	/// Lines of state 9; the tap after the last one ends the tutorial and requests SceneMyPage.
	/// </summary>
	private static string[] IntroductionText6 = new string[]
	{
		"｢以上でチュートリアルは終了に\n なる。おつかれさまじゃ。\n ホーホ！ ホーホ！｣",
		"｢それでは、実際に\n ゼロ区へDIVEすると\n するか｣",
		"｢ではいくぞ！\n 心の準備はOKかな？｣"
	};

	/// <summary>
	/// Voice cues matched by index to IntroductionText6; index 0 is played when state 9 opens.
	/// </summary>
	private static string[] IntroductionVoice6 = new string[]
	{
		"voice_e_131",
		"voice_e_132",
		"voice_e_133"
	};

	/// <summary>
	/// Indexed by selectedSex * 12 + selectedAvatarPartsID, so rows 0 to 11 belong to the male
	/// faces and rows 12 to 23 to the female faces. Both columns of the chosen row are sent in the
	/// create request after selectedSex + 1. For example, female (1) with face 3 gives row 15, and
	/// the array sent is {2, 29, 96}.
	/// </summary>
	private static int[,] avatarPartsID = new int[,]
	{
		{ 3, 63},
		{ 4, 66},
		{12, 67},
		{ 9, 68},
		{15, 69},
		{ 9, 75},
		{14, 76},
		{ 5, 78},
		{11, 82},
		{16, 80},
		{ 6, 84},
		{17, 87},
		{18, 88},
		{26, 90},
		{20, 95},
		{29, 96},
		{31, 93},
		{24, 98},
		{30, 99},
		{21,105},
		{23,106},
		{19,108},
		{25,109},
		{28,112}
	};

	//シーン内で使うパラメータの定義
	private int workIndex = 0;

	/// <summary>
	/// Stays null until state 3 opens, which fills in a default name for the chosen sex.
	/// InputTextPlayerName replaces it with the typed text, and a failed name check sets it to an
	/// empty string, which ButtonActionOK then refuses. A reset to state 1 keeps it, and since
	/// state 3 only fills null, an empty string stays empty.
	/// </summary>
	private string inputPlayerName;
	/// <summary>
	/// 0 for male and 1 for female. It picks the row of avatarFace, the row block of avatarPartsID,
	/// the image name prefix, and is sent as selectedSex + 1.
	/// </summary>
	private int selectedSex = 0;
	/// <summary>
	/// 0-based face index from the face buttons, or -1 until a face is picked; state 2 resets it to
	/// -1 each time it opens.
	/// </summary>
	private int selectedAvatarPartsID = -1;
	/// <summary>
	/// -1 means the create request can still be sent from state 7. It is set to 0 once the request
	/// goes out and back to -1 if that request fails. The server receives this value plus one.
	/// </summary>
	private int selectedStarterDeckID = -1;
	/// <summary>
	/// Sub-state inside states 1 to 3. 0 is the bar sweep in, 1 is the bar sweep back with the
	/// elements appearing, and 2 is idle waiting for input. In state 1, 3 and 4 run the switch to
	/// male or female; in state 3, 3 is the exit animation before state 4.
	/// </summary>
	private int playerCreateState;
	/// <summary>
	/// Seconds left in the current sub-state. Update counts it down and clamps it at 0, and the
	/// time windows in Update are measured against it.
	/// </summary>
	private float playerCreateTimer;
	private Transform bar01Transform;
	private Image bar01LightImage;
	private Image barLineMaleImage;
	private Image barLineFemaleImage;
	private MoveAnimationController maleAvatarRoot;
	private Image maleAvatar;
	private MoveAnimationController maleAvatarBase;
	private MoveAnimationController femaleAvatarRoot;
	private Image femaleAvatar;
	private MoveAnimationController femaleAvatarBase;
	/// <summary>
	/// Three icons per sex. They are animated in staggered time windows, and a sex switch plays
	/// animation 0 on the chosen side and 1 on the other.
	/// </summary>
	private MoveAnimationController[] iconMale;
	private MoveAnimationController[] iconFemale;
	private MoveAnimationController okButton01;
	private MoveAnimationController maleButton;
	private MoveAnimationController femaleButton;

	/// <summary>
	/// Element 1 is set on the chosen sex button and element 0 on the other one, so each array
	/// needs at least two sprites.
	/// </summary>
	public Sprite[] ButtonMaleSprite;
	public Sprite[] ButtonFemaleSprite;

	private Transform bar02Transform;
	/// <summary>
	/// Row 0 holds the 12 male face buttons and row 1 the 12 female ones; selectedSex picks the
	/// row.
	/// </summary>
	private MoveAnimationController[][] avatarFace;
	private MoveAnimationController okButton02;

	private Transform bar03Transform;
	private Image bar03LightImage;
	private Image bar03LineImage;
	private MoveAnimationController avatarFinal;
	private Image avatarFinalImage;
	private MoveAnimationController okButton03;
	private MoveAnimationController resetButton03;
	private MoveAnimationController nameEntryInputField;
	private MoveAnimationController text03Title03;
	private MoveAnimationController text03Text01;
	private MoveAnimationController text03Text02;
	private MoveAnimationController text03Text03;

	//シーンの初期化
	public override void Start()
	{
		// References are looked up by fixed hierarchy paths, so renaming or moving a child under
		// uGUI/Canvas breaks the matching Find call. sceneStateInitialize uses these fields, so
		// they must be cached before the first Update runs initialize.
		base.Start();

		transform.Find("uGUI/Canvas/TutorialBG01").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_020");

		bar01Transform = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Bar");
		bar01LightImage = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Bar/Light").GetComponent<Image>();
		barLineMaleImage = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Bar/Light/LineMale").GetComponent<Image>();
		barLineFemaleImage = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Bar/Light/LineFemale").GetComponent<Image>();

		maleAvatarRoot = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar/Male").GetComponent<MoveAnimationController>();
		maleAvatar = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar/Male/Base/Avatar").GetComponent<Image>();
		maleAvatarBase = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar/Male/Base").GetComponent<MoveAnimationController>();
		femaleAvatarRoot = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar/Female").GetComponent<MoveAnimationController>();
		femaleAvatar = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar/Female/Base/Avatar").GetComponent<Image>();
		femaleAvatarBase = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar/Female/Base").GetComponent<MoveAnimationController>();

		// The loops here rely on child names 0 to 2 under each Icon folder and Button_0 to
		// Button_11 under each face folder.
		iconMale = new MoveAnimationController[3];
		iconFemale = new MoveAnimationController[3];
		for (int i = 0; i < 3; i++)
		{
			iconMale[i] = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Icon/Male/" + i).GetComponent<MoveAnimationController>();
			iconFemale[i] = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/Icon/Female/" + i).GetComponent<MoveAnimationController>();
		}

		okButton01 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/ButtonNext").GetComponent<MoveAnimationController>();
		maleButton = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/ButtonMale").GetComponent<MoveAnimationController>();
		femaleButton = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/01/ButtonFemale").GetComponent<MoveAnimationController>();

		bar02Transform = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/02/Bar");
		avatarFace = new MoveAnimationController[2][];
		avatarFace[0] = new MoveAnimationController[12];
		avatarFace[1] = new MoveAnimationController[12];
		for (int i = 0; i < 12; i++)
		{
			avatarFace[0][i] = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonMale/Button_" + i).GetComponent<MoveAnimationController>();
			avatarFace[1][i] = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonFemale/Button_" + i).GetComponent<MoveAnimationController>();
		}

		okButton02 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonOK").GetComponent<MoveAnimationController>();

		bar03Transform = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Bar");
		bar03LightImage = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Bar/Light").GetComponent<Image>();
		bar03LineImage = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Bar/Light/Line").GetComponent<Image>();

		avatarFinal = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Base").GetComponent<MoveAnimationController>();
		avatarFinalImage = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Base/Image").GetComponent<Image>();
		okButton03 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/ButtonOK").GetComponent<MoveAnimationController>();
		resetButton03 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/ButtonReset").GetComponent<MoveAnimationController>();
		nameEntryInputField = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/InputField").GetComponent<MoveAnimationController>();
		text03Title03 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Title").GetComponent<MoveAnimationController>();
		text03Text01 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Text01").GetComponent<MoveAnimationController>();
		text03Text02 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Text02").GetComponent<MoveAnimationController>();
		text03Text03 = gameObject.transform.Find("uGUI/Canvas/PlayerCreate/03/Text03").GetComponent<MoveAnimationController>();

		// Started here so the music is already playing before the state setup; states 5 and 6 stop
		// and restart it.
		criManagerComponent.PlayBGM("nichijo");
	}

	//クラスの初期化
	protected override void initialize()
	{
		// The saved TutorialState (0 when nothing is stored) picks the starting state. Its UI is
		// built before base.initialize runs.
		sceneStateInitialize(PlayerPrefs.GetInt("TutorialState", 0));

		base.initialize();
	}

	//シーンの状態を更新
	private void sceneStateInitialize(int state)
	{
		sceneState = state;
		workIndex = 0;

		//シーン毎の初期化
		switch (sceneState)
		{
		// Each case turns on only the panels it needs. Some cases also turn off panels left from
		// earlier states, because the states normally run in order, one after another.
		case 0:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(true);

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText1[0];

			break;

		case 1:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_000");

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(false);

			transform.Find("uGUI/Canvas/PlayerCreate").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/PlayerCreate/01").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/PlayerCreate/02").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/PlayerCreate/03").gameObject.SetActive(false);

			// Two seconds for the sweep in; Update's lerp in sub-state 0 divides by the same 2.0,
			// so change both together.
			playerCreateState = 0;
			playerCreateTimer = 2.0f;

			// Starting pose for the sweep: the bar at y 360, the glow and scan lines fully opaque,
			// and both avatars with a fill of 0.
			bar01Transform.localPosition = new Vector3(0, 360, 0);
			bar01LightImage.color = new Color(1, 1, 1, 1);
			barLineMaleImage.color = new Color(1, 1, 1, 1);
			barLineFemaleImage.color = new Color(1, 1, 1, 1);

			// The male side starts with animation 1 and the female side with 0. The female root is
			// moved to first sibling so uGUI draws it behind the male avatar, which matches the
			// male default of selectedSex.
			maleAvatarRoot.InitAnimation(1);
			maleAvatar.fillAmount = 0.0f;
			maleAvatarBase.InitAnimation(1);

			femaleAvatarRoot.InitAnimation(0);
			femaleAvatar.fillAmount = 0.0f;
			femaleAvatarBase.InitAnimation(0);
			femaleAvatarRoot.gameObject.transform.SetAsFirstSibling();

			for (int i = 0; i < 3; i++)
			{
				iconMale[i].InitAnimation(0);
				iconFemale[i].InitAnimation(0);
			}

			okButton01.InitAnimation(0);
			// The highlight image under the button stays hidden and the buttons stay disabled
			// until the sweep finishes in Update.
			okButton01.gameObject.transform.Find("Image").gameObject.SetActive(false);

			maleButton.InitAnimation(2);
			femaleButton.InitAnimation(2);

			okButton01.GetComponent<Button>().interactable = false;
			maleButton.GetComponent<Button>().interactable = false;
			femaleButton.GetComponent<Button>().interactable = false;

			selectedSex = 0;

			break;

		case 2:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_000");

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(false);

			transform.Find("uGUI/Canvas/PlayerCreate").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/PlayerCreate/01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/PlayerCreate/02").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/PlayerCreate/03").gameObject.SetActive(false);

			// Clearing the choice makes ButtonActionOK refuse to leave state 2 until a face button
			// is tapped.
			selectedAvatarPartsID = -1;

			playerCreateState = 0;
			playerCreateTimer = 1.0f;

			bar02Transform.localPosition = new Vector3(0, 360, 0);

			transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonMale").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonFemale").gameObject.SetActive(true);

			for (int i = 0; i < 12; i++)
			{
				avatarFace[0][i].InitAnimation(0);
				avatarFace[1][i].InitAnimation(0);
				avatarFace[0][i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/03_Tutorial/charaset2_man" + (i + 1));
				avatarFace[1][i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/03_Tutorial/charaset2_weman" + (i + 1));
			}

			okButton02.InitAnimation(0);
			okButton02.gameObject.transform.Find("Image").gameObject.SetActive(false);

			okButton02.GetComponent<Button>().interactable = false;

			// Only the face set for the chosen sex stays visible; the two lines above turn both on
			// first.
			if(selectedSex == 0)
			{
				transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonMale").gameObject.SetActive(true);
				transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonFemale").gameObject.SetActive(false);
			}
			else
			{
				transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonMale").gameObject.SetActive(false);
				transform.Find("uGUI/Canvas/PlayerCreate/02/ButtonFemale").gameObject.SetActive(true);
			}

			break;

		case 3:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_000");

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(false);

			transform.Find("uGUI/Canvas/PlayerCreate").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/PlayerCreate/01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/PlayerCreate/02").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/PlayerCreate/03").gameObject.SetActive(true);

			// Fills in a default name only when none exists yet. This name goes straight to the OK
			// button without a server name check.
			if(inputPlayerName == null) inputPlayerName = selectedSex == 0 ? "イクト" : "アカリ";

			nameEntryInputField.gameObject.GetComponent<InputField>().text = inputPlayerName;
			// The face index is zero-padded, so male face 3 loads
			// Graphics/03_Tutorial/Avatar_Male_All_03, while the face buttons use 1-based names.
			string partsImageName = "Graphics/03_Tutorial/Avatar_" + ((selectedSex == 0) ? "Male" : "Female") + String.Format("_All_{0:D2}", selectedAvatarPartsID);
			transform.Find("uGUI/Canvas/PlayerCreate/03/Base/Image").gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>(partsImageName);

			playerCreateState = 0;
			playerCreateTimer = 1.0f;

			// This bar travels 550 units, from y 440 to -110; the fill formula in Update divides
			// by the same 550.
			bar03Transform.localPosition = new Vector3(0, 440, 0);
			bar03LightImage.color = new Color(1, 1, 1, 1);
			bar03LineImage.color = new Color(1, 1, 1, 1);

			avatarFinal.InitAnimation(0);
			avatarFinalImage.fillAmount = 0.0f;

			okButton03.InitAnimation(0);
			okButton03.gameObject.transform.Find("Image").gameObject.SetActive(false);
			resetButton03.InitAnimation(0);

			// Both buttons stay disabled until sub-state 1 of the state 3 animation finishes.
			okButton03.GetComponent<Button>().interactable = false;
			resetButton03.GetComponent<Button>().interactable = false;

			nameEntryInputField.InitAnimation(0);
			text03Title03.InitAnimation(0);
			text03Text01.InitAnimation(0);
			text03Text02.InitAnimation(0);
			text03Text03.InitAnimation(0);

			break;

		case 4:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.SetActive(false);

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(true);
			// Only this first line has the name inserted; later taps read IntroductionText2
			// directly.
			transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText2[0].Replace("$PN$", inputPlayerName);

			transform.Find("uGUI/Canvas/PlayerCreate/01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/PlayerCreate/02").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/PlayerCreate/03").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/PlayerCreate").gameObject.SetActive(false);

			break;

		case 5:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetBGSpriteFromAssetBundle("haikei_000");

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/Introduction02").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/Introduction02/Text").gameObject.GetComponent<Text>().text = IntroductionText3[0];

			// The music stops so the voice lines of state 5 play alone; state 6 starts it again.
			criManagerComponent.StopBGM();
			criManagerComponent.PlayVOICE(IntroductionVoice3[0]);

			break;

		case 6:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/TutorialBG02").gameObject.SetActive(false);

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/Introduction02").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText4[0];

			criManagerComponent.PlayBGM("nichijo");
			
			break;

		case 7:
			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(true);

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(true);

			// Opens the deck selection panel. The create request is sent on the next tap in this
			// state, from ButtonActionIntroduction.
			transform.Find("uGUI/Canvas/DeckSelect").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/DeckSelect/Deck_0").gameObject.SetActive(true);

			transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG/Text").gameObject.GetComponent<Text>().text = "ナビウル";
			transform.Find("uGUI/Canvas/CharacterCenter").gameObject.SetActive(false);
			transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = DeckSelectText[0];

			break;

		case 8:
			// Saved here, after the account exists, so a later load of this scene resumes at state
			// 8 instead of replaying character creation.
			PlayerPrefs.SetInt("TutorialState", sceneState);
			PlayerPrefs.Save();

			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(true);

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(true);

			transform.Find("uGUI/Canvas/DeckSelect").gameObject.SetActive(false);

			transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG/Text").gameObject.GetComponent<Text>().text = "ナビウル";
			transform.Find("uGUI/Canvas/CharacterCenter").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_001");
			transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText5[0];

			// Shows the player name and title from gameManagerComponent in the header.
			mainFrameComponent.SetPlayerName(gameManagerComponent.player_name);
			mainFrameComponent.SetPlayerTitle(gameManagerComponent.title_uniq_id);

			break;

		case 9:
			PlayerPrefs.SetInt("TutorialState", sceneState);
			PlayerPrefs.Save();

			transform.Find("uGUI/Canvas/TutorialBG01").gameObject.SetActive(true);

			transform.Find("uGUI/Canvas/Introduction01").gameObject.SetActive(true);

			transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG/Text").gameObject.GetComponent<Text>().text = "ナビウル";
			transform.Find("uGUI/Canvas/CharacterCenter").gameObject.SetActive(true);
			transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_001");
			transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText6[0];

			// Each later line's cue is started by the tap handler with the same index.
			criManagerComponent.PlayVOICE(IntroductionVoice6[0]);

			break;
		}
	}

	public void Update()
	{
		// The first Update runs initialize once; isStartInitialize keeps it from running again.
		// After that, per-frame work happens only while the scene is active and only in states 1
		// to 3.
		if (isInitialized == false)
		{
			if (isStartInitialize == false)
			{
				isStartInitialize = true;
				initialize();
				isInitialized = true;
			}
		}
		else
		{
			if (isActive == true)
			{
				switch (sceneState)
				{
				case 1:
					// Timer windows below use strict and non-strict bounds, so clamping at 0 makes
					// sure the "timer <= 0" checks still fire on a long frame.
					playerCreateTimer -= Time.deltaTime;
					if (playerCreateTimer < 0.0f) playerCreateTimer = 0.0f;

					if (playerCreateState == 0)
					{
						// Progress runs from 0 to 1 over the 2 seconds: at timer 1.0 it is 0.5, so
						// the bar is at y 100.
						bar01Transform.localPosition = Vector3.Lerp(new Vector3(0, 360, 0), new Vector3(0, -160, 0), Mathf.Min(1.0f, (2.0f - playerCreateTimer) / 2.0f));

						float fillAmount = 0.0f;

						if (maleAvatar.fillAmount < 1.0f)
						{
							// The male fill spans the whole 520-unit sweep, while the female fill
							// uses 360 and so finishes early. At y 100 the male fill is 260/520 =
							// 0.5 and the female fill is 260/360 ≈ 0.72; the female side is full
							// once the bar passes y 0, at about timer 0.62.
							fillAmount = Mathf.Min(1.0f, (360 - bar01Transform.localPosition.y) / 520.0f);
							maleAvatar.fillAmount = fillAmount;

							if (fillAmount == 1.0f)
							{
								barLineMaleImage.color = new Color(1, 1, 1, 0);
							}
							else
							{
								// While the avatar is still filling, the scan line's alpha flips
								// every frame, so it flickers; it is hidden once the fill reaches
								// 1.
								barLineMaleImage.color = (barLineMaleImage.color.a == 0.0f) ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0);
							}
						}

						if (femaleAvatar.fillAmount < 1.0f)
						{
							fillAmount = Mathf.Min(1.0f, (360 - bar01Transform.localPosition.y) / 360.0f);
							femaleAvatar.fillAmount = fillAmount;

							if (fillAmount == 1.0f)
							{
								barLineFemaleImage.color = new Color(1, 1, 1, 0);
							}
							else
							{
								barLineFemaleImage.color = (barLineFemaleImage.color.a == 0.0f) ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0);
							}
						}

						// Hides the glow and starts 2 seconds for the return sweep and the entry
						// of the elements.
						if (playerCreateTimer <= 0.0f)
						{
							bar01LightImage.color = new Color(1, 1, 1, 0);
							playerCreateTimer = 2.0f;
							playerCreateState = 1;
						}
					}
					else if (playerCreateState == 1)
					{
						// There is no division by 2 here, so the bar returns in the first second
						// (timer 2 to 1) and the element windows run in the second.
						bar01Transform.localPosition = Vector3.Lerp(new Vector3(0, -160, 0), new Vector3(0, 360, 0), Mathf.Min(1.0f, 2.0f - playerCreateTimer));
						// The windows overlap and begin 0.20, 0.30 and 0.55 seconds in, which
						// staggers the icon entries. IsAnimation keeps a trigger from restarting
						// an animation that is still playing while the window is open.
						if (0.75f < playerCreateTimer && playerCreateTimer <= 1.00f && !iconMale[0].IsAnimation())
						{
							iconMale[0].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
						}
						if (0.55f < playerCreateTimer && playerCreateTimer <= 0.80f && !iconMale[1].IsAnimation())
						{
							iconMale[1].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
						}
						if (0.45f < playerCreateTimer && playerCreateTimer <= 0.70f && !iconMale[2].IsAnimation())
						{
							iconMale[2].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
						}
						// The OK and sex buttons slide in during the last half-second, before they
						// are enabled.
						if (0.25f < playerCreateTimer && playerCreateTimer <= 0.50f && !okButton01.IsAnimation())
						{
							okButton01.SetAnimation(0);
							maleButton.SetAnimation(2);
							femaleButton.SetAnimation(2);
						}

						// The title, the OK highlight and all three buttons come on only at the
						// end, so no input arrives mid-animation.
						if (playerCreateTimer <= 0.0f)
						{
							transform.Find("uGUI/Canvas/PlayerCreate/01/Title").gameObject.SetActive(true);
							okButton01.gameObject.transform.Find("Image").gameObject.SetActive(true);
							okButton01.gameObject.transform.Find("Image").gameObject.GetComponent<StoryButtonAnimation>().ChangeActive(true);
							okButton01.GetComponent<Button>().interactable = true;
							maleButton.GetComponent<Button>().interactable = true;
							femaleButton.GetComponent<Button>().interactable = true;
							playerCreateState = 2;
						}
					}
					else if (playerCreateState == 2)
					{

					}
					else if (playerCreateState == 3)
					{
						// Runs after ButtonActionMale with a 1-second timer: the male icons play 0
						// with a sound and the female icons play 1, in the same staggered windows
						// as the entry.
						if (0.75f < playerCreateTimer && playerCreateTimer <= 1.00f && !iconMale[0].IsAnimation())
						{
							iconMale[0].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
						}
						if (0.55f < playerCreateTimer && playerCreateTimer <= 0.80f && !iconMale[1].IsAnimation())
						{
							iconMale[1].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
						}
						if (0.45f < playerCreateTimer && playerCreateTimer <= 0.70f && !iconMale[2].IsAnimation())
						{
							iconMale[2].SetAnimation(0);
							// Sends the female avatar behind the male one once the switch is under
							// way.
							femaleAvatarRoot.gameObject.transform.SetAsFirstSibling();
							criManagerComponent.PlaySE("menu_select");
						}
						if (0.75f < playerCreateTimer && playerCreateTimer <= 1.00f && !iconFemale[0].IsAnimation())
						{
							iconFemale[0].SetAnimation(1);
						}
						if (0.55f < playerCreateTimer && playerCreateTimer <= 0.80f && !iconFemale[1].IsAnimation())
						{
							iconFemale[1].SetAnimation(1);
						}
						if (0.45f < playerCreateTimer && playerCreateTimer <= 0.70f && !iconFemale[2].IsAnimation())
						{
							iconFemale[2].SetAnimation(1);
						}

						if (playerCreateTimer <= 0.0f)
						{
							okButton01.GetComponent<Button>().interactable = true;
							maleButton.GetComponent<Button>().interactable = true;
							femaleButton.GetComponent<Button>().interactable = true;
							playerCreateState = 2;
						}
					}
					else if (playerCreateState == 4)
					{
						// Mirror of sub-state 3 after ButtonActionFemale: the male icons play 1
						// and the female icons play 0 with a sound.
						if (0.75f < playerCreateTimer && playerCreateTimer <= 1.00f && !iconMale[0].IsAnimation())
						{
							iconMale[0].SetAnimation(1);
						}
						if (0.55f < playerCreateTimer && playerCreateTimer <= 0.80f && !iconMale[1].IsAnimation())
						{
							iconMale[1].SetAnimation(1);
						}
						if (0.45f < playerCreateTimer && playerCreateTimer <= 0.70f && !iconMale[2].IsAnimation())
						{
							iconMale[2].SetAnimation(1);
						}

						if (0.75f < playerCreateTimer && playerCreateTimer <= 1.00f && !iconFemale[0].IsAnimation())
						{
							iconFemale[0].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
						}
						if (0.55f < playerCreateTimer && playerCreateTimer <= 0.80f && !iconFemale[1].IsAnimation())
						{
							iconFemale[1].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
						}
						if (0.45f < playerCreateTimer && playerCreateTimer <= 0.70f && !iconFemale[2].IsAnimation())
						{
							iconFemale[2].SetAnimation(0);
							criManagerComponent.PlaySE("menu_select");
							// Sends the male avatar behind the female one.
							maleAvatarRoot.gameObject.transform.SetAsFirstSibling();
						}

						if (playerCreateTimer <= 0.0f)
						{
							okButton01.GetComponent<Button>().interactable = true;
							maleButton.GetComponent<Button>().interactable = true;
							femaleButton.GetComponent<Button>().interactable = true;
							playerCreateState = 2;
						}
					}
					else if (playerCreateState == 5)
					{

					}
					break;

				case 2:
					playerCreateTimer -= Time.deltaTime;
					if (playerCreateTimer < 0.0f) playerCreateTimer = 0.0f;

					if (playerCreateState == 0)
					{
						// A 1-second sweep; here the progress is simply 1 - timer.
						bar02Transform.localPosition = Vector3.Lerp(new Vector3(0, 360, 0), new Vector3(0, -160, 0), Mathf.Min(1.0f, 1.0f - playerCreateTimer));
						for (int i = 0; i < 12; i++)
						{
							// Face i may start once the timer drops to 1 - 0.05 * i, so face 0 can
							// start at once and face 11 at timer 0.45 or below. Faces whose
							// current animation index is already 0 are skipped.
							if (playerCreateTimer <= (1.0f - 0.05f * i) && !avatarFace[selectedSex][i].IsAnimation() && avatarFace[selectedSex][i].GetAnimationIndex() != 0)
							{
								avatarFace[selectedSex][i].SetAnimation(0);
								criManagerComponent.PlaySE("menu_select");
							}
						}

						// A further 0.5 seconds follows for the bar to return and the OK button to
						// appear.
						if (playerCreateTimer <= 0.0f)
						{
							playerCreateTimer = 0.5f;
							playerCreateState = 1;
						}
					}
					else if (playerCreateState == 1)
					{
						// At timer 0.25 the progress is (0.5 - 0.25) / 0.5 = 0.5.
						bar02Transform.localPosition = Vector3.Lerp(new Vector3(0, -160, 0), new Vector3(0, 360, 0), Mathf.Min(1.0f, (0.5f - playerCreateTimer) / 0.50f));
						if (0.25f < playerCreateTimer && playerCreateTimer <= 0.50f)
						{
							if (!okButton02.IsAnimation())
							{
								okButton02.SetAnimation(0);
							}
						}

						if (playerCreateTimer <= 0.0f)
						{
							// Turns on the panel title and the OK button once the animation ends;
							// the OK highlight appears only after a face is picked.
							transform.Find("uGUI/Canvas/PlayerCreate/02/Title").gameObject.SetActive(true);
							okButton02.GetComponent<Button>().interactable = true;
							playerCreateState = 2;
						}
					}
					else if (playerCreateState == 2)
					{

					}
					else if (playerCreateState == 3)
					{

					}
					break;

				case 3:
					playerCreateTimer -= Time.deltaTime;
					if (playerCreateTimer < 0.0f) playerCreateTimer = 0.0f;

					if (playerCreateState == 0)
					{
						// Progress runs over 1 second; at timer 0.5 the bar is at y 165.
						bar03Transform.localPosition = Vector3.Lerp(new Vector3(0, 440, 0), new Vector3(0, -110, 0), Mathf.Min(1.0f, (1.0f - playerCreateTimer) / 1.00f));

						float fillAmount = 0.0f;

						if (avatarFinalImage.fillAmount < 1.0f)
						{
							// The fill spans the full 550-unit travel, so at y 165 it is (440 -
							// 165) / 550 = 0.5 and reaches 1 at the end of the sweep.
							fillAmount = Mathf.Min(1.0f, (440 - bar03Transform.localPosition.y) / 550.0f);
							avatarFinalImage.fillAmount = fillAmount;

							if (fillAmount == 1.0f)
							{
								bar03LineImage.color = new Color(1, 1, 1, 0);
								bar03LightImage.color = new Color(1, 1, 1, 0);
							}
							else
							{
								bar03LineImage.color = (bar03LineImage.color.a == 0.0f) ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0);
							}
						}

						// Hides the glow and scan line even if the last frame's fill stopped just
						// short of 1.
						if (playerCreateTimer <= 0.0f)
						{
							bar03LineImage.color = new Color(1, 1, 1, 0);
							bar03LightImage.color = new Color(1, 1, 1, 0);
							playerCreateTimer = 0.5f;
							playerCreateState = 1;
						}
					}
					else if (playerCreateState == 1)
					{
						// All name-entry elements are triggered together once, guarded by the OK
						// button's animation state.
						bar03Transform.localPosition = Vector3.Lerp(new Vector3(0, -110, 0), new Vector3(0, 440, 0), Mathf.Min(1.0f, (0.50f - playerCreateTimer) / 0.50f));
						if (0.25f < playerCreateTimer && playerCreateTimer <= 0.50f)
						{
							if (!okButton03.IsAnimation())
							{
								okButton03.SetAnimation(0);
								resetButton03.SetAnimation(0);
								nameEntryInputField.SetAnimation(0);
								text03Title03.SetAnimation(0);
								text03Text01.SetAnimation(0);
								text03Text02.SetAnimation(0);
								text03Text03.SetAnimation(0);
							}
						}

						// Enables OK and Reset; the name field and the typed text are handled by
						// InputTextPlayerName.
						if (playerCreateTimer <= 0.0f)
						{
							okButton03.GetComponent<Button>().interactable = true;
							resetButton03.GetComponent<Button>().interactable = true;
							playerCreateState = 2;
						}
					}
					else if (playerCreateState == 2)
					{
						
					}
					else if (playerCreateState == 3)
					{
						// ButtonActionOK enters sub-state 3 with a 2.5-second timer for the exit
						// animations; when it runs out the scene opens state 4.
						if (playerCreateTimer <= 0.0f) sceneStateInitialize(sceneState + 1);
					}
					break;
				}
			}
		}
	}

	//ボタンを押した際の挙動
	public void ButtonActionIntroduction()
	{
		// Any voice still playing is cut off first, so a fast tap never leaves two lines speaking
		// at once.
		criManagerComponent.StopVOICE();
		criManagerComponent.PlaySE("menu_select");
		// Incremented before the state switch, so the value read below is the line to show next.
		workIndex++;

		//シーン毎の挙動を登録
		switch (sceneState)
		{
		case 0:
			if (workIndex < IntroductionText1.Length)
			{
				transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText1[workIndex];
			}
			else
			{
				// Taps in states 1 to 3 do nothing; those states move on through their own buttons
				// and Update.
				sceneStateInitialize(1);
			}

			break;

		case 1:

			break;

		case 2:

			break;

		case 3:

			break;

		case 4:
			if (workIndex < IntroductionText2.Length)
			{
				transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText2[workIndex];
			}
			else
			{
				sceneStateInitialize(5);
			}

			break;

		case 5:
			if (workIndex < IntroductionText3.Length)
			{
				transform.Find("uGUI/Canvas/Introduction02/Text").gameObject.GetComponent<Text>().text = IntroductionText3[workIndex];
				criManagerComponent.PlayVOICE(IntroductionVoice3[workIndex]);
			}
			else
			{
				sceneStateInitialize(6);
			}

			break;

		case 6:
			if (workIndex < IntroductionText4.Length)
			{
				// Index 1 brings in the character sprite and the name plate; the other listed
				// indexes only swap the sprite, and indexes 3 and 8 keep the previous one.
				if (workIndex == 1)
				{
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.SetActive(true);
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_004");
					transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG").gameObject.SetActive(true);
					transform.Find("uGUI/Canvas/Introduction01/TextBox/NameBG/Text").gameObject.GetComponent<Text>().text = "ナビウル";
				}
				else if (workIndex == 2)
				{
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_001");
				}
				else if (workIndex == 4)
				{
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_004");
				}
				else if (workIndex == 5)
				{
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_007");
				}
				else if (workIndex == 6)
				{
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_001");
				}
				else  if (workIndex == 7)
				{
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_004");
				}
				else if (workIndex == 9)
				{
					transform.Find("uGUI/Canvas/CharacterCenter").gameObject.GetComponent<Image>().sprite = ResourceDownloadManager.GetNPCSpriteFromAssetBundle("navi_Owl_l_001");
				}
				transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText4[workIndex];

				// Each shown line starts its matching cue from IntroductionVoice4.
				criManagerComponent.PlayVOICE(IntroductionVoice4[workIndex]);
			}
			else
			{
				sceneStateInitialize(7);
			}

			break;

		case 7:
			// The first tap in state 7 sends the create request. Row and deck arithmetic follows
			// the avatarPartsID rule, for example male face 0 sends {1, 3, 63} and deck 0.
			if (selectedStarterDeckID == -1)
			{
				StartCoroutine(sceneControllerComponent.StartConnectingScene());
				int partsIndex = selectedSex * 12 + selectedAvatarPartsID;
				// This is the only request that creates the account here. The deck id sent is
				// selectedStarterDeckID + 1 = 0, and the field is then set to 0 so later taps in
				// this state take the else branch instead of sending again. On success the
				// callback moves the scene to state 8; on failure it sets the field back to -1.
				httpConnectionManagerComponent.PlayerCreateConnection(new HttpConnectionManager.ConnectOnComplete(PlayerCreateConnectionCallBack),
					inputPlayerName, new int[]{ selectedSex + 1, avatarPartsID[partsIndex, 0], avatarPartsID[partsIndex, 1] }, selectedStarterDeckID + 1, NotificationController.GetDeviceToken());
				selectedStarterDeckID = 0;
			}
			else
			{
				// Reached only after the request went out. The scene advances only if the
				// DeckSelect/Button object is active at that moment.
				workIndex = 1;
				if (transform.Find("uGUI/Canvas/DeckSelect/Button").gameObject.activeSelf)
				{
					sceneStateInitialize(sceneState + 1);
				}
			}

			break;

		case 8:
			if (workIndex < IntroductionText5.Length)
			{
				transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText5[workIndex];
			}
			else
			{
				// Sets the duel that SceneCardMenu is expected to start. TutorialState was already
				// saved as 8 when this state opened.
				gameManagerComponent.StoryEncountDuelBG = "haikei_001";
				gameManagerComponent.StoryEncountNpcID = 17;
				gameManagerComponent.isNetworkBattle = false;
				sceneControllerComponent.SetNextSceneName("SceneCardMenu");
			}

			break;

		case 9:
			if (workIndex < IntroductionText6.Length)
			{
				transform.Find("uGUI/Canvas/Introduction01/TextBox/Text").gameObject.GetComponent<Text>().text = IntroductionText6[workIndex];
				criManagerComponent.PlayVOICE(IntroductionVoice6[workIndex]);
			}
			else
			{
				// Ending the tutorial stores state 10, turns the header and footer buttons on, and
				// asks for SceneMyPage; this runs only when sceneControllerComponent is present.
				if (sceneControllerComponent != null)
				{
					criManagerComponent.PlaySE("story_dive");
					sceneState++;
					PlayerPrefs.SetInt("TutorialState", sceneState);
					mainFrameComponent.SetHeaderFooterButtonEnable(true);
					sceneControllerComponent.SetNextSceneName("SceneMyPage");
				}
			}
			break;
		}
	}

	//プレイヤー名入力
	public void InputTextPlayerName()
	{
		// Reads the label child of the input field rather than the InputField component itself.
		inputPlayerName = transform.Find("uGUI/Canvas/PlayerCreate/03/InputField/Text").gameObject.GetComponent<Text>().text;

		// A non-empty name goes to the server for a name check, with the connecting screen shown
		// until the callback ends it.
		if (inputPlayerName != null && 0 < inputPlayerName.Length)
		{
			StartCoroutine(sceneControllerComponent.StartConnectingScene());
			httpConnectionManagerComponent.PlayerNameCheckConnection(new HttpConnectionManager.ConnectOnComplete(PlayerNameCheckConnectionCallBack), inputPlayerName);
		}
		else
		{
			// An empty field removes the OK highlight, and the empty inputPlayerName makes
			// ButtonActionOK show the same prompt.
			mainFrameComponent.OpenGeneralPurposeWindow("確認", "名前を入力してください。", false, true, false, false, null);
			okButton03.gameObject.transform.Find("Image").gameObject.GetComponent<StoryButtonAnimation>().ChangeActive(false);
			okButton03.gameObject.transform.Find("Image").gameObject.SetActive(false);
		}
	}

	//プレイヤー名の重複チェック終了
	public void PlayerNameCheckConnectionCallBack()
	{
		if (httpConnectionManagerComponent.IsConnectionSuccess())
		{
			// The highlight on OK returns only when the request succeeded and the server returned
			// SUCCESS.
			if (httpConnectionManagerComponent.GetResultCode() == (int)ResultCode.SUCCESS)
			{
				okButton03.gameObject.transform.Find("Image").gameObject.SetActive(true);
				okButton03.gameObject.transform.Find("Image").gameObject.GetComponent<StoryButtonAnimation>().ChangeActive(true);
			}
			else
			{
				// Clearing the name on either failure path makes ButtonActionOK refuse to continue
				// until a new name passes the check.
				inputPlayerName = string.Empty;
				okButton03.gameObject.transform.Find("Image").gameObject.GetComponent<StoryButtonAnimation>().ChangeActive(false);
				okButton03.gameObject.transform.Find("Image").gameObject.SetActive(false);
			}
		}
		else
		{
			inputPlayerName = string.Empty;
			okButton03.gameObject.transform.Find("Image").gameObject.GetComponent<StoryButtonAnimation>().ChangeActive(false);
			okButton03.gameObject.transform.Find("Image").gameObject.SetActive(false);
		}

		// Runs on every path, closing the connecting screen opened by InputTextPlayerName.
		StartCoroutine(sceneControllerComponent.EndConnectingScene());
	}

	//性別選択（男）
	public void ButtonActionMale()
	{
		criManagerComponent.PlaySE("menu_kettei2");

		// Tapping the sex that is already chosen only plays the sound. A real switch runs
		// sub-state 3 for 1 second, with input disabled until Update re-enables it.
		if (selectedSex != 0)
		{
			playerCreateTimer = 1.0f;
			playerCreateState = 3;
			maleButton.gameObject.GetComponent<Image>().sprite = ButtonMaleSprite[1];
			femaleButton.gameObject.GetComponent<Image>().sprite = ButtonFemaleSprite[0];
			maleButton.SetAnimation(0);
			femaleButton.SetAnimation(1);
			// The Animation on the Avatar folder moves the two avatars; the icons are animated
			// separately by Update.
			transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar").GetComponent<Animation>().Play("AvatarAnimation01");

			okButton01.GetComponent<Button>().interactable = false;
			maleButton.GetComponent<Button>().interactable = false;
			femaleButton.GetComponent<Button>().interactable = false;
		}
		// Set after the check above, which needs the old value to detect a change.
		selectedSex = 0;
	}

	//性別選択（女）
	public void ButtonActionFemale()
	{
		criManagerComponent.PlaySE("menu_kettei2");

		if (selectedSex != 1)
		{
			playerCreateTimer = 1.0f;
			playerCreateState = 4;
			maleButton.gameObject.GetComponent<Image>().sprite = ButtonMaleSprite[0];
			femaleButton.gameObject.GetComponent<Image>().sprite = ButtonFemaleSprite[1];
			maleButton.SetAnimation(1);
			femaleButton.SetAnimation(0);
			transform.Find("uGUI/Canvas/PlayerCreate/01/Avatar").GetComponent<Animation>().Play("AvatarAnimation02");

			okButton01.GetComponent<Button>().interactable = false;
			maleButton.GetComponent<Button>().interactable = false;
			femaleButton.GetComponent<Button>().interactable = false;
		}
		selectedSex = 1;
	}

	//シーンを1つ進める
	public void ButtonActionNext()
	{
		criManagerComponent.PlaySE("menu_kettei");

		// From state 1 the next state is face selection, whose setup reads selectedSex to show
		// only the matching face set.
		if (sceneState == 1 && selectedSex == -1)
		{
			mainFrameComponent.OpenGeneralPurposeWindow("確認", "アバターの性別を選んでください。", false, true, false, false, null);
		}
		else
		{
			sceneStateInitialize(sceneState + 1);
		}
	}

	//アバターの顔選択（男）
	public void ButtonActionMaleFace(int index)
	{
		criManagerComponent.PlaySE("menu_kettei2");

		// Stores the 0-based index; button images are 1-based, so index 0 loads charaset2_man1.
		selectedAvatarPartsID = index;
		for (int i = 0; i < 12; i++)
		{
			// Every face is reset to 0.8 scale and its normal sprite, then only the tapped one is
			// enlarged and given its "_ok" sprite, so just one face looks chosen at a time.
			avatarFace[selectedSex][i].gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
			avatarFace[selectedSex][i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/03_Tutorial/charaset2_man" + (i + 1));
		}
		avatarFace[selectedSex][index].gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		avatarFace[selectedSex][index].GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/03_Tutorial/charaset2_man" + (selectedAvatarPartsID + 1) + "_ok");

		// Turns on the OK highlight now that state 2 can continue.
		okButton02.gameObject.transform.Find("Image").gameObject.SetActive(true);
		okButton02.gameObject.transform.Find("Image").gameObject.GetComponent<StoryButtonAnimation>().ChangeActive(true);
	}

	//アバターの顔選択（女）
	public void ButtonActionFemaleFace(int index)
	{
		criManagerComponent.PlaySE("menu_kettei2");

		// Same flow as ButtonActionMaleFace with the female sprite names; the row is still picked
		// by selectedSex.
		selectedAvatarPartsID = index;
		for (int i = 0; i < 12; i++)
		{
			avatarFace[selectedSex][i].gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
			avatarFace[selectedSex][i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/03_Tutorial/charaset2_weman" + (i + 1));
		}
		avatarFace[selectedSex][index].gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		avatarFace[selectedSex][index].GetComponent<Image>().sprite = Resources.Load<Sprite>("Graphics/03_Tutorial/charaset2_weman" + (selectedAvatarPartsID + 1) + "_ok");

		okButton02.gameObject.transform.Find("Image").gameObject.SetActive(true);
		okButton02.gameObject.transform.Find("Image").gameObject.GetComponent<StoryButtonAnimation>().ChangeActive(true);
	}

	//ボタンの「OK」を押した時の挙動
	public void ButtonActionOK()
	{
		criManagerComponent.PlaySE("menu_kettei");

		if (sceneState == 2)
		{
			// In state 2 a face must be chosen first.
			if (selectedAvatarPartsID == -1)
			{
				mainFrameComponent.OpenGeneralPurposeWindow("確認", "アバターを選んでください。", false, true, false, false, null);
			}
			else
			{
				sceneStateInitialize(sceneState + 1);
			}
		}
		else
		{
			// Every other state is treated as the name step. An empty or missing name is refused,
			// and the label is read only to choose between the length message and the empty
			// message.
			if (inputPlayerName == null || inputPlayerName == String.Empty || inputPlayerName.Length == 0)
			{
				string displayedName = transform.Find("uGUI/Canvas/PlayerCreate/03/InputField/Text").gameObject.GetComponent<Text>().text;
				// Over 10 characters gets its own message; for example, an 11-character label
				// shows the length message.
				if (displayedName != null && 10 < displayedName.Length)
				{
					mainFrameComponent.OpenGeneralPurposeWindow("確認", "文字数がオーバーしています。\n10文字以内で名前を入力してください。", false, true, false, false, null);	
				}
				else
				{
					mainFrameComponent.OpenGeneralPurposeWindow("確認", "名前を入力してください。", false, true, false, false, null);
				}
			}
			else
			{
				// Starts the exit animations for all name-entry elements; Update then waits 2.5
				// seconds in sub-state 3 before opening state 4.
				transform.Find("uGUI/Canvas/PlayerCreate/03/Base").GetComponent<MoveAnimationController>().SetAnimation(0);
				transform.Find("uGUI/Canvas/PlayerCreate/03/Bar").GetComponent<MoveAnimationController>().SetAnimation(0);
				transform.Find("uGUI/Canvas/PlayerCreate/03/Title").GetComponent<MoveAnimationController>().SetAnimation(1);
				transform.Find("uGUI/Canvas/PlayerCreate/03/Text01").GetComponent<MoveAnimationController>().SetAnimation(1);
				transform.Find("uGUI/Canvas/PlayerCreate/03/InputField").GetComponent<MoveAnimationController>().SetAnimation(1);
				transform.Find("uGUI/Canvas/PlayerCreate/03/Text02").GetComponent<MoveAnimationController>().SetAnimation(1);
				transform.Find("uGUI/Canvas/PlayerCreate/03/Text03").GetComponent<MoveAnimationController>().SetAnimation(1);
				transform.Find("uGUI/Canvas/PlayerCreate/03/ButtonReset").GetComponent<MoveAnimationController>().SetAnimation(1);
				transform.Find("uGUI/Canvas/PlayerCreate/03/ButtonOK").GetComponent<MoveAnimationController>().SetAnimation(1);

				playerCreateState = 3;
				playerCreateTimer = 2.50f;
			}
		}
	}

	//ボタンの「RESET」を押した時の挙動
	public void ButtonActionReset()
	{
		criManagerComponent.PlaySE("menu_kettei2");

		// Goes back to sex selection, which rebuilds that panel from scratch; the name and the
		// chosen face stay in their fields until later states replace them.
		sceneStateInitialize(1);
	}

	//アカウント作成確定
	public void ButtonActionAccept()
	{
		criManagerComponent.PlaySE("menu_kettei");

		StartCoroutine(sceneControllerComponent.StartConnectingScene());
		// Same request as the first tap in state 7, but it sends the current selectedStarterDeckID
		// + 1 and does not change that field.
		int partsIndex = selectedSex * 12 + selectedAvatarPartsID;
		httpConnectionManagerComponent.PlayerCreateConnection(new HttpConnectionManager.ConnectOnComplete(PlayerCreateConnectionCallBack),
			inputPlayerName, new int[]{ selectedSex + 1, avatarPartsID[partsIndex, 0], avatarPartsID[partsIndex, 1] }, selectedStarterDeckID + 1, NotificationController.GetDeviceToken());
	}

	//アカウント作成完了
	public void PlayerCreateConnectionCallBack()
	{
		// Success moves to the next state, which in state 7 is state 8.
		if (	(httpConnectionManagerComponent.IsConnectionSuccess())
			&&	(httpConnectionManagerComponent.GetResultCode() == (int)ResultCode.SUCCESS)
			)
		{
			sceneStateInitialize(sceneState + 1);
			// Sets the header values again after state 8's setup has already set them.
			mainFrameComponent.SetPlayerName(gameManagerComponent.player_name);
			mainFrameComponent.SetPlayerTitle(gameManagerComponent.title_uniq_id);
		}
		else if (sceneState == 7)
		{
			// Clearing the deck field in state 7 lets the next tap send the create request again.
			selectedStarterDeckID = -1;
		}

		// Closes the connecting screen on both outcomes.
		StartCoroutine(sceneControllerComponent.EndConnectingScene());
	}

	//フッターの「戻る」ボタンを押した際の挙動
	public override void ButtonActionBack()
	{
		// Only state 3 reacts to the footer back button, returning to sex selection through the
		// same path as the Reset button.
		switch (sceneState)
		{
		case 3:
			ButtonActionReset();
			break;

		default:
			break;
		}
	}

	//シーンがアクティブになったら実行する処理
	public override void SceneEnable()
	{
		base.SceneEnable();
	}

	//シーンが非アクティブになったら実行する処理
	public override void SceneDisable()
	{
		base.SceneDisable();
	}
}
