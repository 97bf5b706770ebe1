/// <summary>
/// Data record for a booster, with IDs, text fields and array-valued attack data.
/// </summary>
public class BoosterMasterData
{
	public int Identification;

	public string Name;

	public string NameKana;

	public sbyte AttributeType = 0;

	public string BoosterText;

	public string BoosterLogText;

	public string FlavorText;

	public int[] SpecialAttackID;

	/// <summary>
	/// Jagged array whose inner short[] rows may differ in length; it stays null until assigned.
	/// </summary>
	public short[][] SpecialEfficacyParam = null;

	public short SpecialEffectID = 0;
}
