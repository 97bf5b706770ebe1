/// <summary>
/// Lists battle kinds numbered 0 to 2, with NONE as the default.
/// </summary>
public enum PvpBattleKind
{
	NONE,
	FREE,
	ROOM
}
