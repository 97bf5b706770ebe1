/// <summary>
/// An on/off option as PlayerPrefs keeps it (OptionLobiRec).
/// </summary>
public enum WhereEnum
{
	On = 1
}
