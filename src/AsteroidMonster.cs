/*
 * Turns a falling asteroid into a monster when it touches ground: an explosion, then the monster
 * prefab picked by monsterNum, which gets retreatPos as its retreat destination before the
 * asteroid destroys itself.
 */
using UnityEngine;

public class AsteroidMonster : MonoBehaviour {
	public int monsterNum;
	public Object Explosion;
	public Object[] Monsters;
	private GameObject monster;
	public Transform retreatPos;

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Ground") {
			Debug.Log ("Collision Ok");
		

			Instantiate(Explosion, this.gameObject.transform.position, Quaternion.identity);

			// monsterNum must index into Monsters.
			monster = Instantiate (Monsters[monsterNum],this.gameObject.transform.position,Quaternion.identity) as GameObject;

			// The prefab must carry AdvancedAiEnemy, or this lookup yields null and the asteroid
			// is never destroyed.
			monster.GetComponent<AdvancedAiEnemy> ().generalParameters.retreatDestination = retreatPos;

			Destroy (this.gameObject);
		}
	}
}
