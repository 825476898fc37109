/// <summary>
/// Four shield kinds; eProjectile is zero, so it is the default.
/// </summary>
public enum ShieldType
{
	eProjectile,
	eCollision,
	eFull,
	eKamikaze

}
