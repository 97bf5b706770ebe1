/*
 * Calls GameManager's loaders directly on its shared instance with inline XML, then reads the
 * filled lists back.
 */
using Xunit;

/// <summary>
/// Master data XML read into GameManager's lists by its loaders.
/// </summary>
public class MasterDataTests
{
	[Fact]
	public void LoadersFillListsFromXml()
	{
		GameManager gm = GameManager.Instance;
		gm.LoadUnitMasterData(
			"<UnitMasterData><UnitData><UnitID>7</UnitID><UnitName>Ash</UnitName><Rarity>3</Rarity><HP>120</HP>" +
			"<SpecialAttackID>1,2</SpecialAttackID><SpecialEfficacyParam>10:2,5</SpecialEfficacyParam>" +
			"<Category>1,2</Category><EvolutionFlag>○</EvolutionFlag><ParallelFlag>x</ParallelFlag></UnitData>" +
			"<UnitData><UnitID>8</UnitID><UnitName>Bo</UnitName><SpecialAttackID>3</SpecialAttackID>" +
			"<SpecialEfficacyParam>1</SpecialEfficacyParam><Category>4</Category></UnitData></UnitMasterData>");
		Assert.Equal(2, gm.UnitMasterDataList.Length);
		UnitMasterData ash = gm.UnitMasterDataList[0];
		Assert.Equal(7, ash.Identification);
		Assert.Equal("Ash", ash.Name);
		Assert.Equal(120, ash.HP);
		// SpecialEfficacyParam "10:2,5" splits on commas into entries and each entry on colons
		// into shorts, giving {10,2} and {5}.
		Assert.Equal(new short[] { 10, 2 }, ash.SpecialEfficacyParam[0]);
		Assert.Equal(new short[] { 5 }, ash.SpecialEfficacyParam[1]);
		// ○ reads as true and x as false. The second unit has no EvolutionFlag, which also gives
		// false.
		Assert.True(ash.IsEvolution);
		Assert.False(ash.IsParallel);
		Assert.False(gm.UnitMasterDataList[1].IsEvolution);

		gm.LoadItemMasterData("<r><ItemData><ItemID>3</ItemID><ItemName>Ticket</ItemName></ItemData></r>");
		Assert.Equal("Ticket", gm.ItemMasterDataList[0].ItemName);
		gm.LoadMissionMasterData("<r><MissionData><MissionID>2</MissionID><MissionText>Win</MissionText></MissionData></r>");
		Assert.Equal(2, gm.MissionMasterDataList[0].MissionID);
	}
}
