/// <summary>
/// Marks a deck flag, with NOT_MAIN as 0 and MAIN as 1.
/// </summary>
public enum MainDeck
{
	NOT_MAIN,
	MAIN
}
