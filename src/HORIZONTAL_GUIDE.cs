/// <summary>
/// Horizontal alignment choices; NONE is zero and so the default.
/// </summary>
public enum HORIZONTAL_GUIDE
{
	NONE,
	LEFT,
	CENTER,
	RIGHT
}
