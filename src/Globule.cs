using UnityEngine;

/// <summary>
/// One of the Heart's pimples. Hits count only while the Heart has made it vulnerable; when its
/// health is gone it pops and tells the Heart, which hides it and takes it off its lists.
/// </summary>
public class Globule : Enemy
{
	private float fInitHealth;
	private Material initMaterial;
	private bool bIsVulnerable;
	private bool bIsPopped;

	void Awake()
	{
		fInitHealth = fHealth;
		initMaterial = renderer.material;
	}

	/// <summary>
	/// Back to a whole, unexposed pimple with its first look.
	/// </summary>
	public void Reset()
	{
		fHealth = fInitHealth;
		bIsVulnerable = false;
		bIsPopped = false;
		renderer.material = initMaterial;
		renderer.enabled = true;
	}

	public void SetVulernable(bool bVulnerable)
	{
		bIsVulnerable = bVulnerable;
	}

	public override void TakeDamage(int damage)
	{
		if (bIsVulnerable && !bIsPopped)
		{
			fHealth -= damage;
			if (fHealth <= 0f)
			{
				bIsPopped = true;
				bIsVulnerable = false;
				Heart.theInstance.GlobuleDied(this);
			}
		}
	}
}
