/*
 * Queries the current user's Store bucket for objects whose coins equals nbCoins and shows the URI
 * of a match in a text field.
 */
using UnityEngine;
using System;
using KiiCorp.Cloud.Storage;
using UnityEngine.UI;

public class QueryingObject : MonoBehaviour {

	public Text theObject;

	public string nbCoins;

	public void queryObject()
	{
		KiiQuery query = new KiiQuery(KiiClause.Equals("coins",nbCoins));

		KiiBucket bucket = KiiUser.CurrentUser.Bucket ("Store");

		bucket.Query (query, (KiiQueryResult<KiiObject> result, Exception e) => {

			//despite of exceptions, it always calls the KiiQueryCallback
			if(e != null) {
				// Error handling
				Debug.Log (e);
				// Errors are only logged, and the text is left as it was.
				return;
			}

			// Query succeeded
			Debug.Log ("succes: " + result);
			Debug.Log ("succes: " + result.Count);

			// Each match overwrites the text, so only the last URI stays visible; with no match
			// the text is unchanged.
			foreach (KiiObject obj in result) {
				theObject.text = obj.Uri.ToString();
				Debug.Log (obj.Uri);
			}
		});
	}

}
