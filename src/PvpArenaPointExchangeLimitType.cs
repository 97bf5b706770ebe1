/// <summary>対人戦アリーナ交換制限種別</summary>
public enum PvpArenaPointExchangeLimitType
{
	NONE,
	/// <summary>
	/// TWICE_PER_DAY is set to 1 explicitly, with NONE at 0.
	/// </summary>
	TWICE_PER_DAY = 1
}
