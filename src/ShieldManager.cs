/*
 * Owns the player's projectile, collision, kamikaze and full shields and the decal texture that
 * shows them. ToggleShield is the one switch: it sets health when turning a shield on, picks a
 * decal from the other active shields, schedules regeneration for the full and kamikaze shields
 * when they turn off, and plays a sound. ShieldsTakeDamage passes damage through the full shield
 * first, then through the projectile shield, or through the kamikaze or collision shield for
 * passive hits. Counters let full and kamikaze activations nest.
 */
using UnityEngine;

public class ShieldManager : MonoBehaviour
{
	/// <summary>
	/// Seconds a depleted full or kamikaze shield waits before turning back on.
	/// </summary>
	public const float FULL_SHIELD_DURATION = 60f;
	public const float KAMIKAZE_SHIELD_DURATION = 60f;
	public Renderer MyPlayerRenderer;
	public AvoidDamageShield projectileShield;
	public AvoidDamageShield collisionShield;
	public KamikazeShield kamikazeShield;
	public Texture projectileDecal;
	public Texture collisionDecal;
	public Texture bothDecal;
	public Texture originalDecal;
	/// <summary>
	/// Net activation requests: each shield turns off only when its count drops to 0 or below.
	/// </summary>
	int nFullShieldActivations = 0;
	int nKamikazeShieldActivations = 0;
	public ReduceDamageShield fullShield;

	public void Init(Renderer renderer)
	{
		MyPlayerRenderer = renderer;
		// Saves the renderer's starting decal so turning every shield off can restore it; this
		// must run before ToggleShield.
		originalDecal = MyPlayerRenderer.material.GetTexture("_Decal");
	}

	public void ToggleShield(ShieldType type, float fInfo, bool bOn)
	{
		Texture decalReplace = null;

		switch (type)
		{
			case ShieldType.eProjectile:
				if (bOn)
				{
					// fInfo becomes the hit count, so 3.7 gives 3.
					projectileShield.SetHealth((int)fInfo);
				}
				// The decal shows both shields when the other one stays active; turning this one
				// off falls back to the other shield's decal.
				if (collisionShield.bActive)
				{
					if (bOn)
					{
						decalReplace = bothDecal;
					}
					else
					{
						decalReplace = collisionDecal;
					}

				}
				else
				{
					if (bOn)
					{
						decalReplace = projectileDecal;
					}
					else
					{
						decalReplace = originalDecal;
					}

				}
				MyPlayerRenderer.material.SetTexture("_Decal", decalReplace);

				break;

			case ShieldType.eCollision:
				if (bOn)
				{
					collisionShield.SetHealth((int)fInfo);
				}
				if (projectileShield.bActive)
				{
					if (bOn)
					{
						decalReplace = bothDecal;
					}
					else
					{
						decalReplace = projectileDecal;
					}

				}
				else
				{
					if (bOn)
					{
						decalReplace = collisionDecal;
					}
					else
					{
						decalReplace = originalDecal;
					}

				}
				MyPlayerRenderer.material.SetTexture("_Decal", decalReplace);

				break;

			case ShieldType.eFull:
				// The full shield has no decal of its own and reuses the projectile and collision
				// textures.
				if (collisionShield.bActive)
				{
					if (bOn)
					{
						decalReplace = bothDecal;
					}
					else
					{
						decalReplace = collisionDecal;
					}

				}
				else
				{
					if (bOn)
					{
						decalReplace = projectileDecal;
					}
					else
					{
						decalReplace = originalDecal;
					}

				}
				MyPlayerRenderer.material.SetTexture("_Decal", decalReplace);
				if (bOn)
				{
					fullShield.SetHealth((int)fInfo);
				}
				else
				{
					// Regeneration calls ToggleShield on with 0 health. ReduceDamageShield still
					// halves the next hit, then drops below zero, turns off and schedules another
					// 60-second wait.
					InitRegenerateFullShield();
				} break;

			case ShieldType.eKamikaze:
				if (projectileShield.bActive)
				{
					if (bOn)
					{
						decalReplace = bothDecal;
					}
					else
					{
						decalReplace = projectileDecal;
					}

				}
				else
				{
					if (bOn)
					{
						decalReplace = collisionDecal;
					}
					else
					{
						decalReplace = originalDecal;
					}

				}
				MyPlayerRenderer.material.SetTexture("_Decal", decalReplace);
				if (bOn)
				{
					// KamikazeShield ignores health, so 1 is enough.
					kamikazeShield.SetHealth(1);
				}
				else
				{
					InitRegenerateKamikazeShield();
				}
				break;

			default:
			break;
		}

		// The on or off sound plays for any type, including ones the switch does not handle.
		if (bOn)
		{
			Sound.PlaySound(Sound.eSoundID.eShieldOn, 0.6f, false, Sound.eChannels.eFX);
		}
		else
		{
			Sound.PlaySound(Sound.eSoundID.eShieldOff, 0.7f, false, Sound.eChannels.eFX);
		}
	}

