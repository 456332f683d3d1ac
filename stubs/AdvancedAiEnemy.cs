// Stand-in for the enemy AI asset: only where an enemy retreats to.
using UnityEngine;

public class AdvancedAiEnemy : MonoBehaviour {
	public GeneralParameters generalParameters;

	// A struct, so that each copy of an enemy has its own, as Unity's copies do.
	public struct GeneralParameters {
		public Transform retreatDestination;
	}
}
