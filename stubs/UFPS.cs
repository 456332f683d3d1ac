// Stand-in for the UFPS player asset: the host sets the weapon in hand and the player's health.
using UnityEngine;

public class vp_FPWeaponHandler : MonoBehaviour {
	public int CurrentWeaponIndex;
}

public class vp_FPPlayerDamageHandler : MonoBehaviour {
	public float CurrentHealth;
}
