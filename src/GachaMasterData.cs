/// <summary>
/// Data record holding a gacha ID with its title and text.
/// </summary>
public class GachaMasterData
{
	public int GachaID = 0;

	public string GachaTitle;

	public string GachaText;
}
