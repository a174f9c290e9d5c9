/// <summary>
/// NORMAL changes how the camera follows; CAMERA_POSITION moves it to a set place.
/// </summary>
public enum ForceFieldType
{
	NORMAL,
	CAMERA_POSITION
}
