/// <summary>
/// Lists event kinds numbered 0 to 4, with OTHER set apart at 999.
/// </summary>
public enum Event_Type
{
	NONE,
	DUEL,
	CARD,
	GACHA,
	SHOP,
	OTHER = 999
}
