/*
 * Plays the story, profile and ranking screens from boot and checks the screen dumps. The
 * "progress" seed has cleared chapters and opens the story menu with a review request, which
 * ToStoryReviewed answers. The "player" seed starts at the first paragraph. Order and absence are
 * checked on the raw output with IndexOf and DoesNotContain, which is how the unlock order and the
 * chosen story branch are confirmed.
 */
using Xunit;

/// <summary>
/// From the start: story chapters, paragraphs and playback, profile, ranking; with the
/// paragraph unlock order and the script's branches they rest on.
/// </summary>
public class StoryProfileTests
{
	/// <summary>
	/// Path to the paragraph buttons of the chapter detail list; the paragraph name and a method
	/// are appended.
	/// </summary>
	const string Content = "/SceneStoryDetailMenu/uGUI/SubCanvas/Window/ScrollView/Viewport/Content/";
	const string ToStory = StartTests.ToMyPage + "tap /MainFrame ButtonActionStory\nuntil SceneStoryMenu 30\nrun 2\n";
	/// <summary>
	/// Seed "progress": the story menu opens with the review request, answered "no".
	/// </summary>
	const string ToStoryReviewed = ToStory + "tap " + StartTests.Window + "ButtonGeneralPurposeWindowReviewNO ButtonAction\nrun 1\n";
	/// <summary>
	/// Also reused after a story ends, since clearing a paragraph returns to the detail menu.
	/// </summary>
	const string Chapter = "until SceneStoryDetailMenu 30\nrun 2\n";
	const string FirstChapter = "tap /SceneStoryMenu/uGUI/SubCanvas/Window/ScrollView/Viewport/Content/ButtonChapter ButtonAction\n" + Chapter;
	/// <summary>
	/// Advances the story text by one tap.
	/// </summary>
	const string Tap = "tap /SceneStory TextWindowAction\nrun 1\n";
	/// <summary>
	/// Unlike the other constants, this one does not start at boot, so it must follow a ToMyPage or
	/// ToMyPageAgain prefix.
	/// </summary>
	const string ToProfile = "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuProfile\nuntil SceneProfile 30\nrun 1\n";
	const string ToRanking = StartTests.ToMyPage + "tap /MainFrame ButtonActionMenu\ntap /MainFrame ButtonActionMenuRanking\nuntil SceneRankingMenu 30\nrun 1\n";

	[Fact]
	public void StoryMenuShowsChaptersWithClearStateAndReviewRequest()
	{
		// Answering YES to the review request is expected to open a store address.
		PlayerRun.Start(ToStory + "screen\ntap " + StartTests.Window + "ButtonGeneralPurposeWindowReviewYES ButtonAction\n", "progress").Ok()
			.Has("Content/ButtonChapter: [clearChapterOFF]").Has("ButtonChapter/Title: 第1章 はじまりの街").Has("ButtonChapter/Title: 第2章 氷の塔")
			.Has("MessageBG/CharaMessage: 塔の上で待っているわ").Has("Window/Title: レビューのお願い").Has("OpenURL: market://details?id=");
	}

	[Fact]
	public void DuelParagraphShowsLineupAndStartsStoryDuel()
	{
		// Opens the duel paragraph's lineup and closes it with Escape, then taps the paragraph
		// itself to reach the card menu with its mission title.
		PlayerRun.Start(ToStoryReviewed + FirstChapter + "screen\n" +
			"tap " + Content + "ButtonDuelParagraph_1 ButtonDuelParagraphLineup.ButtonAction\nkey Escape\n" +
			"tap " + Content + "ButtonDuelParagraph_1 ButtonAction\nuntil SceneCardMenu 30\nscreen\n", "progress").Ok()
			.Has("ButtonFirstParagraph_2/Title: 港の噂").Has("ButtonDuelParagraph_2/Mission: HPを100以上残して勝利せよ\\nSPカードを使って勝利せよ")
			.Has("ButtonDuelParagraph_1/Rank: [RankSprite2]").Has("/web/soul/npc/1")
			.Has("/SceneCardMenu/battle_player_avatar: [tsubaki_s_001]").Has("/SceneCardMenu/battle_player_title: 10ターン以内に勝利せよ");
	}

	[Fact]
	public void StoryPlaysLineByLineWithPlayerNameAndClearOpensNextParagraph()
	{
		// After one Tap the second line is shown. Three more Taps end the paragraph, and Chapter
		// waits for the detail menu again.
		PlayerRun run = PlayerRun.Start(ToStory + FirstChapter +
			"tap " + Content + "ButtonFirstParagraph_1 ButtonAction\nuntil SceneStory 30\nrun 1\nscreen\n" + Tap + "screen\n" + Tap + Tap + Tap + Chapter + "screen\n", "player").Ok()
			.Has("PageText: ようやく目覚めたか、テスター。").Has("NameBG/Text: オウル").Has("PageText: ここは巨大仮想都市 Tokyo Area Zero。")
			.Has("ButtonFirstParagraph_1: [clearParagraphFirstOFF]").Has("ButtonDuelParagraph_1/Title: 最初の挑戦者");
		// The lines must appear in script order.
		Assert.True(run.Output.IndexOf("目覚めたか") < run.Output.IndexOf("Tokyo Area Zero"), run.Output);
		// Clearing the first paragraph unlocks the duel paragraph but not paragraph 2.
		Assert.DoesNotContain("ButtonFirstParagraph_2", run.Output);
		// The "player" seed gets no review request.
		Assert.DoesNotContain("レビューのお願い", run.Output);
	}

