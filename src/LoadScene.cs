/*
 * Loads sceneName, with an extra check on Android.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{

	public string sceneName;
	bool obbisok=false;
	public GameObject info;
	public void LoadNewScene ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// On Android the scene loads only on the first call whose data path contains ".obb";
			// every other call shows info.
			if (Application.dataPath.Contains (".obb")&&!obbisok) {
				obbisok = true;
				SceneManager.LoadScene (sceneName);

			} else {
				info.SetActive (true);
			}
		}
		else
			SceneManager.LoadScene(sceneName);
			
	}
}
