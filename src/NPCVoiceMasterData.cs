/// <summary>
/// Data record for an NPC's voice names, where VoiceName starts as 16 null slots.
/// </summary>
public class NPCVoiceMasterData
{
	public int NPCID = 0;

	public string NPCName;

	public string[] VoiceName = new string[16];
}
