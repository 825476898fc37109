/// <summary>
/// Vertical alignment choices; NONE is zero and so the default.
/// </summary>
public enum VERTICAL_GUIDE
{
	NONE,
	TOP,
	MIDDLE,
	BOTTOM
}
