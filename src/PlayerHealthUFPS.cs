/*
 * Mirrors the player's current health from vp_FPPlayerDamageHandler into a UI slider, once at
 * start and then every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealthUFPS : MonoBehaviour {

	public Slider healthSlider;
	public vp_FPPlayerDamageHandler ThePlayerHealthData;
	public float PlayerHealth;
	// Use this for initialization
	void Start () {
	
		ThePlayerHealthData = this.gameObject.GetComponent<vp_FPPlayerDamageHandler> ();
		PlayerHealth = ThePlayerHealthData.CurrentHealth;
		healthSlider.value = PlayerHealth;
	}
	
	// Update is called once per frame
	void Update () {
	
		PlayerHealth = ThePlayerHealthData.CurrentHealth;
		// Slider clamps the value, so its range must match the health scale.
		healthSlider.value = PlayerHealth;
	}
}
