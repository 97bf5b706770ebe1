/// <summary>
/// Data record for a title, holding its ID, name and acquisition conditions text.
/// </summary>
public class TitleMasterData
{
	public int TitleID = 0;

	public string TitleName;

	public string AcquisitionConditions;
}
