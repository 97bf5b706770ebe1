/// <summary>アバター基本パーツ一覧</summary>
public enum PlayerCreateAvatarPartsIdListIndex
{
	GENDER,
	FACE,
	/// <summary>
	/// GENDER, FACE and HAIR take the values 0, 1 and 2, in that order.
	/// </summary>
	HAIR
}
