/*
 * Loads the scene named by the caller, replacing the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {




	public void LoadNewScene(string sceneName)
	{

		SceneManager.LoadScene (sceneName);
	
	}
}
