/// <summary>
/// Data record mapping an item ID to its name; ItemID reads 0 until set.
/// </summary>
public class ItemMasterData
{
	public int ItemID;

	public string ItemName;
}
