/// <summary>
/// Card screen values.
/// </summary>
public class CardMenuData
{
	/// <summary>
	/// The screen SceneCardLevelUp goes back to, as GameManager.SceneCardLevelUpBackScene holds
	/// it; any other value goes back to SceneMyPage.
	/// </summary>
	public static class SCENE_TYPE
	{
		public const int CARD_TOP = 1;

		public const int CARD_MENU = 2;
	}
}
