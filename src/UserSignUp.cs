/*
 * Registers a new user from the form fields, with email and phone set on the builder; the outcome
 * is only logged.
 */
using UnityEngine;
using UnityEngine.UI;
using KiiCorp.Cloud.Storage;

public class UserSignUp : MonoBehaviour {

	public Text name;
	public Text email;
	public Text phone;
	public Text password;

	public void AddUser()
	{
		// Build KiiUser object

		var builder = KiiUser.BuilderWithName (name.text);

		builder.WithEmail (email.text);

		// Phone is set even when empty, unlike CloudUserHandler, which skips an empty phone.
		builder.WithPhone (phone.text);

		KiiUser user = builder.Build ();
		user.Register (password.text, (KiiUser registeredUser, System.Exception e) => {
			if (e != null) {
				Debug.Log (e);
				return;
			}

			// Success
			Debug.Log ("Succesfully Registered");


		});

	}

}
