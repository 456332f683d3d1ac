/*
 * Tests drive the menu's account handler and sample scripts through freshly built MenuScene
 * objects: they fill form fields, call handler methods, then check the toast and log text gathered
 * in output, values saved with ES2 and cloud objects read back with Kii. Helpers build a new scene
 * for each step. A second Menu call therefore shows what a later start sees once an earlier step
 * has signed up, skipped or saved. Sign-up tests share the password "pw", which sign-in and sample
 * steps reuse.
 */
using System;
using System.IO;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	/// <summary>
	/// Each call builds a new scene, so a test step starts from a fresh handler and sees earlier
	/// steps only through what they left behind.
	/// </summary>
	static CloudUserHandler Menu () => new MenuScene ().accounts;

	/// <summary>
	/// Submits the sign-up form with the fixed password "pw", which later sign-ins in these tests
	/// rely on.
	/// </summary>
	static CloudUserHandler SignUp (string name, string email) {
		CloudUserHandler accounts = Menu ();
		accounts.nameSU.text = name;
		accounts.email.text = email;
		accounts.passwordSU.text = "pw";
		accounts.UserSignUP ();
		return accounts;
	}

	/// <summary>
	/// Refreshes the cloud object at the URI before reading "coins"; the callback fails the test if
	/// the refresh reports an error. Tests pass the user's apiKey here as that URI.
	/// </summary>
	static int CloudCoins (string uri) {
		KiiObject obj = KiiObject.CreateByUri (new Uri (uri));
		obj.Refresh ((KiiObject refreshed, Exception e) => Assert.Null (e));
		return obj.GetInt ("coins");
	}

	/// <summary>
	/// Joins two labels with a space, so two empty labels give " ", as the first test expects
	/// before any sign-up.
	/// </summary>
	static string Welcome (CloudUserHandler accounts) => accounts.welcome.text + " " + accounts.userName.text;

	[Fact]
	public void StartShowsThePanelToANewPlayerAndSignsASavedOneIn () {
		CloudUserHandler accounts = Menu ();
		Assert.True (accounts.accounts.activeSelf);
		Assert.Equal (" ", Welcome (accounts));
		SignUp ("ann", "ann@mail.com");
		// A new scene after sign-up must sign the saved user in without showing the panel.
		accounts = Menu ();
		Assert.False (accounts.accounts.activeSelf);
		Assert.Equal ("Welcome ann", Welcome (accounts));
		Assert.Contains ("Toast: Log in Succesful! Welcome ann", output.ToString ());
	}

	[Fact]
	public void SkipHidesThePanelForGoodAndRefusesRestore () {
		CloudUserHandler accounts = Menu ();
		accounts.JumpAccountSettings ();
		Assert.False (accounts.accounts.activeSelf);
		accounts.RestoreCloudUserCoins ();
		Assert.Contains ("Toast: Sorry, you can't use this feature!", output.ToString ());
		// The skip carries over: a newly built scene also keeps the panel hidden.
		Assert.False (Menu ().accounts.activeSelf);
	}

	[Fact]
	public void SignUpRegistersWithZeroCloudCoinsAndWelcomes () {
		CloudUserHandler accounts = SignUp ("ann", "ann@mail.com");
		Assert.Contains ("Toast: Registration Succesful! Welcome ann", output.ToString ());
		Assert.Equal ("Welcome ann", Welcome (accounts));
		Assert.False (accounts.accounts.activeSelf);
		// The apiKey is used as the URI of the user's coin object, which starts at zero.
		Assert.Equal (0, CloudCoins (accounts.cud.apiKey));
		Assert.Equal (accounts.cud.apiKey, ES2.Load<string> ("clouduser?tag=apikey"));
		Assert.Equal (KiiUser.AccessToken, ES2.Load<string> ("clouduser?tag=cup"));
	}

	[Fact]
	public void SignUpRefusesATakenNameAndAnEmailWithoutAt () {
		SignUp ("ann", "ann@mail.com");
		// The same name with another email must be refused; the next attempt fails because its
		// email lacks '@'.
		SignUp ("ann", "other@mail.com");
		Assert.Contains ("Toast: Error! this user already exist, retry!", output.ToString ());
		SignUp ("bob", "bob.mail.com");
		Assert.Contains ("Toast: Error! Incorrect user information, retry!", output.ToString ());
		// The saved name is still the first account's, so neither refused sign-up overwrote it.
		Assert.Equal ("ann", ES2.Load<string> ("clouduser?tag=cun"));
	}

	[Fact]
	public void SignInWelcomesTheFormsUserAndRefusesAWrongPassword () {
		string apiKey = SignUp ("ann", "ann@mail.com").cud.apiKey;
		// Removing the saved user file makes the next scene treat the player as new, so sign-in
		// must go through the form.
		File.Delete (Path.Combine (Application.persistentDataPath, "clouduser"));
		CloudUserHandler accounts = Menu ();
		accounts.nameSI.text = "ann";
		accounts.passwordSI.text = "wrong";
		accounts.UserSignIN ();
		Assert.Contains ("Toast: Error! Please check your internet connection and user informations, then retry!", output.ToString ());
		Assert.True (accounts.accounts.activeSelf);
		accounts.passwordSI.text = "pw";
		accounts.UserSignIN ();
		Assert.Contains ("Toast: Log in Succesful! Welcome ann", output.ToString ());
		Assert.Equal ("Welcome ann", Welcome (accounts));
		// Signing in must reach the same coin object that sign-up created.
		Assert.Equal (apiKey, accounts.cud.apiKey);
		Assert.True (ES2.Load<bool> ("clouduser?tag=loggedin"));
	}

	[Fact]
	public void CloudCoinsAreStoredAtTheApiKey () {
		CloudUserHandler accounts = SignUp ("ann", "ann@mail.com");
		accounts.UpdateCloudUserCoins ("25");
		Assert.Equal (25, CloudCoins (accounts.cud.apiKey));
	}

	[Fact]
	public void RestoreMovesTheCloudCoinsToThePlayer () {
		CloudUserHandler accounts = SignUp ("ann", "ann@mail.com");
		accounts.UpdateCloudUserCoins ("25");
		accounts.RestoreCloudUserCoins ();
		Assert.Equal ("25", accounts.coinsText.text);
		Assert.Equal (25, Menu ().pdata.coins);
		// Restore moves rather than copies: 25 reaches player data and the cloud count drops to 0.
		Assert.Equal (0, CloudCoins (accounts.cud.apiKey));
		Assert.Contains ("Toast: Purchases succesfully restored!", output.ToString ());
		// Registers and logs in another user; restoring for that user then only closes loading, as
		// the output must end with that marker.
		KiiUser.BuilderWithName ("bob").Build ().Register ("pw", (KiiUser user, Exception e) => KiiUser.LogIn ("bob", "pw", (KiiUser bob, Exception eSI) => { }));
		accounts.RestoreCloudUserCoins ();
		Assert.EndsWith ("[Loading closed]\n", output.ToString ());
	}

	[Fact]
	public void SamplesSignUpSignInAndShowTheCurrentUser () {
		MenuScene menu = new MenuScene ();
		menu.signUp.name.text = "sam";
		menu.signUp.email.text = "sam@mail.com";
		menu.signUp.password.text = "pw";
		menu.signUp.AddUser ();
		menu.signIn.SignIn ();
		menu.currentUser.CurrentUser ();
		Assert.Equal ("Succesfully Registered\nSuccesfully Logged In\nsam\n", output.ToString ());
	}

	[Fact]
	public void SamplesStoreQueryUpdateAndRestoreAnObject () {
		SignUp ("ann", "ann@mail.com");
		MenuScene menu = new MenuScene ();
		menu.store.coins.text = "40";
		menu.store.StoreData ();
		string id = menu.store.idText.text;
		menu.store.coins.text = "7";
		menu.store.StoreData ();
		// Queries for 40 coins, so the 7-coin object must not match and the first stored id is
		// expected.
		menu.query.nbCoins = "40";
		menu.query.queryObject ();
		Assert.Equal (id, menu.query.theObject.text);
		menu.store.coins.text = "45";
		menu.update.UpdateData ();
		// RestoreData reads the id from the store's idText, so it is set back to the first object;
		// showing 45 proves the update changed that object.
		menu.store.idText.text = id;
		menu.restore.RestoreData ();
		Assert.Equal ("45", menu.restore.coinsStored.text);
		// For an id with no object, the shown value stays 45 and the exception name appears in the
		// output.
		menu.store.idText.text = "kiicloud://buckets/Store/objects/none";
		menu.restore.RestoreData ();
		Assert.Equal ("45", menu.restore.coinsStored.text);
		Assert.Contains ("KeyNotFoundException", output.ToString ());
	}

	[Fact]
	public void UnlockSavesLevelsTwoToNineAndQuits () {
		new MenuScene ().unlock.unlock8_9 ();
		// Checks every level from 2 through 9 inclusive.
		for (int level = 2; level <= 9; level++) {
			Assert.True (ES2.Load<bool> ("levels?tag=Level" + level));
		}
		Assert.Contains ("The game quits.", output.ToString ());
	}
}
