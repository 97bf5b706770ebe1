/// <summary>
/// Data record holding a home navi message, its NPC, and condition and priority values.
/// </summary>
public class HomeNaviMasterData
{
	public int HomeNaviID = 0;

	public string HomeNaviMessage;

	public string HomeNaviNPC;

	public int HomeNaviConditions = 0;

	public int HomeNaviPriority = 0;
}
