using UnityEngine;

/// <summary>
/// Evo point.
/// </summary>
public class EvoPoint : MonoBehaviour
{
	int nNumToDrop;

	#region Init
	/// <summary>
	/// Init the specified numToDrop.
	/// </summary>
	/// <param name="numToDrop">Number to drop.</param>
	public void Init(int numToDrop)
	{
		nNumToDrop = numToDrop;
	}
	#endregion
	#region OnTriggerEnter
	void OnTriggerEnter(Collider collider)
	{
		PlayerDefender player = collider.GetComponent<PlayerDefender>();
		if (player)
		{
			// Sound
			Sound.PlaySound(Sound.eSoundID.eEvoPoint, 0.7f, false, Sound.eChannels.eFX);
			MissionManager.Instance.GiveEvolutionPoints(nNumToDrop);
			GuiListener.Instance.OpenGenericPopUpWindowMessage("You got 1 evo point!", GuiFormPopUp.eFormBG.Small, null);
			Destroy(gameObject, 0.1f);
		}
	}
	#endregion
}
