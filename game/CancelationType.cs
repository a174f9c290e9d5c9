/// <summary>
/// BUFFERED moves wait for the end of the hit window; INSTANT ones switch at once.
/// </summary>
public enum CancelationType
{
	BUFFERED,
	INSTANT
}
