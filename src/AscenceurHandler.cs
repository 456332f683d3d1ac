using UnityEngine;

public class AscenceurHandler : MonoBehaviour {

	
	public Animator anim;
	public string animationName;
	private Transform Fensarex;
	public Transform teleportDestination;

	// Use this for initialization
	void Start () {
	
		if (anim == null) 
		{
			anim = this.GetComponent<Animator> ();
		}

		Fensarex = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();

	}

	void OnTriggerEnter(Collider other)
	{
		

		if (other.tag == "Player") {

		
			// The trigger acts only once: this whole object is destroyed as soon as the Player
			// enters and the flag is set.
			anim.SetBool (animationName, true);
		

			Destroy (this.gameObject);
		}
	}

	public void Teleport()
	{
		Fensarex.position = teleportDestination.position;
	}

}
