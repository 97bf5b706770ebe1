/*
 * Runs the battle tutorial overlay, a character speech box that steps through blocks of scripted
 * messages. Every message index selects entries in parallel tables: text, voice cue, box height,
 * optional highlight target and highlight size. dispTutorial opens a block and shows its first
 * message. Each later tap in Update moves on to the next message, and the tap after the block's
 * last message hides the overlay and the highlight. The CRIManager voice player is looked up
 * lazily, because dispTutorial may run while this object is still inactive and Update is not yet
 * running.
 */
using System.Text;                  // StringBuilcer使用時に必要
using System.IO;                    // File.Exists使用時に必要
using UnityEngine;
using UnityEngine.UI;

///////////////////////////////////////////////////////////////////
//
///      バトルチュートリアルコントローラー
///
///     Ver1.00 11.26
//////////////////////////////////////////////////////////////////
public class BattleTutorialController : MonoBehaviour {
	/// <summary>
	/// After each message appears, taps are ignored for this many seconds, so a tap cannot skip a
	/// message the instant it is shown.
	/// </summary>
	private const float TOUCH_GUARD_TIME = 0.5f;

	// 視線誘導オブジェクト
	public GameObject lockOn;
	public LockonController lockOnController;
	public Image text_area_effect;
	public Image chara_effect;
	float effect_timer;
	float effect_alpha;
	
	// 各メッセージの開始終了ポイント
  	public Text message;
	/// <summary>
	/// This is the current index into the message and voice tables, kept within the range of the
	/// active block.
	/// </summary>
	public int message_id;
	/// <summary>
	/// This is a zero-based row of message_block, set from the one-based id given to dispTutorial.
	/// </summary>
	int tutorial_id;
	/// <summary>
	/// These targets are indexed by message id, so the array must cover every id that is reached. A
	/// null entry means no highlight for that message.
	/// </summary>
	public GameObject[] lockon_point;

	
	/// <summary>
	/// This counts down every frame without being clamped. Any value at or below zero allows the
	/// next tap.
	/// </summary>
	private float touch_guard_timer;
	
