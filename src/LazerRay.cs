/*
 * Fires laser projectiles while Attack is held and weaponInd is the player's current weapon,
 * pushing each along lazerRayPosition's forward axis.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class LazerRay : MonoBehaviour {

	public Object lazerRayGO;
	private GameObject instantiatedLazerRayGO;
	public float thrust;

	public Transform lazerRayPosition;
	public vp_FPWeaponHandler playersWeapon;
	public int weaponInd;

	void Start()
	{
		playersWeapon = GameObject.FindWithTag ("Player").GetComponent<vp_FPWeaponHandler> ();
	}

	void Update () {

		if (CrossPlatformInputManager.GetButton ("Attack")) {

			if (playersWeapon.CurrentWeaponIndex == weaponInd) {
				// There is no cooldown, so one projectile spawns per frame: at 60 fps that is 60 a
				// second.
				instantiatedLazerRayGO = Instantiate (lazerRayGO, lazerRayPosition.position, lazerRayPosition.rotation) as GameObject;
				instantiatedLazerRayGO.GetComponent<Rigidbody> ().AddForce (lazerRayPosition.forward * thrust);
			}
		}
	}
}
