/// <summary>
/// Numbers title condition keys in order, from NONE at 0 through MAX_HP at 1 to EVENT at 27.
/// </summary>
public enum TitleConditionKey
{
	NONE,
	MAX_HP,
	MAX_DAMAGE,
	USE_AP,
	MATCH,
	WIN,
	USE_BOOSTER,
	TOURNAMENT,
	LOGIN,
	LEVEL,
	ENHANCE,
	EVOLUTE,
	SYNTHETIC_BOOSTER,
	BUY_AVATAR,
	BUY_BOOSTER,
	USE_COIN,
	GET_TITLE,
	FRIEND,
	GET_CARD,
	GET_SKILL,
	GET_BGM,
	ATTR_WIN,
	RACE_USE,
	UC_LEVEL,
	SP_LEVEL,
	RANKING_WEEK,
	RANKING_MONTH,
	EVENT
}
