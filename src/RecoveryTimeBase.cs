/// <summary>回復に必要な時間基準</summary>
public enum RecoveryTimeBase
{
	RAID = 60,
	/// <summary>
	/// SOUL_CARD_FREE, at 600, is ten times RAID, at 60.
	/// </summary>
	SOUL_CARD_FREE = 600
}
