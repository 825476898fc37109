using UnityEngine;

/// <summary>
/// A short bolt stretched between two transforms. It keeps the last position of an end that is
/// destroyed (the shot that made the jump usually dies at once).
/// </summary>
public class LightningEffect : MonoBehaviour
{
	private const string LIGHTNING_PREFAB = "Prefabs/FX/LightningBolt";
	private const float LIFE_TIME = 0.2f;

	private Transform fromTrans;
	private Transform toTrans;
	private Vector3 vFrom;
	private Vector3 vTo;

	public static void DoShock(Transform from, Transform to)
	{
		GameObject bolt = (GameObject)Instantiate(Resources.Load(LIGHTNING_PREFAB));
		LightningEffect effect = bolt.AddComponent<LightningEffect>();
		effect.fromTrans = from;
		effect.toTrans = to;
		effect.vFrom = from.position;
		effect.vTo = to.position;
		effect.Stretch();
		bolt.AddComponent<DestroySelfInXSecs>().TimeToDestroySelf = LIFE_TIME;
	}

	void Update()
	{
		Stretch();
	}

	/// <summary>
	/// Lies along the line between the two ends, x scaled to its length; the width changes at random
	/// every frame so the bolt flickers.
	/// </summary>
	private void Stretch()
	{
		if (fromTrans)
			vFrom = fromTrans.position;
		if (toTrans)
			vTo = toTrans.position;

		Vector3 vLine = vTo - vFrom;
		transform.position = (vFrom + vTo) / 2f;
		transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(vLine.y, vLine.x) * Mathf.Rad2Deg);
		transform.localScale = new Vector3(vLine.magnitude, Random.Range(0.5f, 1.5f), 1f);
	}
}
