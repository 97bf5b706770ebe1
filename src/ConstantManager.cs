/// <summary>
/// Kinds shared by the screens and the server protocol.
/// </summary>
public static class ConstantManager
{
	/// <summary>
	/// battle_kind of the battle start and execute requests, as GameManager.BattleKind holds it
	/// (1 free duel, 2 story duel, 5 tutorial duel).
	/// </summary>
	public enum BattleKind
	{
		STORY = 2
	}

	/// <summary>
	/// The deck argument of the story duel's battle start; the other battle starts pass 1.
	/// </summary>
	public enum NetWorkSplitBattleKind
	{
		MAIN = 1
	}

	/// <summary>
	/// Story category, as GameManager.SelectStoryCategoryID holds it; the scenario bundles are
	/// scenario_m_c, scenario_c_c and scenario_e_c in this order.
	/// </summary>
	public enum ScenarioCategory
	{
		STORY = 1,
		CHARACTER = 2,
		EVENT = 3
	}

	/// <summary>
	/// asset_type of the rewards and presents the server lists; the common icons are named
	/// asset_icon_ plus the type.
	/// </summary>
	public enum MpAssetType
	{
		CARDVIEW = 10,
		SPCARDVIEW = 11,
		CHARASKIN = 12,
		FRAME = 20,
		COUNT = 31,
		SPCOUNT = 40,
		ITEM = 50
	}
}
