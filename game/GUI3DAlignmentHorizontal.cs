/// <summary>
/// The screen edge a 3D GUI element is placed from.
/// </summary>
public enum GUI3DAlignmentHorizontal
{
	LEFT,
	MIDDLE,
	RIGHT
}
