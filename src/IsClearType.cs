/// <summary>
/// is_cleared of a story section record (1 when cleared).
/// </summary>
public enum IsClearType
{
	IS_NOT_CLEAR = 0
}
