/*
 * Shows the gun particle effect while Attack is held and hides it on release; the sound starts
 * only if weaponInd is the player's current weapon.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GunParticlesHandler : MonoBehaviour {


	public GameObject gunParticles;
	public AudioSource gunParticlesClip;

	public vp_FPWeaponHandler playersWeapon;
	public int weaponInd;


	void Start () {
		gunParticlesClip = this.gameObject.GetComponentInChildren<AudioSource> ();
		playersWeapon = GameObject.FindWithTag ("Player").GetComponent<vp_FPWeaponHandler> ();
	}


	void Update () {

		if (CrossPlatformInputManager.GetButton ("Attack") ) {

			// Acting only on state changes keeps the clip from restarting every frame while the
			// button is held.
			if (gunParticles.activeInHierarchy == false) {
				gunParticles.SetActive (true);
				if (playersWeapon.CurrentWeaponIndex == weaponInd) {
					gunParticlesClip.Play (); 
				}
			}
				
		} else if (gunParticles.activeInHierarchy == true) {
			gunParticlesClip.Stop ();
			gunParticles.SetActive (false);
		}
	}
		
}
