/*
 * Runs the account screens for a cloud user backend. Start either hides the account panel (step
 * skipped, or already logged in, which re-authenticates with the stored token) or shows it with
 * blank greeting texts. Sign-up registers a KiiUser, logs it in and creates a Store bucket object
 * holding zero coins. Sign-up and both sign-in paths then locate that object's URI through
 * FindCoinsByQuerying and persist the logged-in flag, the name and the token with ES2. The URI
 * kept in cud.apiKey is what UpdateCloudUserCoins writes to, while RestoreCloudUserCoins copies
 * cloud coins into pdata and then resets the cloud value to zero. All async steps share one
 * progress dialog field, opened by DialogHandler and hidden inside the callbacks.
 */
using UnityEngine.UI;
using UnityEngine;
using MaterialUI;
using System;
using KiiCorp.Cloud.Storage;

public class CloudUserHandler : MonoBehaviour {
	public CloudUserData cud;
	public PlayerData pdata;
	public GameObject accounts;
	public Text nameSU, email, phone, passwordSU, nameSI, passwordSI, coinsText;
	private DialogProgress dialog;
	public Color toastPanelColor, toastTextColor;
	public int toastFontSize;
	public Text welcome;
	public Text userName;

	void Start()
	{  
		// Both components must sit on the one object tagged GameData.
		cud = GameObject.FindWithTag ("GameData").GetComponent<CloudUserData> ();
		pdata = GameObject.FindWithTag ("GameData").GetComponent<PlayerData> ();

		// optional is checked before loggedIN, so a user who skipped accounts is never
		// auto-signed-in, even with a stored token.
		if (cud.optional == true) {
			accounts.SetActive (false);

		} else if (cud.loggedIN == true)
		{
			accounts.SetActive (false);
			// The token overload re-shows the account panel if this sign-in fails.
			UserSignIN (cud.cloudUserName, cud.cloudUserToken);

		} else {
			accounts.SetActive (true);
			welcome.text = string.Empty;
			userName.text = string.Empty;
		}


	}

	/// <summary>
	/// Marks the account step as skipped in cud and persists that flag; RestoreCloudUserCoins
	/// refuses to run while optional is true.
	/// </summary>
	public void JumpAccountSettings ()
	{
		cud.optional = true;
		accounts.SetActive (false);
	
		ES2.Save (true, "clouduser?tag=optional" + "&encrypt=true" + "&password=ES2_PASSWORD");
	}

