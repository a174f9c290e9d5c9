/// <summary>
/// PAUSE is 0, the type the pause dispatchers are also given as a bare 0.
/// </summary>
public enum AutoGameTypes
{
	PAUSE = 0
}
