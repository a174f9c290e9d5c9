/// <summary>
/// HELP windows are opened in play and have close buttons; INSTRUCTIONS is the menu's.
/// </summary>
public enum WindowSection
{
	HELP,
	INSTRUCTIONS
}