	public void UserSignUP()
	{
		

			var builder = KiiUser.BuilderWithName (nameSU.text);
			builder.SetEmail (email.text);

			// Phone is optional: an empty field leaves it off the builder, whereas name and email
			// are always set.
			if (phone.text != string.Empty) {
				builder.SetGlobalPhone (phone.text);
			}
				


			KiiUser user = builder.Build ();

			// This dialog stays up across three chained calls (register, log in, save coins
			// object) and is hidden by whichever callback ends the chain.
			DialogHandler ("Registering, please wait...");

			// The exception type picks the message: NetworkException for connectivity,
			// ConflictException for an existing user, anything else treated as bad input.
			user.Register (passwordSU.text, (KiiUser registeredUser, Exception e) => {
				if (e != null) {

					if (e is NetworkException) {
						dialog.Hide ();
						ToastManager.Show ("Error! Please check your internet connection and retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

					} else if (e is ConflictException) {
						dialog.Hide ();
						ToastManager.Show ("Error! this user already exist, retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

					} else {
						dialog.Hide ();
						Debug.Log (e);
						ToastManager.Show ("Error! Incorrect user information, retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

					}
				
				} else {
					Debug.Log ("Succesfully Registered");

					// The chain logs in with the sign-up credentials before reading
					// KiiUser.CurrentUser for the bucket.
					KiiUser.LogIn (nameSU.text, passwordSU.text, (KiiUser loggedUser, Exception eSI) => {
						if (eSI != null) {
							dialog.Hide ();
							ToastManager.Show ("Error! Please check your internet connection and user informations, then retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

						} else {
							Debug.Log ("Succesfully Logged In");

							// Creates the per-user coins record, a new Store object with coins set
							// to 0, which the later coins >= 0 queries match.
							KiiBucket bucket = KiiUser.CurrentUser.Bucket ("Store");
							KiiObject obj = bucket.NewKiiObject ();
							obj ["coins"] = 0;

							obj.Save ((KiiObject savedObj, Exception eCS) => {  // Do not use "obj" because you must use the object returned as an argument from "KiiObjectCallback" within the scope of the callback.
								if (eCS != null) {
									dialog.Hide ();
									ToastManager.Show ("Error! Please check your internet connection and user informations, then retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);
								} else {
									// Get ID of stored object
									FindCoinsByQuerying ();

									// FindCoinsByQuerying answers through its own callback, so
									// cud.apiKey may still be unset when these saves and the
									// success toast happen.
									ES2.Save (true, "clouduser?tag=loggedin" + "&encrypt=true" + "&password=ES2_PASSWORD");
									ES2.Save (nameSU.text, "clouduser?tag=cun" + "&encrypt=true" + "&password=ES2_PASSWORD");
									ES2.Save (KiiUser.AccessToken, "clouduser?tag=cup" + "&encrypt=true" + "&password=ES2_PASSWORD");

									Debug.Log ("username and access token saved");

									Debug.Log ("coins saved");

									welcome.text = "Welcome";
									userName.text = nameSU.text;
									accounts.SetActive (false);
									dialog.Hide ();
									ToastManager.Show ("Registration Succesful! Welcome " + nameSU.text, 3f, toastPanelColor, toastTextColor, toastFontSize, null);
								}

							});
						}

					});
				}

			});



	}

	/// <summary>
	/// Password sign-in from the sign-in form; on success it looks up the coins object, persists
	/// login state under the same tags as sign-up and hides the account panel.
	/// </summary>
	public void UserSignIN()
	{
		DialogHandler ("Logging in, please wait...");
		KiiUser.LogIn (nameSI.text, passwordSI.text, (KiiUser loggedUser, Exception eSI) => {
			if (eSI != null) {
				dialog.Hide();
				ToastManager.Show("Error! Please check your internet connection and user informations, then retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

			} else {
				FindCoinsByQuerying ();
				Debug.Log ("Succesfully Logged In");

				ES2.Save (true, "clouduser?tag=loggedin" + "&encrypt=true" + "&password=ES2_PASSWORD");
				ES2.Save (nameSI.text, "clouduser?tag=cun" + "&encrypt=true" + "&password=ES2_PASSWORD");
				ES2.Save (KiiUser.AccessToken, "clouduser?tag=cup" + "&encrypt=true" + "&password=ES2_PASSWORD");

				Debug.Log ("username and access token saved");

				welcome.text = "Welcome";
				userName.text = nameSI.text;
				accounts.SetActive (false);
				dialog.Hide();
				ToastManager.Show("Log in Succesful! Welcome " + nameSI.text, 3f, toastPanelColor, toastTextColor, toastFontSize, null);
			}

		});
	}

	/// <summary>
	/// Token sign-in used by Start. It does not hide the panel on success, since Start already did,
	/// but shows it on failure so the user can sign in by hand.
	/// </summary>
	public void UserSignIN(string name,string token)
	{
		DialogHandler ("Logging in, please wait...");
		KiiUser.LoginWithToken (token, (KiiUser loggedUser, Exception eSI) => {
			if (eSI != null) {
				dialog.Hide();
				accounts.SetActive (true);
				ToastManager.Show("Error! Please check your internet connection and user informations, then retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

			} else {
				FindCoinsByQuerying ();
				Debug.Log ("Succesfully Logged In");

				ES2.Save (true, "clouduser?tag=loggedin" + "&encrypt=true" + "&password=ES2_PASSWORD");
				ES2.Save (name, "clouduser?tag=cun" + "&encrypt=true" + "&password=ES2_PASSWORD");
				// Re-saves the token it was given rather than KiiUser.AccessToken.
				ES2.Save (token, "clouduser?tag=cup" + "&encrypt=true" + "&password=ES2_PASSWORD");

				Debug.Log ("username and access token saved");

				welcome.text = "Welcome";
				userName.text = name;
				dialog.Hide();
				ToastManager.Show("Log in Succesful! Welcome " + name, 3f, toastPanelColor, toastTextColor, toastFontSize, null);
			}

		});
	}

	/// <summary>
	/// Overwrites coins on the object whose URI is in cud.apiKey. cud.apiKey must hold a valid URI
	/// and coins an integer string such as "0", or the Uri constructor or int.Parse throws before
	/// any request is sent.
	/// </summary>
	public void UpdateCloudUserCoins(string coins)
	{
		DialogHandler ("Operation in progress, please wait...");

		Uri id = new Uri (cud.apiKey);

		KiiObject obj = KiiObject.CreateByUri (id);

		obj ["coins"] = int.Parse (coins); // Update coins value

		// The dialog is hidden on both outcomes; only a failure shows a toast.
		obj.SaveAllFields (true, (KiiObject updatedObj, Exception e) => {
			if (e != null) {
				Debug.Log (e);
				dialog.Hide();
				ToastManager.Show("Error! Please check your internet connection, then retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

			} else {
				Debug.Log ("Succesfully updated");
				dialog.Hide();
			}

		});
	}

	/// <summary>
	/// Moves cloud coins to the device: the matched coins replace pdata.coins, are persisted under
	/// the playerdata coins tag and shown, then the cloud value is reset to 0.
	/// </summary>
	public void RestoreCloudUserCoins()
	{
		// Blocked when the account step was skipped.
		if (cud.optional == true) {
			ToastManager.Show ("Sorry, you can't use this feature! You've skipped the user registration or log in step", 2f, toastPanelColor, toastTextColor, toastFontSize, null);
			return;
		}

		DialogHandler ("Operation in progress, please wait...");
		// coins >= 0 matches any object with a non-negative coins value, such as the record
		// created at sign-up.
		KiiQuery query = new KiiQuery(KiiClause.GreaterThanOrEqual("coins",0));

		KiiBucket bucket = KiiUser.CurrentUser.Bucket ("Store");

		bucket.Query (query, (KiiQueryResult<KiiObject> result, Exception eFQR) => {

			//despite of exceptions, it always calls the KiiQueryCallback
			if(eFQR != null) {
				Debug.Log (eFQR);
				dialog.Hide();
				ToastManager.Show("Error! Please check your internet connection, then retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);
			} else {
				Debug.Log ("Query success: " + result.Count + "object found");
				// The dialog is hidden before the loop because UpdateCloudUserCoins opens its own
				// progress dialog into the same field.
				dialog.Hide();

				// Each match overwrites pdata.coins rather than adding to it, so with several
				// objects the last one wins; with none, nothing is restored and no toast appears.
				foreach (KiiObject obj in result) {
					int tempCoins = obj.GetInt ("coins"); // Important : Always specify the value's type with KiiObject.Get***() methods. ***:type name

					pdata.coins = tempCoins;

					ES2.Save (pdata.coins, "playerdata?tag=coins" + "&encrypt=true" + "&password=ES2_PASSWORD");
					coinsText.text = pdata.coins.ToString ();

					Debug.Log (tempCoins + " succesfully restored");
					// The reset goes to cud.apiKey, not to this obj, so it hits whichever object
					// FindCoinsByQuerying last recorded.
					UpdateCloudUserCoins ("0");
					ToastManager.Show("Purchases succesfully restored!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);
				}
			}

		});
			
	}

	/// <summary>
	/// Stores the new progress dialog in the shared field the callbacks hide; a second call before
	/// the first chain ends overwrites that reference.
	/// </summary>
	public void DialogHandler(string mes)
	{
		dialog = DialogManager.ShowProgressLinear(
			mes,
			"Loading",
			MaterialIconHelper.GetIcon(MaterialIconEnum.HOURGLASS_EMPTY),
			false
		);
	}

	/// <summary>
	/// Finds the current user's coins objects and records the URI in cud.apiKey and under the
	/// apikey tag. With several matches the last URI is kept; with none, apiKey is left unchanged.
	/// </summary>
	public void FindCoinsByQuerying ()
	{

			KiiQuery query = new KiiQuery(KiiClause.GreaterThanOrEqual("coins",0));

			KiiBucket bucket = KiiUser.CurrentUser.Bucket ("Store");

			bucket.Query (query, (KiiQueryResult<KiiObject> result, Exception eFQ) => {

				//despite of exceptions, it always calls the KiiQueryCallback
				if(eFQ != null) {
					Debug.Log (eFQ);
						// On failure it hides the dialog the caller opened, while the caller's own
						// success path carries on.
						dialog.Hide();
						ToastManager.Show("Error! Please check your internet connection, then retry!", 2f, toastPanelColor, toastTextColor, toastFontSize, null);

				} else {
					Debug.Log ("Query success: " + result.Count + "object found");

					foreach (KiiObject obj in result) {
						ES2.Save( obj.Uri.ToString() , "clouduser?tag=apikey" + "&encrypt=true" + "&password=ES2_PASSWORD");
						cud.apiKey = obj.Uri.ToString();
						Debug.Log ("cud.apikey: " + cud.apiKey);
					}
				}

			});
	}

}
