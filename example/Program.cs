// The start: plays the menu and the level as a player would (buttons, Attack, frames, physics and
// animation events) and prints what the player sees.
// Arguments: NAME EMAIL PASSWORD signs up, NAME PASSWORD signs in, skip skips the accounts.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public static class Program {
	public static void Main (string[] args) {
		Console.WriteLine ("== Menu");
		MenuScene menu = new MenuScene ();
		CloudUserHandler accounts = menu.accounts;
		// Only while the accounts panel is shown does the argument count choose: three sign up,
		// two sign in, and any single argument, not only skip, calls JumpAccountSettings.
		if (accounts.accounts.activeSelf && args.Length == 3) {
			accounts.nameSU.text = args [0];
			accounts.email.text = args [1];
			accounts.passwordSU.text = args [2];
			accounts.UserSignUP ();
		} else if (accounts.accounts.activeSelf && args.Length == 2) {
			accounts.nameSI.text = args [0];
			accounts.passwordSI.text = args [1];
			accounts.UserSignIN ();
		} else if (accounts.accounts.activeSelf && args.Length == 1) {
			accounts.JumpAccountSettings ();
		}
		Console.WriteLine ("Accounts panel shown: " + accounts.accounts.activeSelf + ". " + accounts.welcome.text + " " + accounts.userName.text);
		// Needs cud.apiKey to hold a value, as CloudUserData.Awake gives it when an apikey tag is
		// saved.
		if (menu.cud.apiKey != null) {
			Console.WriteLine ("25 coins bought on another device.");
			accounts.UpdateCloudUserCoins ("25");
		}
		if (menu.cud.apiKey != null || menu.cud.optional) {
			accounts.RestoreCloudUserCoins ();
			Console.WriteLine ("Coins: " + accounts.coinsText.text);
		}

		Console.WriteLine ("== Kii samples");
		// signIn shares signUp's name and password Texts through the MenuScene wiring, so SignIn
		// below logs in the user just added.
		menu.signUp.name.text = "sample";
		menu.signUp.email.text = "sample@example.com";
		menu.signUp.password.text = "sample";
		menu.signUp.AddUser ();
		menu.signIn.SignIn ();
		menu.currentUser.CurrentUser ();
		menu.store.coins.text = "40";
		menu.store.StoreData ();
		// The query looks for the 40 coins stored above; update shares query.theObject and
		// store.coins, so UpdateData writes 45 to the object found, and restore reads through
		// store's idText.
		menu.query.nbCoins = "40";
		menu.query.queryObject ();
		menu.store.coins.text = "45";
		menu.update.UpdateData ();
		menu.restore.RestoreData ();
		Console.WriteLine ("Coins stored: " + menu.restore.coinsStored.text);

		// Loading Level empties the object list of the menu before LevelScene builds the level's
		// objects.
		menu.play.LoadNewScene ();
		Console.WriteLine ("== " + SceneManager.GetActiveScene ().name);
		LevelScene level = new LevelScene ();
		// Index 1 is the weaponInd given to the gun and the laser, so both react to Attack.
		level.weapon.CurrentWeaponIndex = 1;
		CrossPlatformInputManager.SetButtonDown ("Attack");
		// Two frames with Attack held make two laser rays, one per frame.
		Host.Send ("Update");
		Host.Send ("Update");
		Console.WriteLine ("Attack held: particles " + level.gun.gunParticles.activeSelf + ", sound " + level.gun.gunParticlesClip.isPlaying + ", laser rays " + Host.Find ("Laser ray(Clone)").Length);
		CrossPlatformInputManager.SetButtonUp ("Attack");
		Host.Send ("Update");
		Console.WriteLine ("Attack released: particles " + level.gun.gunParticles.activeSelf + ", sound " + level.gun.gunParticlesClip.isPlaying);

		// The life bar starts at 100, so 40 damage leaves 60; the death then sends one asteroid
		// and counts enemies down from 3 to 2.
		level.enemy.gameObject.SendMessage ("Damage", 40f);
		level.enemy.gameObject.SendMessage ("SpawnEnemyOnDeath");
		GameObject asteroid = Host.Find ("Asteroid(Clone)") [0];
		Console.WriteLine ("Enemy life " + level.enemy.MonsterLife.value + ", dead; enemies left " + level.enemyCount.enemiesNumber + "; an asteroid falls from " + asteroid.transform.position);
		asteroid.SendMessage ("OnTriggerEnter", level.ground);
		Console.WriteLine ("It lands: a monster at " + Host.Find ("Monster(Clone)") [0].transform.position);

		// The next Update carries this health of 70 to the health bar.
		level.damage.CurrentHealth = 70;
		Host.Send ("Update");
		level.lift.gameObject.SendMessage ("OnTriggerEnter", level.player);
		level.lift.Teleport ();
		Console.WriteLine ("Health bar " + level.health.healthSlider.value + "; the lift takes the player to " + level.player.transform.position);
		// The coroutine runs to its end in this call, so the bar stops at 75 and Level 2 is
		// already active.
		level.loading.LoadSceneProgressively ();
		Console.WriteLine ("Loading bar " + level.loading.loadingPercentage.text + "%, then == " + SceneManager.GetActiveScene ().name);
		level.menuButton.LoadNewScene ("Menu");
		Console.WriteLine ("== " + SceneManager.GetActiveScene ().name);
		menu.unlock.unlock8_9 ();
	}
}
