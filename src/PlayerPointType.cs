/// <summary>
/// Numbers point kinds in groups of ten, so EVOLUTE is 31 and SOUL_CARD_PAID is 41.
/// </summary>
public enum PlayerPointType
{
	NONE,
	MONEY = 10,
	RAID = 22,
	ENHANCE = 30,
	EVOLUTE,
	SOUL_CARD_FREE = 40,
	SOUL_CARD_PAID
}
