/// <summary>
/// Lists kinds numbered 0 to 3, with COIN_GACHA_NORMAL jumping to 10.
/// </summary>
public enum GachaType
{
	NONE,
	DUEL,
	EVOLUTE_ITEM_EXCHANGE,
	AVATAR_SHOP,
	COIN_GACHA_NORMAL = 10
}
