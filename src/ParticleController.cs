using UnityEngine;

/// <summary>
/// Places one effect particle from Resources/Prefabs/FX/Particles, named by its type without the
/// leading 'e', and moves and spins it by the random values it was given.
/// </summary>
public class ParticleController : MonoBehaviour
{
	public enum eParticleType
	{
		eExplode
	}

	private const string PARTICLE_PATH = "Prefabs/FX/Particles/";
	private const float PARTICLE_LIFE = 1f;

	private Vector3 vVelocity;
	private float fAngularVelocity;

	/// <summary>
	/// Velocity is picked per axis between the two vectors, the z rotation between fMinRotation and
	/// fMaxRotation, the spin (degrees per second) between the two angular velocities. Unless bLoop,
	/// the particle is removed after PARTICLE_LIFE seconds.
	/// </summary>
	public static void PlaceParticle(eParticleType theType, Vector3 vPosition, Vector3 vMinVelocity, Vector3 vMaxVelocity,
		float fMinRotation, float fMaxRotation, float fMinAngularVelocity, float fMaxAngularVelocity, bool bLoop)
	{
		GameObject particle = (GameObject)Instantiate(Resources.Load(PARTICLE_PATH + theType.ToString().Substring(1)));
		particle.transform.position = vPosition;
		particle.transform.eulerAngles = new Vector3(0, 0, Random.Range(fMinRotation, fMaxRotation));

		ParticleController controller = particle.AddComponent<ParticleController>();
		controller.vVelocity = new Vector3(Random.Range(vMinVelocity.x, vMaxVelocity.x),
			Random.Range(vMinVelocity.y, vMaxVelocity.y), Random.Range(vMinVelocity.z, vMaxVelocity.z));
		controller.fAngularVelocity = Random.Range(fMinAngularVelocity, fMaxAngularVelocity);

		if (!bLoop)
			particle.AddComponent<DestroySelfInXSecs>().TimeToDestroySelf = PARTICLE_LIFE;
	}

	void Update()
	{
		transform.position += vVelocity * Time.deltaTime;
		transform.eulerAngles += new Vector3(0, 0, fAngularVelocity * Time.deltaTime);
	}
}
