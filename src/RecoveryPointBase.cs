/// <summary>回復にかかる時間を計算するための基準値を返す種別</summary>
public enum RecoveryPointBase
{
	RAID = 1,
	/// <summary>
	/// Both members have the value 1, so a cast from 1 cannot tell them apart.
	/// </summary>
	SOUL_CARD_FREE = 1
}
