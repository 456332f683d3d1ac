using UnityEngine;

public class CloudUserData : MonoBehaviour {

	public bool optional;
	public bool loggedIN;
	public string cloudUserName;
	public string cloudUserToken;
	public string apiKey;

	// Loads what CloudUserHandler saved, where it exists.
	void Awake () {
		optional = Saved ("optional", optional);
		loggedIN = Saved ("loggedin", loggedIN);
		cloudUserName = Saved ("cun", cloudUserName);
		cloudUserToken = Saved ("cup", cloudUserToken); // the access token, saved where a password once was
		apiKey = Saved ("apikey", apiKey);
	}

	T Saved<T> (string tag, T value) {
		string path = "clouduser?tag=" + tag + "&encrypt=true" + "&password=ES2_PASSWORD";
		return ES2.Exists (path) ? ES2.Load<T> (path) : value;
	}
}
