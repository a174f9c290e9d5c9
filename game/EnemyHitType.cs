/// <summary>
/// REGULAR is what Hero.Damage checks and NORMAL what the attacks send: one kind under two names.
/// </summary>
public enum EnemyHitType
{
	NORMAL,
	REGULAR = NORMAL,
	CHARGER
}
