/*
 * Data record for one SP card, with identity, rarity, cost, texts, album category and release
 * flags.
 */
using System;

public class SPCardMasterData
{
	public int Identification;

	public string Name;

	public string NameKana;

	/// <summary>
	/// Rarity and NeedCP are sbyte, so they only hold -128 to 127.
	/// </summary>
	public sbyte Rarity = 0;

	public sbyte NeedCP = 0;

	public string SpecialAttackText;

	public string FlavorText;

	public string IllustratorName;

	public string Version;

	public bool IsEvolution = false;

	public bool IsParallel = false;

	public int CardAlbumCategory;

	public bool IsRelease;

	public int Priority = 0;
}
