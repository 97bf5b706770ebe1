/// <summary>
/// Chapter type of the story map bundles (map_m_, map_c_, map_e_), the same numbers as
/// StoryChapterType.
/// </summary>
public enum e_chapterType
{
	nomal = 1,
	union = 2,
	extra = 3
}