	[Fact]
	public void StoryEndReturnsToChapterListWithChapterReward()
	{
		// Opens chapter 2 directly. Two Taps finish its paragraph and return to the story menu
		// with the chapter reward dialog.
		PlayerRun.Start(ToStoryReviewed + "tap /SceneStoryMenu ReceiveButtonAction ButtonChapter 2\n" + Chapter +
			"tap " + Content + "ButtonFirstParagraph_1 ButtonAction\nuntil SceneStory 30\nrun 1\nscreen\n" + Tap + Tap + "until SceneStoryMenu 30\nrun 2\nscreen\n", "progress").Ok()
			.Has("PageText: ようこそ、テスター。").Has("Window/Title: クリア報酬").Has("Window/Message: チャプター2クリア報酬");
	}

	[Fact]
	public void StorySelectPlaysOnlyTheChosenBranch()
	{
		// SelectTextAction 1 picks the second choice, "引き返す".
		PlayerRun run = PlayerRun.Start(ToStoryReviewed + FirstChapter +
			"tap " + Content + "ButtonFirstParagraph_2 ButtonAction\nuntil SceneStory 30\nrun 1\n" + Tap + "screen\ntap /SceneStory SelectTextAction 1\nrun 1\nscreen\n" + Tap + "screen\n", "progress").Ok()
			.Has("SelectButton_0/Text: 通してもらう").Has("SelectButton_1/Text: 引き返す").Has("PageText: 賢明な判断じゃな。").Has("PageText: どのみち避けては通れぬ相手じゃ。");
		// The line of the other branch must never be played.
		Assert.DoesNotContain("度胸だけは認めてやる", run.Output);
	}

	[Fact]
	public void ProfileNameTitleAndSkillAreShownAgainAfterRestart()
	{
		// Name, title and skill are each set, and each set is followed by run 2.
		PlayerRun run = PlayerRun.Start(StartTests.ToMyPage + ToProfile + "tap /SceneProfile OnClick_name_change\ntype /SceneProfile/input_name ユウキ\ntap /SceneProfile OnClick_name_ok\nrun 2\n" +
			"tap /SceneProfile OnClick_title_change\ntap /SceneProfile OnClick_title_list\ntap /SceneProfile/ScrollView/Viewport/title_scroll_content/title_parts1/set_button\nrun 2\n" +
			"tap /SceneProfile OnClick_skill_change\ntap /SceneProfile OnClick_skill_list 1\ntap /SceneProfile/ScrollView/Viewport/skill_scroll_content/skill_parts1/set_button\nrun 2\n", "player").Ok();
		// Again reruns on the same install, so ToMyPageAgain skips the download; all three values
		// must come back, and the header name too.
		run.Again(StartTests.ToMyPageAgain + ToProfile + "screen\n").Ok()
			.Has("/SceneProfile/player_name: ユウキ").Has("/SceneProfile/player_title: ソウルの探求者").Has("/SceneProfile/skill_name2: ソウルガード Lv.1")
			.Has("Header/PlayerName: ユウキ");
	}

	[Fact]
	public void ProfileRefusesANameTheServerRefuses()
	{
		PlayerRun run = PlayerRun.Start(StartTests.ToMyPage + ToProfile + "tap /SceneProfile OnClick_name_change\ntype /SceneProfile/input_name バカ太郎\ntap /SceneProfile OnClick_name_ok\nrun 2\nscreen\n" +
			"tap " + StartTests.LoadingWindow + "ButtonGeneralPurposeWindowRetry ButtonAction\nrun 1\nscreen\n", "player").Ok()
			.Has("Window/Title: 通信エラー");
		// Only output from the first mention of the Retry button onward is checked, so the name
		// must still read the old one after the refusal.
		string after = run.Output.Substring(run.Output.IndexOf("ButtonGeneralPurposeWindowRetry"));
		Assert.Contains("/SceneProfile/player_name: テスター", after);
	}

	[Fact]
	public void RankingShowsMyRankScoreTopListAndRewardPage()
	{
		// Opens yesterday's, this week's, the top 100 and the reward views in turn. Each view's
		// numbers are checked against the "progress" seed.
		PlayerRun.Start(ToRanking + "screen\ntap /SceneRankingMenu OnClick_last_button\nrun 1\nscreen\ntap /SceneRankingMenu OnClick_week_button\nrun 1\nscreen\n" +
			"tap /SceneRankingMenu OnClick_top100_button\nrun 1\nscreen\ntap /SceneRankingMenu OnClick_reward_button\n", "progress").Ok()
			.Has("/SceneRankingMenu/rank_text: 2位").Has("/SceneRankingMenu/score_text: 4000").Has("/SceneRankingMenu/diff_score_text: 200")
			.Has("/SceneRankingMenu/rank_text: 3位 [昨日]").Has("/SceneRankingMenu/score_text2: ( 3000 + ")
			.Has("Content/rankingPlayer0/name_text: アキラ").Has("/web/ranking/reward/2");
	}
}
