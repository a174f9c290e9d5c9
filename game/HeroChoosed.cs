/// <summary>
/// SUPERBOY is 0 and heroes[0]; AQUALAD is 1 and heroes[1].
/// </summary>
public enum HeroChoosed
{
	SUPERBOY = 0,
	AQUALAD = 1
}