	// メッセージ内容
	private string[] battle_tutorial_message = {
		"さっそく対戦相手が現れたぞ",					//  0
		"この画面で対戦相手の情報、\nデュエルに使用するデッキ\nを確認することができるのだ",			//  1
		"「OK」を選んで\nデュエルをやってみるとよかろう",				//  2
		"ピリオドゼロは俗にいう\nスタミナとかはないからの\nデュエルを好きなだけ楽しむがよい",		//	3
		"さて、デュエル開始じゃな。\n勝負はここからはじまっておるぞ",	//	4
		"まずはカード選択フェイズじゃ。\nユニットカードを前衛と\n後衛にセットするのだ",			//  5
		"ユニットカードには、\n「前衛としての攻撃力」",		//	6
		"「後衛としての攻撃力」",						//  7
		"「たまったAP」\nが表示されておる",				//	8
		"前衛と後衛の組み合わせで攻撃力が\n高いものをセットしてみるがいい",					//  9
		"出したいカードを選んで\n置く場所をタップすれば\nカードをセットできるぞ",		// 10
		"ここには「速度」や\n「アビリティ効果」\nが表示されておる",	// 11
		"ふむ、そのカードを選んだか。\nなかなかいいセンスを\nしておるな",				// 12
		"次に後衛にもユニットカードを\nセットしてみるのだ",			// 13
		"ふむ、そのカードを選んだか。\nなかなかいいセンスを\nしておるな",				// 14
		"次に前衛にもユニットカードを\nセットしてみるのだ",			// 15
		"セットすると、ここに合計攻撃力と\n合計速度が表示されるぞ",	// 16
		"さぁ、いよいよ対戦相手へ\nアタックじゃ",								// 17
		"SPカードはまだ使えないぞ。\n毎ターン、1ずつチャージされ、\n必要チャージがたまることで使えるぞ。",		// 18
		"まずは先攻、後攻を\n速度判定で決めるんじゃ",					// 19
		"自分と相手の速度を比べて、\n高いほうが先攻になりやすい",		// 20
		"そして、大事なのが\n「クリティカルコア」だ！！",				// 21
		"先攻をとると、これが\n2個もらえるのだ",				// 22
		"「クリティカルコア」を\n集めると大ダメージをあたえる\nチャンスが増える",		// 23
		"なので、チャンスを狙って\nたくさん集めるようにするのが\n勝利のカギじゃ！",				// 24
		"次に属性ボーナスだ！",									// 25
		"このボーナスがつくと\nクリティカルコアが4つも\nもらえてしまう。チャンスじゃな",				// 26
		"どうすればボーナスがつくかだが…\n「相手より有利な属性カード」を\n出すだけだ！",		// 27
		"「火は木を焼きはらい」！\n「木は水を吸いとって」！\n「水は火を消してしまう」のだ！",		// 28
		"この属性だが、\n「前衛カードの属性」\nのみが反映される",		// 29
		"なので、相手のデッキ構成から、\n次のターンの前衛カードを\n決めるといいだろう",				// 30
		"今こそクリティカルコアを\n使うときじゃ！",								// 31
		"コアが輝けば、相手に大ダメージが\nはいるぞ！！",									// 32
		"さあ、運命に身をゆだね、\n画面タップでコアを砕くのじゃ！！",							// 33
		"ふむ、残念無念…。\nだが、クリティカルコアの\n数が多ければ多いほど",			// 34
		"コアが輝くチャンスが\nそのぶん増えていく。\nまたチャレンジするのだ！",					// 35
		"きたぞ！\nクリティカル大成功じゃ！！",							// 36
		"これで現在の攻撃力をベースに\n相手に大ダメージを\n与えられるぞ！",				// 37
		"気をつけろ。\n相手がクリティカルコアを\n使おうとしているようだな",									// 38
		"コアが輝くと大ダメージを\n受けてしまう。そうならない\nように祈るのだ",										// 39
		"あいたたた…\nダメージを受けてしまった\nようだな……",									// 40
		"ここに見えているHPが0になると\nデュエルに負けてしまうので\nしっかり注意しておくのだぞ",								// 41
		"こちらが相手のHPだ。\nここを0にすれば勝利する。\nがんばるのだぞ",							// 42
		"敵にダメージを与えたぞ！\nここのHPを0にすれば\n勝利することができるのじゃ",																// 43
		"だが、逆に自分のHPを\n0にされると負けてしまう。\n気をつけるのだぞ！",							// 44
		"これで先攻後攻、両者の攻撃が終了じゃ",							// 45
		"これを繰り返して、\n相手のHPを先に0にできれば\n勝つことができるぞ",						// 46
		"ターンが終わって\n「AP」アビリティポイントが\nたまったぞ",										// 47
		"APがたまる条件だが、\n「前衛後衛に出したカードは+1」",											// 48
		"「出していないカードは+2」\nもらえるんじゃ",															// 49
		"そして、APがカードの必要APを\n上回ると、アビリティが使える\nようになる",										// 50
		"前衛か後衛にセットしたカードは\n自動的にアビリティが発動するぞ",							// 51
		"次の戦闘時に強力なアビリティが\nサクレツするのじゃ！",									// 52
		"カード選択中に\n画面左下のMENUボタンで\n相手が使ったカードを",											// 53
		"見ることができるので、\n属性ボーナスゲットの参考に\nするといいだろう",							// 54
		"ふむ、SPカードが使用可能に\nなったようだな。\nセットしてみるといいだろう",								// 55
		"このSPカードだが、\n「1バトルに1回」しか使えない\n切り札なので注意するのだ",												// 56
		"おっと、アビリティが決まった\nようじゃな。これはカードごとに\nたくさんの効果がある",											// 57
		"なので、発動したらしっかり効果を確認\nしておくといいだろう",												// 58
		"ふむ、相手がSPカードを使ったな。\n効果発動を止めることはできないが、",										// 59
		"「SPカードの効果発動は\n1度しかない」\n以後の戦略はたてやすくなるぞ",										// 60
		"初デュエルおつかれさまじゃ",																	// 61
		"デュエルの内容に応じてスコアが\n加算され、ランキングに\n反映されていく",												// 62
		"ただ勝つだけではなく、\n「なるべくHPを減らさない」\n「早く相手を倒す」などの条件で、",			// 63
		"スコアはより高くなったりする。\nいろいろなデッキで\n試してみるのじゃ",															// 64
		"デュエルをすると、自分と\nカードに経験値がたまるのじゃ！\nたくさん戦いレベルアップせよ",	// 65
		"プレイヤーレベルが上がれば\n「プレイヤースキル」という\n特別なスキルを覚えるぞ",						// 66
		"おっ\nカードゲットのチャンスじゃ",																// 67
		"ソウルカードを使えば\nデュエル後にカードが必ず1枚\n手に入るのじゃ",												// 68
		"ソウルカードは時間が経てば\n使用回数が回復するぞ。\nどんどんカードを手に入れるのじゃ"									// 69
	};

