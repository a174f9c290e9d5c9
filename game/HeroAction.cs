/// <summary>
/// What the hero is doing; each one except ATTACK and SPECIAL has its own HeroBehavior.
/// </summary>
public enum HeroAction
{
	IDLE,
	RUN,
	JUMP,
	IN_AIR,
	LAND,
	ATTACK,
	SPECIAL,
	EVADE,
	HIT,
	HIT_CHARGER,
	DEAD
}
