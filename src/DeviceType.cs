/// <summary>端末種別</summary>
public enum DeviceType
{
	NONE,
	IOS,
	ANDROID,
	/// <summary>
	/// CURRENT has the same value 2 as ANDROID, so the two compare equal.
	/// </summary>
	CURRENT = 2
}