	/// <summary>
	/// Each row holds the first and last message ids of one tutorial, both inclusive.
	/// dispTutorial(2) uses row 1, {4, 10}, so it shows messages 4 through 10.
	/// </summary>
	private int[,] message_block = {
		{0, 3},
		{4, 10},
		{11, 11},
		{12, 13},
		{14, 15},
		{16, 17},
		{18, 18},
		{19, 24},
		{25, 30},
		{31, 33},
		{34, 35},
		{36, 37},
		{38, 39},
		{40, 42},
		{43, 44},
		{45, 46},
		{47, 52},
		{53, 54},
		{55, 56},
		{57, 58},
		{59, 60},
		{61, 61},
		{62, 64},
		{65, 66},
		{67, 69}
	};

	// ボイスの再生リスト
	string[] voice_list = {"voice_e_001"
		, "voice_e_002"
		, "voice_e_003"
		, "voice_e_004"
		, "voice_e_005"
		, "voice_e_006"
		, "voice_e_007"
		, "voice_e_008"
		, "voice_e_009"
		, "voice_e_011"
		, "voice_e_012"
		, "voice_e_010"
		, "voice_e_013"
		, "voice_e_014b"
		, "voice_e_013"
		, "voice_e_014"
		, "voice_e_015"
		, "voice_e_016"
		, "voice_e_017"
		, "voice_e_018"
		, "voice_e_019"
		, "voice_e_020"
		, "voice_e_021"
		, "voice_e_022"
		, "voice_e_023"
		, "voice_e_024"
		, "voice_e_025"
		, "voice_e_026"
		, "voice_e_027"
		, "voice_e_028"
		, "voice_e_029"
		, "voice_e_030"
		, "voice_e_031"
		, "voice_e_032"
		, "voice_e_033"
		, "voice_e_034"
		, "voice_e_035"
		, "voice_e_036"
		, "voice_e_037"
		, "voice_e_038"
		, "voice_e_039"
		, "voice_e_040"
		, "voice_e_041"
		, "voice_e_042"
		, "voice_e_043"
		, "voice_e_044"
		, "voice_e_045"
		, "voice_e_046"
		, "voice_e_047"
		, "voice_e_048"
		, "voice_e_049"
		, "voice_e_050"
		, "voice_e_051"
		, "voice_e_052"
		, "voice_e_053"
		, "voice_e_054"
		, "voice_e_055"
		, "voice_e_056"
		, "voice_e_057"
		, "voice_e_058"
		, "voice_e_059"
		, "voice_e_060"
		, "voice_e_061"
		, "voice_e_062"
		, "voice_e_063"
		, "voice_e_064"
		, "voice_e_065"
		, "voice_e_066"
		, "voice_e_067"
		, "voice_e_068"};

	// キャラクター表情のリスト
	int[] face_id_list = {2		// 0
		, 2		// 1
		, 2		// 2
		, 2		// 3
		, 4		// 4
		, 1		// 5
		, 1		// 6
		, 1		// 7
		, 1		// 8
		, 1		// 9
		, 4		// 10
		, 2		// 11
		, 1		// 12
		, 4		// 13
		, 2		// 14
		, 1		// 15
		, 1		// 16
		, 1		// 17
		, 4		// 18
		, 2		// 19
		, 1		// 20
		, 4		// 21
		, 4		// 22
		, 1		// 23
		, 1		// 24
		, 2		// 25
		, 2		// 26
		, 1		// 27
		, 4		// 28
		, 1		// 29
		, 1		// 30
		, 4		// 31
		, 2		// 32
		, 4		// 33
		, 3		// 34
		, 2		// 35
		, 4		// 36
		, 2		// 37
		, 3		// 38
		, 3		// 39
		, 3		// 40
		, 3		// 41
		, 4		// 42
		, 2		// 43
		, 3		// 44
		, 1		// 45
		, 1		// 46
		, 2		// 47
		, 1		// 48
		, 1		// 49
		, 4		// 50
		, 2		// 51
		, 4		// 52
		, 1		// 53
		, 1		// 54
		, 1		// 55
		, 1		// 56
		, 4		// 57
		, 1		// 58
		, 1		// 59
		, 1		// 60
		, 1		// 61
		, 1		// 62
		, 1		// 63
		, 1		// 64
		, 1		// 65
		, 1		// 66
		, 1		// 67
		, 1		// 68
		, 1		// 69
	};

