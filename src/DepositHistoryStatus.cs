/// <summary>
/// Names two states, with START as 0 and END as 1.
/// </summary>
public enum DepositHistoryStatus
{
	START,
	END
}
