namespace com.branevia.gui
{
	/// <summary>
	/// A nine-slice guide for stretching images; no object in the game slices yet, so it carries no
	/// values.
	/// </summary>
	public class RectGuide
	{
	}
}
