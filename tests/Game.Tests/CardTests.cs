/*
 * Drives the card screens from boot through scripted player runs. Each test builds a command
 * script from chained navigation constants, starts the program with a seed, then checks what its
 * `screen` commands printed. ToCardTop extends StartTests.ToMyPage, and ToPowerUp, ToDeckEdit and
 * ToAlbum extend ToCardTop, so every script starts from the same boot path. Has checks the whole
 * output. Last and the "> screen" splits narrow an assertion to the state after a given step.
 */
using Xunit;

/// <summary>
/// From the start: the deck overview, card power-up, deck edit and the card album, and the
/// rules they rest on (level cap, points held, SP ability text by level, deck name check, auto build, swaps, where back goes, long press).
/// </summary>
public class CardTests
{
	/// <summary>
	/// Taps the card button, waits (limit 20) for SceneCardTop, then runs 1 so the scene settles
	/// before the next command is typed.
	/// </summary>
	const string ToCardTop = StartTests.ToMyPage + "tap /MainFrame ButtonActionCard\nuntil SceneCardTop 20\nrun 1\n";
	const string ToPowerUp = ToCardTop + "tap /SceneCardTop OnClick_card_levelup\nuntil SceneCardLevelUp 20\nrun 1\n";
	/// <summary>
	/// Deck edit waits for SceneCardLevelUp, the same scene as power-up, so the Canvas, Card and
	/// Slot1 paths serve both.
	/// </summary>
	const string ToDeckEdit = ToCardTop + "tap /SceneCardTop OnClick_deck_edit\nuntil SceneCardLevelUp 20\nrun 1\n";
	const string ToAlbum = ToCardTop + "tap /SceneCardTop OnClick_album\nuntil SceneCardAlbum 20\nrun 1\n";
	/// <summary>
	/// Canvas and Detail are object path prefixes under SceneCardLevelUp that the touch constants
	/// below are built from.
	/// </summary>
	const string Canvas = "/SceneCardLevelUp/uGUI/Canvas/";
	const string Detail = Canvas + "CardDetail/";
	/// <summary>Touches card N of the list (append N and an optional hold).</summary>
	const string Card = "touch " + Canvas + "CardSelect/cardSelectBack/cardScroll/Viewport/Content/selectCard";
	/// <summary>Holds the finger on the point button (append the seconds).</summary>
	const string Plus = "touch " + Detail + "point_base/point_plus ";
	/// <summary>
	/// Touches the confirm button, then runs 2 before anything else is typed, so the next screen
	/// dump comes after the spend.
	/// </summary>
	const string Ok = "touch " + Detail + "point_base/point_ok\nrun 2\n";
	/// <summary>
	/// Touching a list card and then this slot puts the chosen card into slot 1, as the swap and
	/// rename tests expect.
	/// </summary>
	const string Slot1 = "touch /SceneCardLevelUp/card_unit1\n";
	const string Back = "tap /SceneCardLevelUp OnClick_back\n";
	const string Album = "/SceneCardAlbum/";

	/// <summary>What the last `screen` of the run printed.</summary>
	static string Last(PlayerRun run)
	{
		// LastIndexOf returns -1 when no screen was printed, and Substring then throws, so every
		// caller's script must end with a `screen` command.
		return run.Output.Substring(run.Output.LastIndexOf("scenes: "));
	}

	[Fact]
	public void CardTopShowsDecksOneToFiveInTurn()
	{
		// Deck 1 is shown first and one right arrow gives deck 2. The two left arrows then go from
		// deck 2 past deck 1 to deck 5, so the arrows wrap around the five decks.
		PlayerRun run = PlayerRun.Start(ToCardTop + "screen\ntap /SceneCardTop OnClick_right_arrow\nrun 1\nscreen\n" +
			"tap /SceneCardTop OnClick_left_arrow\ntap /SceneCardTop OnClick_left_arrow\nrun 1\nscreen\n", "player").Ok()
			.Has("/SceneCardTop/deck_name: スターター").Has("/SceneCardTop/unit_card1: [U0001m]").Has("/SceneCardTop/sp_card: [S0001m]")
			.Has("/SceneCardTop/deck_name: デッキ2").Has("/SceneCardTop/unit_card4: [U0006m]").Has("/SceneCardTop/sp_card: [S0002m]");
		// Has matches anywhere in the output, so only Last proves that the dump after the two left
		// taps shows deck 5.
		Assert.Contains("/SceneCardTop/deck_name: デッキ5", Last(run));
	}

