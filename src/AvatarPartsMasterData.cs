/// <summary>
/// Data record for one avatar part, with public fields whose numeric values start at 0 until
/// assigned.
/// </summary>
public class AvatarPartsMasterData
{
	public int PartsTypeID = 0;

	public long PartsID = 0L;

	public string PartsName;

	public int EquippedSex = 0;

	public int EquippedPlace = 0;

	public int PartsColor = 0;

	public int OuterFlag = 0;

	public int UnderFlag = 0;

	public int AddDefense = 0;
}
