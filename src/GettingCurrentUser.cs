/*
 * Logs the current user's name, then asks the server to refresh that user and logs any error; the
 * refreshed user passed back is not used.
 */
using UnityEngine;

using KiiCorp.Cloud.Storage;

public class GettingCurrentUser : MonoBehaviour {

		public void CurrentUser()
		{
		KiiUser user = KiiUser.CurrentUser;

		// Show user name
		Debug.Log (user.Username);

		// Get phone number and email stored on the server

		KiiUserCallback callback = (KiiUser refreshedUser, System.Exception e) => {

			if (e != null) {
				// Error handling
				Debug.Log (e);
				return;
			}
		};

		user.Refresh (callback);
	}
}
