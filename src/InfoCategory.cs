/// <summary>
/// Lists categories, with EVENT as 1 and OTHER set apart at 999.
/// </summary>
public enum InfoCategory
{
	NONE,
	EVENT,
	OTHER = 999
}
