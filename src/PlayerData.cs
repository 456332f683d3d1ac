/*
 * On Awake, takes the saved coin count if one exists; otherwise coins keeps its value.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour {

	public int coins;

	void Awake () {
		if (ES2.Exists ("playerdata?tag=coins")) {
			coins = ES2.Load<int> ("playerdata?tag=coins" + "&encrypt=true" + "&password=ES2_PASSWORD");
		}
	}
}
