/*
 * xUnit tests that build the level through LevelScene, play it with Host.Send, SendMessage and
 * direct calls, and check the state of its objects. xUnit makes a new instance of the test class
 * for each test, so each test gets its own LevelScene, whose scene load drops the previous test's
 * objects. Test parallelization is off because the object list, the held buttons and Application's
 * fields are static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts with no saves, Attack released, off Android, and reads what the game prints.
public class SceneTest : IDisposable {
	protected StringWriter output = new StringWriter ();

	public SceneTest () {
		// A new empty folder for each test, so ES2 and kii.json saves from earlier tests are never
		// read.
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		Application.platform = RuntimePlatform.LinuxPlayer;
		CrossPlatformInputManager.SetButtonUp ("Attack");
		Console.SetOut (output);
	}

	public void Dispose () => Directory.Delete (Application.persistentDataPath, true);

	protected static string ActiveScene => SceneManager.GetActiveScene ().name;
}

public class LevelTests : SceneTest {
	LevelScene level = new LevelScene ();

	// One frame, with Attack held or not.
	static void Frame (bool attack) {
		if (attack) {
			CrossPlatformInputManager.SetButtonDown ("Attack");
		} else {
			CrossPlatformInputManager.SetButtonUp ("Attack");
		}
		Host.Send ("Update");
	}

	[Fact]
	public void LiftStartsForThePlayerOnlyAndTeleportsThem () {
		GameObject lift = level.lift.gameObject;
		// Only the player's entry counts: the ground leaves Up false, and after the player enters
		// no root is named Lift any more.
		lift.SendMessage ("OnTriggerEnter", level.ground);
		Assert.False (lift.GetComponent<Animator> ().GetBool ("Up"));
		Assert.Single (Host.Find ("Lift"));
		lift.SendMessage ("OnTriggerEnter", level.player);
		Assert.True (lift.GetComponent<Animator> ().GetBool ("Up"));
		Assert.Empty (Host.Find ("Lift"));
		level.lift.Teleport ();
		Assert.Equal (new Vector3 (0, 50, 0), level.player.transform.position);
	}

	[Fact]
	public void AsteroidHatchesItsMonsterOnlyOnTheGround () {
		level.spawner.InstantiatingMonster (0);
		GameObject asteroid = Host.Find ("Asteroid(Clone)") [0];
		asteroid.transform.position = new Vector3 (5, 0, 5);
		asteroid.SendMessage ("OnTriggerEnter", level.player);
		Assert.Empty (Host.Find ("Monster(Clone)"));
		asteroid.SendMessage ("OnTriggerEnter", level.ground);
		GameObject monster = Host.Find ("Monster(Clone)") [0];
		Assert.Equal (new Vector3 (5, 0, 5), monster.transform.position);
		Assert.Equal (new Vector3 (5, 0, 5), Host.Find ("Explosion(Clone)") [0].transform.position);
		Assert.Same (asteroid.GetComponent<AsteroidMonster> ().retreatPos, monster.GetComponent<AdvancedAiEnemy> ().generalParameters.retreatDestination);
		Assert.Empty (Host.Find ("Asteroid(Clone)"));
	}

	[Fact]
	public void SpawnerSendsAnAsteroidFromASpawnPointOrAGivenPosition () {
		level.spawner.InstantiatingMonster (3);
		GameObject asteroid = Host.Find ("Asteroid(Clone)") [0];
		AsteroidMonster carried = asteroid.GetComponent<AsteroidMonster> ();
		Assert.Equal (3, carried.monsterNum);
		Assert.Contains (asteroid.transform.position, level.spawner.AsteroidPosition.Select (point => point.position));
		Assert.Contains (carried.retreatPos, level.spawner.Retreaters);
		// Straight down times a thrust of 1000; the stub's AddForce adds the force to velocity as
		// it is.
		Assert.Equal (new Vector3 (0, -1000, 0), asteroid.GetComponent<Rigidbody> ().velocity);
		level.spawner.InstantiatingMonster (0, new Vector3 (1, 2, 3));
		// Index 1: the first asteroid is still a root, and Find keeps creation order.
		Assert.Equal (new Vector3 (1, 2, 3), Host.Find ("Asteroid(Clone)") [1].transform.position);
	}

	[Fact]
	public void EnemyLosesLifeAndOnDeathSendsOneMonsterAndCountsDown () {
		level.enemy.gameObject.SendMessage ("Damage", 40f);
		Assert.Equal (60, level.enemy.MonsterLife.value);
		level.enemy.gameObject.SendMessage ("SpawnEnemyOnDeath");
		// A second death call sends no second asteroid and does not count down again.
		level.enemy.gameObject.SendMessage ("SpawnEnemyOnDeath");
		Assert.Single (Host.Find ("Asteroid(Clone)"));
		Assert.Equal (2, level.enemyCount.enemiesNumber);
	}

	[Fact]
	public void DeadEnemySendsItsMonsterFromAboveItOrNoneAtTheStopNumber () {
		level.enemy.RandomMonsterInstantiation = false;
		level.enemy.SpawnEnemyOnDeath ();
		// Not random: the asteroid starts 10 above the enemy at (10, 0, 10).
		Assert.Equal (new Vector3 (10, 10, 10), Host.Find ("Asteroid(Clone)") [0].transform.position);
		level = new LevelScene ();
		// A fresh scene with the count at the stop number 1: no asteroid is sent, yet the count
		// still drops to 0.
		level.enemyCount.enemiesNumber = 1;
		level.enemy.SpawnEnemyOnDeath ();
		Assert.Empty (Host.Find ("Asteroid(Clone)"));
		Assert.Equal (0, level.enemyCount.enemiesNumber);
	}

	[Fact]
	public void GunParticlesShowWhileAttackIsHeldAndSoundOnlyWithTheirWeapon () {
		// The player holds weapon 0 here, not the gun's weaponInd of 1: the particles show, but
		// the sound does not.
		Frame (true);
		Assert.True (level.gun.gunParticles.activeSelf);
		Assert.False (level.gun.gunParticlesClip.isPlaying);
		Frame (false);
		level.weapon.CurrentWeaponIndex = 1;
		Frame (true);
		Assert.True (level.gun.gunParticlesClip.isPlaying);
		Frame (false);
		Assert.False (level.gun.gunParticles.activeSelf);
		Assert.False (level.gun.gunParticlesClip.isPlaying);
	}

	[Fact]
	public void LaserFiresARayEachFrameWithItsWeaponWhileAttackIsHeld () {
		Frame (true);
		Assert.Empty (Host.Find ("Laser ray(Clone)"));
		level.weapon.CurrentWeaponIndex = 1;
		level.gun.transform.position = new Vector3 (1, 1, 1);
		// A quaternion with y 1 and w 0 turns half round the y axis: forward (0, 0, 1) becomes (0,
		// 0, -1), and a thrust of 500 gives a velocity of (0, 0, -500).
		level.gun.transform.rotation = new Quaternion { y = 1 };
		Frame (true);
		Frame (true);
		Frame (false);
		GameObject[] rays = Host.Find ("Laser ray(Clone)");
		Assert.Equal (2, rays.Length);
		Assert.Equal (new Vector3 (1, 1, 1), rays [0].transform.position);
		Assert.Equal (new Vector3 (0, 0, -500), rays [0].GetComponent<Rigidbody> ().velocity);
	}

	[Fact]
	public void HealthBarFollowsThePlayersHealth () {
		Assert.Equal (100, level.health.healthSlider.value);
		level.damage.CurrentHealth = 35;
		Host.Send ("Update");
		Assert.Equal (35, level.health.healthSlider.value);
	}

	[Fact]
	public void MenuButtonLoadsTheScene () {
		level.menuButton.LoadNewScene ("Menu");
		Assert.Equal ("Menu", ActiveScene);
	}

	[Fact]
	public void LoadingShowsTheBarFollowingTheProgressThenTheScene () {
		// The coroutine runs to its end in this call; the stub's progress rises 0.25 per yielded
		// frame, and isDone loads the scene when progress reaches 1, which leaves the bar at 0.75
		// and Level 2 active.
		level.loading.LoadSceneProgressively ();
		Assert.True (level.loading.loadingImage.activeSelf);
		Assert.Equal (0.75f, level.loading.loadingBar.value);
		Assert.Equal ("75", level.loading.loadingPercentage.text);
		Assert.Equal ("Level 2", ActiveScene);
	}

	[Fact]
	public void PlayLoadsTheLevelOffAndroidAndOnAndroidOnlyWithItsObb () {
		// Building the menu clears the level this test class built.
		MenuScene menu = new MenuScene ();
		menu.play.LoadNewScene ();
		Assert.Equal ("Level", ActiveScene);
		SceneManager.LoadScene ("Menu");
		Application.platform = RuntimePlatform.Android;
		// On Android with a dataPath outside an obb folder, Play stays in the menu and shows its
		// info object.
		Application.dataPath = "/data/app/game/base.apk";
		menu.play.LoadNewScene ();
		Assert.Equal ("Menu", ActiveScene);
		Assert.True (menu.play.info.activeSelf);
		// The same call loads Level once dataPath points into the obb folder.
		Application.dataPath = "/sdcard/Android/obb/main.obb";
		menu.play.LoadNewScene ();
		Assert.Equal ("Level", ActiveScene);
	}
}