	// キャラクター座標のリスト
	float[] y_pos = {-152	// 0
		, -152		// 1
		, -50		// 2
		, -50		// 3
		, 154		// 4
		, 154		// 5
		, 154		// 6
		, 154		// 7
		, 154		// 8
		, 154		// 9
		, -322		// 10
		, 154		// 11
		, -322		// 12
		, -322		// 13
		, -322		// 14
		, -322		// 15
		, -50		// 16
		, -50		// 17
		, -322		// 18
		, -322		// 19
		, -322		// 20
		, -322		// 21
		, -322		// 22
		, -322		// 23
		, -322		// 24
		, -322		// 25
		, -322		// 26
		, -322		// 27
		, -322		// 28
		, 30		// 29
		, 30		// 30
		, 0			// 31
		, 0			// 32
		, 0			// 33
		, 0			// 34
		, 0			// 35
		, 0			// 36
		, 0			// 37
		, -322		// 38
		, -322		// 39
		, 0			// 40
		, 0			// 41
		, 0			// 42
		, 0			// 43
		, 0			// 44
		, 0			// 45
		, 0			// 46
		, -322		// 47
		, -322		// 48
		, 154		// 49
		, 154		// 50
		, 154		// 51
		, 154		// 52
		, 154		// 53
		, 154		// 54
		, 154		// 55
		, 154		// 56
		, -322		// 57
		, -322		// 58
		, -322		// 59
		, -322		// 60
		, 0			// 61
		, 0			// 62
		, 0			// 63
		, 0			// 64
		, -150		// 65
		, -150		// 66
		, 0			// 67
		, 0			// 68
		, 0			// 69
	};

	/// <summary>
	/// Width and height of the highlight for each message id. They are only used when lockon_point
	/// has a target for that id.
	/// </summary>
	float[,] lockon_size = {{0, 0}	// 0
		, {0, 0}		// 1
		, {360, 40}		// 2
		, {360, 40}		// 3
		, {0, 0}		// 4
		, {480, 140}		// 5
		, {70, 26}		// 6
		, {71, 26}		// 7
		, {70, 26}		// 8
		, {480, 40}		// 9
		, {360, 260}		// 10
		, {520, 190}		// 11
		, {0, 0}		// 12
		, {180, 240}		// 13
		, {0, 0}		// 14
		, {180, 240}		// 15
		, {240, 160}		// 16
		, {200, 100}		// 17
		, {0, 0}		// 18
		, {0, 0}		// 19
		, {600, 50}		// 20
		, {60, 60}		// 21
		, {60, 60}		// 22
		, {60, 60}		// 23
		, {60, 60}		// 24
		, {0, 0}		// 25
		, {0, 0}		// 26
		, {60, 60}		// 27
		, {0, 0}		// 28
		, {160, 240}		// 29
		, {0, 0}		// 30
		, {0, 0}		// 31
		, {0, 0}		// 32
		, {0, 0}		// 33
		, {0, 0}		// 34
		, {0, 0}		// 35
		, {0, 0}		// 36
		, {0, 0}		// 37
		, {0, 0}		// 38
		, {0, 0}		// 39
		, {0, 0}		// 40
		, {420, 26}		// 41
		, {421, 26}		// 42
		, {420, 26}		// 43
		, {421, 26}		// 44
		, {0, 0}		// 45
		, {420, 26}		// 46
		, {0, 0}		// 47
		, {360, 260}		// 48
		, {480, 120}		// 49
		, {0, 0}		// 50
		, {0, 0}		// 51
		, {0, 0}		// 52
		, {100, 30}		// 53
		, {0, 0}		// 54
		, {100, 120}		// 55
		, {0, 0}		// 56
		, {0, 0}		// 57
		, {0, 0}		// 58
		, {0, 0}		// 59
		, {0, 0}		// 60
		, {0, 0}		// 61
		, {0, 0}		// 62
		, {0, 0}		// 63
		, {0, 0}		// 64
		, {0, 0}		// 65
		, {0, 0}		// 66
		, {0, 0}		// 67
		, {0, 0}		// 68
		, {0, 0}		// 69
	};
		
