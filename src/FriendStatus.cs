/// <summary>
/// Lists four friend states numbered 0 to 3, with NONE as the default.
/// </summary>
public enum FriendStatus
{
	NONE,
	REQUEST,
	RECEIVE,
	FRIEND
}
