using UnityEngine;
using System;

using KiiCorp.Cloud.Storage;
using UnityEngine.UI;
public class RestoreObject : MonoBehaviour {

	public Text coinsStored;
	public Text idText;

	public void RestoreData()
	{
		// Create KiiObject from URI string

		Uri id = new Uri (idText.text);

		// idText must hold an absolute object URI, such as the one StoreObject writes; new Uri
		// throws otherwise.
		KiiObject obj = KiiObject.CreateByUri (id);

		// Get updated info from server
		obj.Refresh ((KiiObject refreshedObj, Exception e) => {
			if (e != null) {
				// Error handling
				Debug.Log (e);
				return;
			}

			// Success
			coinsStored.text = (string)refreshedObj ["coins"];



		});

	}

}
