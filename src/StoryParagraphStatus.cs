/// <summary>
/// Lists paragraph states numbered 0 to 3, with NONE as the default.
/// </summary>
public enum StoryParagraphStatus
{
	NONE,
	STANDBY,
	AVAILABLE,
	CLEAR
}
