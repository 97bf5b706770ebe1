/// <summary>
/// Data record holding a KyoukaPoint value alongside a rarity and two boolean flags.
/// </summary>
public class KyoukaPointMasterData
{
	public int Rare;

	public bool IsEvolution;

	public bool IsParallel;

	public int KyoukaPoint;
}
