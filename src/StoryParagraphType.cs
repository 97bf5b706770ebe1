/// <summary>
/// Lists paragraph kinds numbered 0 to 2, with NONE as the default.
/// </summary>
public enum StoryParagraphType
{
	NONE,
	SCENARIO,
	BATTLE
}
