/// <summary>
/// Mission ID and its text, as read from the MissionData master XML.
/// </summary>
public class MissionMasterData
{
	public int MissionID;

	public string MissionText;
}
