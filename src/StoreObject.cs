/*
 * Saves the coins label's text as a new object in the current user's "Store" bucket. Once the save
 * succeeds, the callback writes that object's URI into idText; an error is only logged.
 */
using UnityEngine;
using UnityEngine.UI;
using KiiCorp.Cloud.Storage;
using System;

public class StoreObject : MonoBehaviour {

	public Text coins;
	public Text idText;

	public void StoreData()
	{
		// Get a bucket
		KiiBucket bucket = KiiUser.CurrentUser.Bucket ("Store");

		// Create new KiiObject
		KiiObject obj = bucket.NewKiiObject ();
		// The value is stored as the label's string, not as a number.
		obj ["coins"] = coins.text;

		// Save to the server
		obj.Save ((KiiObject savedObj, Exception e) => {  // Do not use "obj" because you must use the object returned as an argument from "KiiObjectCallback" within the scope of the callback.
			if (e != null) {
				Debug.Log (e);
				return;
			}

			// Get ID of stored object
			idText.text = obj.Uri.ToString();

			Debug.Log ("coins saved");
		});


	}

}
