/// <summary>アイテム種別</summary>
public enum ItemType
{
	NONE,
	CONSUMABLE,
	GACHA,
	UNIT_ENHANCE = 10,
	/// <summary>
	/// UNIT_EVOLUTION, UNIT_LIMIT_BRAKE and SKILL_ENHANCE follow on as 11, 12 and 13, and EVENT
	/// becomes 101.
	/// </summary>
	UNIT_EVOLUTION,
	UNIT_LIMIT_BRAKE,
	SKILL_ENHANCE,
	SPECIAL = 100,
	EVENT
}
