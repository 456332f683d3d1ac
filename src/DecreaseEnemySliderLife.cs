/*
 * Holds an enemy's life slider and, on death, may ask InstantiateMonster for a replacement drawn
 * at random from monstersNumber. It then decrements the shared enemy count and removes this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class DecreaseEnemySliderLife : MonoBehaviour {

	public InstantiateMonster MonsterInstantiation;
	public bool RandomMonsterInstantiation = true;
	public int[] monstersNumber;
	public bool triggeredMonsterInstantiation;
	public Slider MonsterLife;
    public EnemyCount enemyCounter;

	// Use this for initialization
	void Start () {
	   
		MonsterLife = this.gameObject.GetComponentInChildren<Slider> ();
        enemyCounter = GameObject.FindGameObjectWithTag("EnemyCount").GetComponent<EnemyCount>();

		MonsterInstantiation = GameObject.FindGameObjectWithTag ("MonsterInstantiater").GetComponent<InstantiateMonster>();
	}

	void Damage(float healthAmount)
	{
		// The slider value is the enemy's life; Slider clamps it to its min and max.
		MonsterLife.value -= healthAmount;
	}

	public void SpawnEnemyOnDeath()
	{
	// No spawn when triggeredMonsterInstantiation is set or the count is at or below
	// stopSpawnEnemiesNumber; the count is decremented either way.
	if (!triggeredMonsterInstantiation && enemyCounter.enemiesNumber > enemyCounter.stopSpawnEnemiesNumber)
		{
		if (RandomMonsterInstantiation == true) {
			
			MonsterInstantiation.InstantiatingMonster (monstersNumber [Random.Range (0, monstersNumber.Length)]);	
		} 
		else 
		{
			// Non-random mode drops the asteroid 10 units above this enemy instead of at a random
			// spawn point.
			Vector3 MonsterPosInstantiation = this.gameObject.transform.position;
			MonsterPosInstantiation.y += 10f;
			MonsterInstantiation.InstantiatingMonster (monstersNumber [Random.Range (0, monstersNumber.Length)], MonsterPosInstantiation);
		}
		}
        enemyCounter.DecrementEnemiesNumber();
		// Destroys only this component, not its GameObject.
		Destroy (this);
	}
}
