/// <summary>
/// Data record giving an NPC's ID, its HNName and a duel BGM string.
/// </summary>
public class NPCMasterData
{
	public int NPCID = 0;

	public string HNName;

	public string DuelBGM;
}
