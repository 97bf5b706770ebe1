/// <summary>レアリティ</summary>
public enum Rarity
{
	NONE,
	COMMON = 10,
	UNCOMMON = 20,
	RARE = 30,
	S_RARE = 40,
	/// <summary>
	/// Rarities rise in steps of ten from COMMON at 10 to U_RARE at 50.
	/// </summary>
	U_RARE = 50
}
