/// <summary>保持可能なデータ数カウンター</summary>
public enum MaxVariablesType
{
	NONE,
	UNIT = 10,
	/// <summary>
	/// SP follows UNIT, so it takes the value 11 and lies between 10 and 30.
	/// </summary>
	SP,
	FRIEND = 30,
	AVATAR_PARTS = 60
}
