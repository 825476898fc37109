/// <summary>
/// Values are explicit and out of order: LandscapeLeft is 4, LandscapeRight 3.
/// </summary>
public enum UIInterfaceOrientation
{
	Portrait = 1,
	PortraitUpsideDown = 2,
	LandscapeLeft = 4,
	LandscapeRight = 3
}
