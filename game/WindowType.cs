/// <summary>
/// CONTROLS is 0 and so the default; COMBOS is 1.
/// </summary>
public enum WindowType
{
	CONTROLS,
	COMBOS
}
