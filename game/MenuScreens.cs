/// <summary>
/// The menu screens, in the order they are visited.
/// </summary>
public enum MenuScreens
{
	INICIAL,
	HISTORY,
	SELECT_CHARACTER,
	INSTRUCTIONS_1
}
