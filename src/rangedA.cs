/*
 * Holds serializable default settings for ranged attacks (projectile prefabs, effects, damage,
 * timing and shot range) as public fields with no behavior of its own.
 */
using UnityEngine;
[System.Serializable]
public class rangedA{
	
	public bool canReload = true;
	public string damageMethodName = "SubtractHealth";
	
	public float decalDestroyDelay = 10f;
	
	public bool loopRangedAnimation = false;
	
	public bool dynamicRange = true;
	
	
	public Texture2D projectileDecal;
	public GameObject projectileFx;
	public GameObject projectileImpactFx;
	public float projImpactFxDestTime = 2.0f;
	public GameObject[] projectilePrefabs;
	
	public float projectileDamage = 10f;
	public float projectileDelay = 1f;
	public float projectileDestroyDelay = 2.5f;
	public float projectileVelocity = 20f;
	
	public int reloadInterval = 10;
	
	public bool shootOnSight = false;
	public float shootInterval = 1f;
	
	/// <summary>
	/// The defaults keep the minimum (5) below the maximum (10), but nothing in this class enforces
	/// that order.
	/// </summary>
	public float shootRangeMax = 10f;
	public float shootRangeMin = 5f;
	
	
}
