/// <summary>
/// Lists chapter kinds numbered 0 to 3, with NONE as the default.
/// </summary>
public enum StoryChapterType
{
	NONE,
	NORMAL,
	CHARACTER,
	EVENT
}
