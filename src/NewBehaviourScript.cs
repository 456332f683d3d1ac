/*
 * Persists an unlocked flag for Level2 through Level9 with ES2, then quits the application.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NewBehaviourScript : MonoBehaviour {
	

	public void unlock8_9()
	{
		// Each save goes to the levels file, tagged with the level name.
		ES2.Save (true, "levels?tag=" + "Level2" + "&encrypt=true" + "&password=ES2_PASSWORD");	
		ES2.Save (true, "levels?tag=" + "Level3" + "&encrypt=true" + "&password=ES2_PASSWORD");
		ES2.Save (true, "levels?tag=" + "Level4" + "&encrypt=true" + "&password=ES2_PASSWORD");
		ES2.Save (true, "levels?tag=" + "Level5" + "&encrypt=true" + "&password=ES2_PASSWORD");
		ES2.Save (true, "levels?tag=" + "Level6" + "&encrypt=true" + "&password=ES2_PASSWORD");
		ES2.Save (true, "levels?tag=" + "Level7" + "&encrypt=true" + "&password=ES2_PASSWORD");
		ES2.Save (true, "levels?tag=" + "Level8" + "&encrypt=true" + "&password=ES2_PASSWORD");
		ES2.Save (true, "levels?tag=" + "Level9" + "&encrypt=true" + "&password=ES2_PASSWORD");


		// Application.Quit is ignored in the editor, so there the flags are written but play
		// continues.
		Application.Quit ();

	}
}
