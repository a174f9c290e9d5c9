/// <summary>
/// INTRO shows the menu, so it is first: the inspector default opens on the menu.
/// </summary>
public enum GameStates
{
	INTRO,
	IN_GAME,
	END
}
