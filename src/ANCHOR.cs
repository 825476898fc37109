/// <summary>
/// Nine grid positions plus NONE, which is zero and so the default.
/// </summary>
public enum ANCHOR
{
	NONE,
	TOP_LEFT,
	TOP_CENTER,
	TOP_RIGHT,
	MIDDLE_LEFT,
	MIDDLE_CENTER,
	MIDDLE_RIGHT,
	BOTTOM_LEFT,
	BOTTOM_CENTER,
	BOTTOM_RIGHT
}
