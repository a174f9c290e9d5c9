public enum Difficulty
{
	EASY
}
