/*
 * Logs in with the name and password fields; the outcome is only logged, with no feedback in the
 * UI.
 */
using UnityEngine;
using UnityEngine.UI;
using KiiCorp.Cloud.Storage;

public class UserSignIn : MonoBehaviour {
	public Text name;
	public Text password;

	public void SignIn()
	{

		KiiUser.LogIn (name.text, password.text, (KiiUser user, System.Exception e) => {
			if (e != null) {
				Debug.Log (e);
				return;
			}

			// Login succeeded
			Debug.Log ("Succesfully Logged In");


 		});
	}
}
