/// <summary>
/// EASY is the only value, so it is also the default.
/// </summary>
public enum Difficulty
{
	EASY
}