	[Fact]
	public void PowerUpSpendsPointsOnAUnitAndAnSpCardAndRaisesTheirLevels()
	{
		// Holds plus for 1.2 seconds on unit card 0 (use_point 200), confirms, then does the same
		// on SP card 0. The "player" seed holds 500 points: 500 − 200 leaves 300 after the first
		// confirm and 100 after the second.
		PlayerRun run = PlayerRun.Start(ToPowerUp + Card + "0\n" + Plus + "1.2\nscreen\n" + Ok + "screen\n"
			+ "touch " + Canvas + "select_sp\n" + Card + "0\nscreen\n" + Plus + "1.2\n" + Ok + "screen\n", "player").Ok()
			.Has(Detail + "point_base/point/use_point: 200").Has(Detail + "hp/Add/num_2digits/DisplayImage1: [NumberSprite1]");
		// Text before the first dump lands at index 0, so screens[1] to screens[4] are the four
		// dumps in script order. screens[2] follows the first confirm, and screens[3] shows the SP
		// card just selected.
		string[] screens = run.Output.Split("> screen");
		Assert.Contains(Detail + "levelBack/Text: 2", screens[2]);
		Assert.Contains(Detail + "hp/Text: 321", screens[2]);
		Assert.Contains(Detail + "point_base/exp/next: 次のレベルまであと500", screens[2]);
		Assert.Contains(Detail + "point_base/point/have_point: 300", screens[2]);
		// The SP card is still at level 1 before any points go in, and its ability text carries
		// that level.
		Assert.Contains(Detail + "point_base/abilityText/Text: 敵に炎のダメージを与える。（Lv.1）", screens[3]);
		Assert.Contains(Detail + "cardNo/Text: S0001", screens[4]);
		Assert.Contains(Detail + "levelBack/Text: 2", screens[4]);
		Assert.Contains(Detail + "point_base/abilityText/Text: 敵に炎のダメージを与える。（Lv.2）", screens[4]);
		Assert.Contains(Detail + "point_base/point/have_point: 100", screens[4]);
	}

	[Fact]
	public void PointsStopAtTheLevelCap()
	{
		// On the "points" seed a 30-second hold stops at use_point 46200, the cost up to level 10.
		// After the confirm, a further 2-second hold adds nothing (use_point 0). The 3800 left
		// means the seed held 50000.
		PlayerRun run = PlayerRun.Start(ToPowerUp + Card + "0\n" + Plus + "30\nscreen\n" + Ok + Plus + "2\nscreen\n", "points").Ok()
			.Has(Detail + "point_base/point/use_point: 46200");
		string after = Last(run);
		Assert.Contains(Detail + "levelBack/Text: 10", after);
		Assert.Contains(Detail + "point_base/point/use_point: 0", after);
		Assert.Contains(Detail + "point_base/point/have_point: 3800", after);
	}

	[Fact]
	public void NoMorePointsThanHeldCanBeSpent()
	{
		// A 10-second hold can only gather the 500 points the "player" seed holds. After the
		// confirm, have_point is 0 and the point_ok button is gone, so the last Ok touch prints
		// "no object".
		PlayerRun run = PlayerRun.Start(ToPowerUp + Card + "0\n" + Plus + "10\nscreen\n" + Ok + "screen\n" + Plus + "1\n" + Ok, "player")
			.Has(Detail + "point_base/point/use_point: 500").Has("no object " + Detail + "point_base/point_ok");
		string after = Last(run);
		Assert.Contains(Detail + "levelBack/Text: 2", after);
		Assert.Contains(Detail + "point_base/point/have_point: 0", after);
	}

	[Fact]
	public void LongPressOnACardOpensItsDetailUntilClosed()
	{
		// The detail view instantiated under CanvasCardDetail for the held card.
		const string Popup = "/SceneCardLevelUp/uGUI/CanvasCardDetail/card_detail/UnitDetail(Clone)";
		// "2 1.2" holds list card 2 for 1.2 seconds. The popup opens at Lv.1, and after
		// ButtonActionClose the last dump no longer lists its path.
		PlayerRun run = PlayerRun.Start(ToPowerUp + Card + "2 1.2\nscreen\ntap " + Popup + " ButtonActionClose\nrun 1\nscreen\n", "player").Ok()
			.Has(Popup + "/cardName/Text: 陽光の騎士 ヒカル").Has(Popup + "/levelBack/Text: Lv.1");
		Assert.DoesNotContain(Popup, Last(run));
	}

	[Fact]
	public void DeckEditSwapsRenamesSavesAndGoesBackToCardTop()
	{
		// Touches list card 4 and then slot 1, types a new name, sends it for checking, and goes
		// back until SceneCardTop.
		PlayerRun run = PlayerRun.Start(ToDeckEdit + Card + "4\n" + Slot1 + "type /SceneCardLevelUp/deck_name_input 新デッキ\n" +
			"tap /SceneCardLevelUp checkDeckName\nrun 1\n" + Back + "until SceneCardTop 20\n", "player").Ok();
		// Again restarts the program on the same install, so the deck name and slot 1 must come
		// back saved rather than held in memory.
		string top = Last(run.Again(StartTests.ToMyPageAgain + "tap /MainFrame ButtonActionCard\nuntil SceneCardTop 20\nrun 1\nscreen\n").Ok());
		Assert.Contains("/SceneCardTop/deck_name: 新デッキ", top);
		Assert.Contains("/SceneCardTop/unit_card1: [U0005m]", top);
	}

