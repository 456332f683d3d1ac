/*
 * Drops an asteroid after a random delay and stores on it the monster index it will hatch on
 * landing. The one-argument overload picks a random spawn point and retreat target. The other uses
 * the given position and leaves retreatPos as the prefab had it.
 */
using UnityEngine;
using System.Collections;


public class InstantiateMonster : MonoBehaviour {



	public Object asteroid;
	private GameObject instantiatedAsteroid;
	public float thrust;
	public Transform[] AsteroidPosition;
	public Transform[] Retreaters;
	public void InstantiatingMonster(int monsterNumber)
	{	
		StartCoroutine (InstantiatingTimedMonster (monsterNumber));
	}

	public void InstantiatingMonster(int monsterNumber, Vector3 FixedMonsterPosition)
	{	
		StartCoroutine (InstantiatingTimedMonster (monsterNumber, FixedMonsterPosition));
	}

	IEnumerator InstantiatingTimedMonster(int monsterNumber)
	{
		// Integer Random.Range excludes its maximum, so the delay is 1 to 5 whole seconds.
		yield return new WaitForSeconds (Random.Range (1, 6));

		// AsteroidPosition and Retreaters must be non-empty, or the random index is out of range.
		instantiatedAsteroid = Instantiate (asteroid, AsteroidPosition[Random.Range(0,AsteroidPosition.Length)].position, Quaternion.identity) as GameObject;
		instantiatedAsteroid.GetComponent<AsteroidMonster> ().monsterNum = monsterNumber;

		instantiatedAsteroid.GetComponent<Rigidbody> ().AddForce (Vector3.down * thrust);
	
		instantiatedAsteroid.GetComponent<AsteroidMonster> ().retreatPos = Retreaters [Random.Range (0, Retreaters.Length)];
	}

	IEnumerator InstantiatingTimedMonster(int monsterNumber, Vector3 FixedMonsterPosition)
	{
		yield return new WaitForSeconds (Random.Range (1, 6));

		instantiatedAsteroid = Instantiate (asteroid, FixedMonsterPosition , Quaternion.identity) as GameObject;
		instantiatedAsteroid.GetComponent<AsteroidMonster> ().monsterNum = monsterNumber;

		// With no retreatPos set here, AsteroidMonster hands the spawned monster whatever its
		// field already holds.
		instantiatedAsteroid.GetComponent<Rigidbody> ().AddForce (Vector3.down * thrust);
	}
}
