/// <summary>
/// Lists level-up kinds numbered 0 to 4, with NONE as the default.
/// </summary>
public enum LevelUpType
{
	NONE,
	ALMIGHTY,
	FRONT,
	REAR,
	SPECIAL
}
