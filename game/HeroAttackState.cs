/// <summary>
/// Where an attack's frame stands against its hit window.
/// </summary>
public enum HeroAttackState
{
	PRE_HIT,
	HIT,
	POST_HIT
}
