/// <summary>
/// Lists login bonus kinds numbered 0 to 3, with NONE as the default.
/// </summary>
public enum LoginBonusType
{
	NONE,
	NORMAL,
	BEGINNER,
	CAMPAIGN
}
