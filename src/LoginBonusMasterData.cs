/// <summary>
/// Data record for a login bonus, holding its ID, type ID and title.
/// </summary>
public class LoginBonusMasterData
{
	public int LoginBonusID = 0;

	public int LoginBonusTypeID = 0;

	public string LoginBonusTitle;
}
