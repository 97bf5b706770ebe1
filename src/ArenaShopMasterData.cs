/// <summary>
/// Data record pairing an arena shop item ID with its name and description.
/// </summary>
public class ArenaShopMasterData
{
	public int ArenaShopItemID = 0;

	public string ArenaShopItemName;

	public string ArenaShopItemDescription;
}
