/// <summary>
/// The combo letters; NULL is an empty slot.
/// </summary>
public enum LetrasCombo
{
	Z,
	X,
	C,
	NULL
}
