/// <summary>経験値の種類</summary>
public enum ExpType
{
	NONE,
	PLAYER = 10,
	UNIT = 20,
	/// <summary>
	/// SP follows UNIT, so it takes the value 21.
	/// </summary>
	SP
}
