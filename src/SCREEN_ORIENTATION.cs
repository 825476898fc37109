/// <summary>
/// Two orientations plus NONE, which is zero and so the default.
/// </summary>
public enum SCREEN_ORIENTATION
{
	NONE,
	PORTRAIT,
	LANDSCAPE
}
