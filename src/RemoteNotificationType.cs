/// <summary>
/// Values are distinct powers of two, so Badge, Sound and Alert combine bitwise.
/// </summary>
public enum RemoteNotificationType
{
	None = 0,
	Badge = 1,
	Sound = 2,
	Alert = 4
}
