/// <summary>
/// Lists states numbered 0 to 2, with NONE as the default.
/// </summary>
public enum SoulStatus
{
	NONE,
	APPEARED,
	RECEIVED
}
