/// <summary>
/// The menu sounds GUIUpdate plays.
/// </summary>
public enum MenuAudios
{
	MOUSE_OVER,
	PAUSE_GAME,
	CLICK,
	CHARACTER_SELECTION,
	BUTTON,
	ARROWS
}
