/*
 * Acts as a trigger: when a collider tagged Player enters, it sets the named animator bool and
 * destroys its own game object. Teleport moves the player found at Start onto teleportDestination.
 */
using UnityEngine;

public class AscenceurHandler : MonoBehaviour {

	
	public Animator anim;
	public string animationName;
	private Transform player;
	public Transform teleportDestination;

	// Use this for initialization
	void Start () {
	
		if (anim == null) 
		{
			anim = this.GetComponent<Animator> ();
		}

		// If no object is tagged Player when Start runs, this line throws.
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();

	}

	void OnTriggerEnter(Collider other)
	{
		

		if (other.tag == "Player") {

		
			anim.SetBool (animationName, true);
		

			Destroy (this.gameObject);
		}
	}

	public void Teleport()
	{
		player.position = teleportDestination.position;
	}

}
