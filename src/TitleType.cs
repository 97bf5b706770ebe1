/// <summary>
/// Lists title kinds, with NONE as 0 and PLAYER as 1.
/// </summary>
public enum TitleType
{
	NONE,
	PLAYER
}
