/// <summary>
/// CATMULL_ROM is 0 and so the default; LINEAR is 1.
/// </summary>
public enum PathType
{
	CATMULL_ROM,
	LINEAR
}
