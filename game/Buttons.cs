/// <summary>
/// Lower-cased, the names are the input buttons ("attack_1").
/// </summary>
public enum Buttons
{
	ATTACK_1,
	ATTACK_2,
	FIRE_ATTACK,
	JUMP
}
