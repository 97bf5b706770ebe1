/// <summary>
/// Data record holding a player skill's ID, name and text.
/// </summary>
public class PlayerSkillMasterData
{
	public int PlayerSkillID = 0;

	public string PlayerSkillName;

	public string PlayerSkillText;
}
