/// <summary>
/// Values of the ranking records the server sends.
/// </summary>
public static class GameDefine
{
	/// <summary>
	/// ranking_period_type of a ranking record, the same numbers as RankingPeriodType.
	/// </summary>
	public enum RankingPeriodType
	{
		DAY = 1,
		WEEK = 2,
		MONTH = 3
	}

	/// <summary>
	/// The rank a record carries when the player has no rank in that period.
	/// </summary>
	public enum RankingHighScoreRankInvalidValue
	{
		NORANKING = 0
	}
}
