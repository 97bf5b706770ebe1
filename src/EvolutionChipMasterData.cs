/// <summary>
/// Data record tying a chip to a base card ID and an evolution card ID.
/// </summary>
public class EvolutionChipMasterData
{
	public int Identification = 0;

	public string Name;

	public int BaseCardIdentification = 0;

	public int EvolutionCardIdentification = 0;
}
