/// <summary>アイテム使用時の効果</summary>
public enum ItemEffectType
{
	NONE,
	RECOVERY,
	/// <summary>
	/// LOTTERY_ASSET follows RECOVERY and takes the value 2.
	/// </summary>
	LOTTERY_ASSET
}
