/*
 * Inspector holder that pairs a special's projectile prefab with the renderer whose decal the
 * shields recolor.
 */
using UnityEngine;

public class PlayerSpecialPrefab : MonoBehaviour
{
	public GameObject myProjectile;
	public Renderer MyDecalGO;
}
