/// <summary>
/// What an enemy means to do; each maps to one EnemyBehavior, attacks aside.
/// </summary>
public enum EnemyActions
{
	CHASE,
	SURROUND,
	ATTACK,
	HIT,
	DEAD,
	WANDER,
	WAIT,
	GO_OUT,
	ARRIVE,
	IDLE,
	CHARGER,
	CHARGER_HIT,
	STUN,
	TAUNT,
	FOOT_STOMP,
	JUMP_SMASH,
	SLAP,
	PUNCH_SEQUENCE,
	FALL_A,
	FALL_B,
	PUNCH_A,
	PUNCH_C,
	SMASH_A,
	SMASH_B
}
