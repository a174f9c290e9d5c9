/// <summary>
/// The type that the pause and unpause dispatchers' listeners and events are given.
/// </summary>
public enum AutoGameTypes
{
	PAUSE = 0
}
