/// <summary>
/// Data record for one SP card level's texts, whose three strings start null.
/// </summary>
public class SPCardLevelMasterData
{
	public int SPCardID = 0;

	public int SPCardLevel = 0;

	public string SPCardText = null;

	public string SPCardLogText1 = null;

	public string SPCardLogText2 = null;
}