	[Fact]
	public void ACardAlreadyInTheDeckSwapsPlacesSoNoneIsTwice()
	{
		// List card 1 is U0002, already in slot 2. Placing it in slot 1 swaps it with U0001
		// instead of putting it in the deck twice.
		string deck = Last(PlayerRun.Start(ToDeckEdit + Card + "1\n" + Slot1 + "screen\n", "player").Ok());
		Assert.Contains("/SceneCardLevelUp/card_unit1: [U0002m]", deck);
		Assert.Contains("/SceneCardLevelUp/card_unit2: [U0001m]", deck);
	}

	[Fact]
	public void DeckNameTheServerRefusesIsNotKept()
	{
		// The server refuses this name and a communication error window appears. After Retry, the
		// input field shows the deck's old name again.
		PlayerRun run = PlayerRun.Start(ToDeckEdit + "type /SceneCardLevelUp/deck_name_input バカデッキ\ntap /SceneCardLevelUp checkDeckName\nrun 2\nscreen\n" +
			"tap " + StartTests.LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nrun 1\nscreen\n", "player").Ok()
			.Has(StartTests.LoadingWindow + "Title: 通信エラー");
		Assert.Contains("/SceneCardLevelUp/deck_name_input/Text: スターター", Last(run));
	}

	[Fact]
	public void AutoBuildAfterItsConfirmTakesTheServersDeck()
	{
		// Auto build first asks for confirmation. After YES, slots 1 to 4 hold the server's order:
		// U0003, U0006, U0005, U0001.
		string deck = Last(PlayerRun.Start(ToDeckEdit + "tap /SceneCardLevelUp OnClick_DeckAuto\nrun 1\n" +
			"tap " + StartTests.Window + "ButtonGeneralPurposeWindowYES ButtonAction\nrun 2\nscreen\n", "player").Ok());
		Assert.Contains("/SceneCardLevelUp/card_unit1: [U0003m]", deck);
		Assert.Contains("/SceneCardLevelUp/card_unit2: [U0006m]", deck);
		Assert.Contains("/SceneCardLevelUp/card_unit3: [U0005m]", deck);
		Assert.Contains("/SceneCardLevelUp/card_unit4: [U0001m]", deck);
	}

	[Fact]
	public void BackReturnsToTheCardMenuOrMyPageItCameFrom()
	{
		// Opens deck edit twice. From the duel card menu, Back returns to SceneCardMenu; from the
		// main frame's deck button, Back returns to SceneMyPage. Apart from the waits, only exit
		// code 0 is checked.
		PlayerRun.Start(StartTests.ToMyPage + "tap /MainFrame ButtonActionMenuDuel\nuntil SceneCardMenu 30\nrun 1\ntap /SceneCardMenu ButtonActionDeckChange\n" +
			"until SceneCardLevelUp 20\nrun 1\n" + Back + "until SceneCardMenu 30\nrun 1\ntap /MainFrame ButtonActionMenuDeck\nuntil SceneCardLevelUp 20\nrun 1\n" +
			Back + "until SceneMyPage 30\n", "player").Ok();
	}

	[Fact]
	public void AlbumShowsPagesOfNineOwnedCardsBrightAndATouchOpensTheDetail()
	{
		// The "all" category shows page 1 of 2: owned cards plain, unowned ones tinted 0.5 grey
		// (U0007). Twelve cards in pages of nine leave three on page 2, so card_image4 is absent
		// there and card1 opens the tenth card, U0010.
		PlayerRun run = PlayerRun.Start(ToAlbum + "touch " + Album + "uGUI/Canvas/album_menu/all\nscreen\ntap /SceneCardAlbum OnClick_right\n" +
			"touch " + Album + "uGUI/Canvas/AlbumPage/card1\nrun 1\nscreen\n", "player").Ok()
			.Has(Album + "album_page: 1 / 2").Has(Album + "card_image6: [U0006m]").Has(Album + "card_image7: [U0007m tint 0.5,0.5,0.5]");
		string page = Last(run);
		Assert.Contains(Album + "album_page: 2 / 2", page);
		Assert.Contains(Album + "card_image3: [U0012m tint 0.5,0.5,0.5]", page);
		Assert.DoesNotContain(Album + "card_image4:", page);
		Assert.Contains(Album + "uGUI/CanvasCardDetail/card_detail/UnitDetail(Clone)/cardNo/Text: U0010", page);
	}

	[Fact]
	public void AlbumCategoryOfTheMasterDataListsItsSpCards()
	{
		// Menu entry 2 is the SP card category. Card 3 (S0003) is not owned and is tinted, yet
		// touching it still opens its SP detail.
		string page = Last(PlayerRun.Start(ToAlbum + "touch " + Album + "uGUI/Canvas/album_menu/ScrollView/Viewport/Content/albumMenu2\n" +
			"touch " + Album + "uGUI/Canvas/AlbumPage/select_sp\ntouch " + Album + "uGUI/Canvas/AlbumPage/card3\nrun 1\nscreen\n", "player").Ok());
		Assert.Contains(Album + "album_title: SPカード", page);
		Assert.Contains(Album + "card_image2: [S0002m]", page);
		Assert.Contains(Album + "card_image3: [S0003m tint 0.5,0.5,0.5]", page);
		Assert.Contains(Album + "uGUI/CanvasCardDetail/card_detail/SPCardDetail(Clone)/cardNo/Text: S0003", page);
	}
}
