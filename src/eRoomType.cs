/// <summary>
/// noExit aliases undefined as zero; the other values are distinct, combinable bits.
/// </summary>
public enum eRoomType
{
	undefined = 0,
	noExit = undefined,
	fourWay = 1,
	threeDown = 2,
	threeUp = 4,
	tunnelWide = 8,
	barrier = 16
}
