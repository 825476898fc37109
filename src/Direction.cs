/// <summary>
/// Four directions; left is zero, so it is the default value.
/// </summary>
public enum Direction
{
	left,
	up,
	right,
	down
}