	private CRIManager criManagerComponent;
	private bool isInitialized;

	private void initialize () {
		// The leading slash searches only for a root object named MainFrame. The voice player is
		// then taken from its children.
		criManagerComponent	= GameObject.Find ("/MainFrame").GetComponentInChildren<CRIManager>();
		isInitialized = true;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!isInitialized) {
			initialize();
		}

		// The guard timer runs down every frame, even before the first tap.
		touch_guard_timer -= Time.deltaTime;

		// マウス左ボタンが押された時の処理
		if ((0.0f >= touch_guard_timer) && (Input.GetMouseButtonUp(0))) {
			//音削除
			criManagerComponent.StopVOICE();
			// The voice is stopped before this check, so the tap that closes the tutorial also
			// cuts off the current voice. In block {4, 10}, a tap on message 10 deactivates the
			// overlay, and Update then stops running.
			if (message_id >= message_block[tutorial_id, 1]) {
				// チュートリアル終了
				this.gameObject.SetActive(false);
				lockOn.SetActive(false);
			} else {
				message_id++;

				// テキストの変更
				message.text = battle_tutorial_message[message_id];
			
				// ボイスの再生
				criManagerComponent.PlayVOICE(voice_list[message_id]);

				// 座標の変更
				transform.localPosition = new Vector3(transform.localPosition.x, y_pos[message_id], transform.localPosition.z);

				// 視線誘導
				if(lockon_point[message_id] != null) {
					// The highlight moves to the target's world position. setFocus runs only when
					// SetSize returns true.
					lockOn.transform.position = lockon_point[message_id].transform.position;
					if (lockOnController.SetSize(lockon_size[message_id,0], lockon_size[message_id,1])) {
						lockOnController.setFocus();
					}
					lockOn.SetActive(true);
				} else {
					// The highlight size is reset to zero as well as hidden, so the next
					// highlighted message starts from a zero size.
					lockOnController.SetSize(0, 0);
					lockOn.SetActive(false);
				}

				// Resetting the guard here means every message change, not only the first, gets
				// the same 0.5 s lockout.
				touch_guard_timer = TOUCH_GUARD_TIME;
			}
		}

		effect_timer += Time.deltaTime;
		// The alpha swings between 0 and 1 about every 1.57 s. For example, it is 0.5 at the start
		// and 1 near 0.39 s. The text box, the character and the highlight all pulse with the same
		// value.
		effect_alpha = 0.5f*Mathf.Sin (effect_timer*4.0f) + 0.5f;
		text_area_effect.color = new Color(1.0f, 1.0f, 1.0f, effect_alpha);
		chara_effect.color = new Color(1.0f, 1.0f, 1.0f, effect_alpha);
		lockOnController.SetEffectAlpha(effect_alpha);
	}

	public void dispTutorial(int id) {
		if (!isInitialized) {
			initialize();
		}

		// The id is one-based: 1 to 25 are valid, because message_block has 25 rows. Id 0 or 26
		// throws.
		tutorial_id = id - 1;
		// Each block starts at its first message, so calling this again restarts the block from
		// the beginning.
		message_id = message_block[tutorial_id, 0];

		// テキストの変更
		message.text = battle_tutorial_message[message_id];

		// ボイスの再生
		criManagerComponent.PlayVOICE(voice_list[message_id]);
			
		// 座標の変更
		transform.localPosition = new Vector3(transform.localPosition.x, y_pos[message_id], transform.localPosition.z);

		// 視線誘導
		if(lockon_point[message_id] != null) {
			lockOn.transform.position = lockon_point[message_id].transform.position;
			if (lockOnController.SetSize(lockon_size[message_id,0], lockon_size[message_id,1])) {
				lockOnController.setFocus();
			}
			lockOn.SetActive(true);
		} else {
			lockOnController.SetSize(0, 0);
			lockOn.SetActive(false);
		}

		// Activation comes last, after the text, position and highlight are set, so the first
		// visible frame already shows the new message.
		this.gameObject.SetActive(true);

		// This stops the tap that opened the tutorial from also moving it on.
		touch_guard_timer = TOUCH_GUARD_TIME;
	}
}
