/// <summary>
/// Holds flags where HasSymbolAndMatch (3) is HasSymbol (1) OR-ed with HasMatch (2).
/// </summary>
internal enum MatchState
{
	HasSymbol = 1,
	HasMatch,
	HasSymbolAndMatch
}