	public int ShieldsTakeDamage(int damage, bool bPassive)
	{
		//first, see if we have a full shield. full shield gets, no matter what it does
		if (fullShield.bActive)
		{
			// 9 damage becomes 4 here, and an active projectile shield then reduces that to 0.
			damage = fullShield.GetAffectedDamage(damage);
		}
		if (damage >= 0)
		{
			if (!bPassive)
			{
				damage = projectileShield.GetAffectedDamage(damage);
			}
			else
			{
				// The kamikaze shield takes priority over the collision shield for passive hits.
				if (kamikazeShield.bActive)
				{
					damage = kamikazeShield.GetAffectedDamage(damage);
				}
				else
				{
					damage = collisionShield.GetAffectedDamage(damage);
				}
			} //bPassive determines if it's a enemy projectile or a regular enemy touch.
		}
		return damage;
	}

	public int FullShieldTakeDamage(int damage)
	{
		// ReduceDamageShield returns the damage unchanged when inactive.
		damage = fullShield.GetAffectedDamage(damage);
		return damage;
	}

	public void ActivateFullShield(bool activate, float fInfo)
	{
		nFullShieldActivations += activate ? 1 : -1;
		if (activate)
		{
			// Every activation turns the shield on again with the new health, even if it was
			// already on.
			ToggleShield(ShieldType.eFull, fInfo, true);
		}
		else if (nFullShieldActivations <= 0)
		{
			fullShield.bActive = false;
			ToggleShield(ShieldType.eFull, fInfo, false);
			// Turning the shield off just started RegenerateFullShield, and this stops it, so an
			// explicit deactivation does not regenerate.
			StopCoroutine("RegenerateFullShield");
		}
	}

	public void ActivateKamikazeShield(bool activate)
	{
		nKamikazeShieldActivations += activate ? 1 : -1;

		if (activate)
		{
			// Only the first request toggles the shield on; a count rising from -1 to 0 does
			// nothing.
			if (nKamikazeShieldActivations == 1)
			{
				ToggleShield(ShieldType.eKamikaze, 0, true);
			}
		}
		else if (nKamikazeShieldActivations <= 0)
		{
			kamikazeShield.bActive = false;
			ToggleShield(ShieldType.eKamikaze, 0, false);
			// Cancels the regeneration that the toggle above just started.
			StopCoroutine("RegenerateKamikazeShield");
		}
	}

	public void ActivatePassiveShield(bool activate, float fInfo)
	{
		// The passive shield is the collision shield, and the active shield below is the
		// projectile shield.
		ToggleShield(ShieldType.eCollision, fInfo, activate);
	}

	public void ActivateActiveShield(bool activate, float fInfo)
	{
		ToggleShield(ShieldType.eProjectile, fInfo, activate);
	}

	private void InitRegenerateFullShield()
	{
		// It is started by name so StopCoroutine with the same string can stop it.
		StartCoroutine("RegenerateFullShield");
	}

	System.Collections.IEnumerator RegenerateFullShield()
	{
		yield return new WaitForSeconds(FULL_SHIELD_DURATION);
		ToggleShield(ShieldType.eFull, 0, true);
	}

	private void InitRegenerateKamikazeShield()
	{
		StartCoroutine("RegenerateKamikazeShield");
	}

	System.Collections.IEnumerator RegenerateKamikazeShield()
	{
		yield return new WaitForSeconds(KAMIKAZE_SHIELD_DURATION);
		ToggleShield(ShieldType.eKamikaze, 0, true);
	}
}
