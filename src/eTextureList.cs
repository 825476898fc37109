/// <summary>
/// Unassigned is -1, so MAX follows it with the value 0.
/// </summary>
public enum eTextureList
{
	Unassigned = -1,
	MAX
}
