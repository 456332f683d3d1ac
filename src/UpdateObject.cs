/*
 * Builds a URI from theObject's text, makes a KiiObject for that URI, sets its coins field from
 * the coins label and saves it to the server. The callback logs either the error or success. Text
 * that is not an absolute URI makes System.Uri throw before any request is sent.
 */
using UnityEngine; 
 
using KiiCorp.Cloud.Storage; 
using UnityEngine.UI; 
 
public class UpdateObject : MonoBehaviour { 
 	
 	public Text theObject;          
 	public Text coins;

 	public void UpdateData () 
 	{ 
 		// Get KiiObject from URI 
 		 
 		 
 		System.Uri id = new System.Uri (theObject.text); 
 		 
 		 
 		KiiObject obj = KiiObject.CreateByUri (id); 
 		 
 		 
 		// Update data since last time 
 		 
 		 
 		obj ["coins"] = coins.text; // Update value 
 		 
 		 
 		KiiObjectCallback callback = (KiiObject updatedObj, System.Exception e) => { 
 		 
 			if (e != null) { 
 				// Error handling 
 				Debug.Log (e); 
 			} else { 
 				// Updated successfully
 				Debug.Log ("Succesfully updated");
 			} 
 		}; 
 		 
 		obj.SaveAllFields (true, callback); 
 	} 

} // End class
