/*
 * Keeps a remaining-enemy count that DecrementEnemiesNumber lowers by one per call.
 */
using UnityEngine;

public class EnemyCount : MonoBehaviour {

	public int enemiesNumber;
	public int stopSpawnEnemiesNumber;

	public void DecrementEnemiesNumber () {
		enemiesNumber--;
	}
}
