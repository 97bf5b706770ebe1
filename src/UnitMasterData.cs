/*
 * Data record for one unit card, with stats, attack texts, attack IDs and parameter arrays,
 * categories, and album and release flags, all as public fields.
 */
using System;

public class UnitMasterData
{
	public int Identification;

	public string Name;

	public string SeriesName;

	public string SeriesNameKana;

	/// <summary>
	/// These sbyte fields hold -128 to 127, so a larger value needs a wider type.
	/// </summary>
	public sbyte Rarity = 0;

	public sbyte LevelupType = 0;

	public sbyte AttributeType = 0;

	public sbyte RaceType = 0;

	public sbyte AP = 0;

	/// <summary>
	/// Stats use short, which covers -32768 to 32767.
	/// </summary>
	public short HP = 0;

	public short FrontAttack = 0;

	public short RearAttack = 0;

	public short Speed = 0;

	public string SpecialAttackName;

	public string SpecialAttackText;

	public string NormalAttackLogText = null;

	public string SpecialAttackLogText = null;

	public string InductionLogText = null;

	public string FlavorText;

	public string IllustratorName;

	public string Version;

	public int[] SpecialAttackID;

	/// <summary>
	/// Jagged array whose inner rows may differ in length.
	/// </summary>
	public short[][] SpecialEfficacyParam;

	public short[] Category;

	public bool IsEvolution = false;

	public bool IsParallel = false;

	public int CardAlbumCategory;

	public bool IsRelease;

	public short SpecialEffectID = 0;

	public int NotAttackFlag = 0;
}
