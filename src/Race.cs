/// <summary>所属勢力</summary>
public enum Race
{
	/// <summary>
	/// There is no NONE member, so the default value 0 means GOD.
	/// </summary>
	GOD,
	HOLY_BEAST,
	FAIRY,
	DEMON,
	HERO,
	BEAST
}
