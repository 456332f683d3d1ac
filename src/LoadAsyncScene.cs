/*
 * Shows a loading image and loads sceneToLoad asynchronously, updating the bar and percentage text
 * each frame until done.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadAsyncScene : MonoBehaviour {
	public Slider loadingBar;
	public GameObject loadingImage;
	public Text loadingPercentage;
	public string sceneToLoad;

	float loadpercentage;
	/// <summary>
	/// Being static, the operation is reachable from other scripts and replaced by each load.
	/// </summary>
	public static AsyncOperation async;


	public void LoadSceneProgressively()
	{
		loadingImage.SetActive (true);
		StartCoroutine (LoadLevelWithBar());
	}


	IEnumerator LoadLevelWithBar()
	{
	
		async = SceneManager.LoadSceneAsync (sceneToLoad, LoadSceneMode.Single);

		while(!async.isDone)
		{
			loadingBar.value = async.progress; // It is from 0 to 1
			// For example, progress 0.45 shows as "45"; the loop exits once isDone, so the text
			// keeps the previous frame's value.
			loadpercentage = async.progress * 100; 
			loadingPercentage.text = loadpercentage.ToString ();
			yield return null;
		}
	
	}
}
