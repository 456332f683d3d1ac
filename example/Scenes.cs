// Unity's part: builds each scene's objects as the scene would hold them, wires their inspector
// fields and sends Awake and Start. The example and the tests build their scenes with this code.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// The new object is a root of the active scene, so Host.Send reaches it and Host.Find can find
	/// it by name.
	/// </summary>
	public static T Add<T> (string name) where T : Component, new () => new GameObject (name).AddComponent<T> ();

	/// <summary>
	/// A child is no root: Host.Send and Host.Find skip it, so it gets no Awake, Start or Update of
	/// its own.
	/// </summary>
	public static GameObject Child (string name, GameObject parent) {
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	public static Transform Point (string name, float x, float y, float z) {
		Transform point = new GameObject (name).transform;
		point.position = new Vector3 (x, y, z);
		return point;
	}

	// Gives each unset Text field of the script a text of its own, as the inspector would.
	public static void Texts (Component script) {
		// GetFields gives public fields only; fields already wired, such as restore.idText, are
		// kept, and each new Text sits on a root object named after its field.
		foreach (FieldInfo field in script.GetType ().GetFields ().Where (f => f.FieldType == typeof (Text) && f.GetValue (script) == null)) {
			field.SetValue (script, Add<Text> (field.Name));
		}
	}

	// Sends a message to each object of the scene, as Unity sends Awake, Start and Update.
	public static void Send (string message) {
		// Roots get the message in creation order; as Send is called once per message, every root
		// has its Awake before any gets Start.
		foreach (GameObject o in SceneManager.GetActiveScene ().GetRootGameObjects ()) {
			o.SendMessage (message);
		}
	}

	/// <summary>
	/// Root objects only, by exact name; copies made by Instantiate carry (Clone) after the name.
	/// </summary>
	public static GameObject[] Find (string name) => SceneManager.GetActiveScene ().GetRootGameObjects ().Where (o => o.name == name).ToArray ();
}

public class LevelScene {
	public Collider player;
	public vp_FPWeaponHandler weapon;
	public vp_FPPlayerDamageHandler damage;
	public PlayerHealthUFPS health;
	public GunParticlesHandler gun;
	public LazerRay laser;
	public InstantiateMonster spawner;
	public EnemyCount enemyCount;
	public DecreaseEnemySliderLife enemy;
	public Collider ground;
	public AscenceurHandler lift;
	public LoadAsyncScene loading;
	public SceneLoader menuButton;

	public LevelScene () {
		// Loading first empties the object list, so it must come before any object of this scene
		// is made.
		SceneManager.LoadScene ("Level");
		player = Host.Add<Collider> ("Player");
		player.gameObject.tag = "Player";
		weapon = player.gameObject.AddComponent<vp_FPWeaponHandler> ();
		damage = player.gameObject.AddComponent<vp_FPPlayerDamageHandler> ();
		damage.CurrentHealth = 100;
		health = player.gameObject.AddComponent<PlayerHealthUFPS> ();
		health.healthSlider = Host.Add<Slider> ("Health bar");

		gun = Host.Add<GunParticlesHandler> ("Gun");
		// The gun and the laser act only for weapon index 1; the player holds index 0 until
		// CurrentWeaponIndex is changed.
		gun.weaponInd = 1;
		gun.gunParticles = Host.Child ("Particles", gun.gameObject);
		gun.gunParticles.SetActive (false);
		Host.Child ("Gun audio", gun.gameObject).AddComponent<AudioSource> ();
		laser = gun.gameObject.AddComponent<LazerRay> ();
		laser.weaponInd = 1;
		laser.thrust = 500;
		laser.lazerRayPosition = gun.transform;
		// The ray template is itself a root, so each ray fired is a copy named Laser ray(Clone).
		laser.lazerRayGO = Host.Add<Rigidbody> ("Laser ray").gameObject;

		GameObject monster = Host.Add<AdvancedAiEnemy> ("Monster").gameObject;
		AsteroidMonster asteroid = Host.Add<AsteroidMonster> ("Asteroid");
		asteroid.gameObject.AddComponent<Rigidbody> ();
		asteroid.Explosion = new GameObject ("Explosion");
		asteroid.Monsters = new Object[] { monster };
		spawner = Host.Add<InstantiateMonster> ("Spawner");
		spawner.gameObject.tag = "MonsterInstantiater";
		spawner.asteroid = asteroid.gameObject;
		spawner.thrust = 1000;
		// Both sky points are 200 up and 100 apart; a thrust of 1000 gives a falling asteroid a
		// velocity of (0, -1000, 0).
		spawner.AsteroidPosition = new [] { Host.Point ("Sky north", 0, 200, 50), Host.Point ("Sky south", 0, 200, -50) };
		spawner.Retreaters = new [] { Host.Point ("Cave", 30, 0, 0), Host.Point ("Crater", -30, 0, 0) };

		enemyCount = Host.Add<EnemyCount> ("Enemy count");
		enemyCount.gameObject.tag = "EnemyCount";
		// Three enemies with a stop number of 1: the tests show that an enemy killed at a count of
		// 1 sends no asteroid.
		enemyCount.enemiesNumber = 3;
		enemyCount.stopSpawnEnemiesNumber = 1;
		enemy = Host.Add<DecreaseEnemySliderLife> ("Enemy");
		// With RandomMonsterInstantiation off, a dead enemy's asteroid starts 10 above this point,
		// at (10, 10, 10).
		enemy.transform.position = new Vector3 (10, 0, 10);
		enemy.monstersNumber = new [] { 0 };
		Host.Child ("Life bar", enemy.gameObject).AddComponent<Slider> ().value = 100;
		ground = Host.Add<Collider> ("Ground");
		ground.gameObject.tag = "Ground";

		lift = Host.Add<AscenceurHandler> ("Lift");
		lift.gameObject.AddComponent<Animator> ();
		lift.animationName = "Up";
		lift.teleportDestination = Host.Point ("Lift top", 0, 50, 0);

		// Both pause scripts share one object, so a message sent to it reaches both.
		GameObject pause = new GameObject ("Pause menu");
		menuButton = pause.AddComponent<SceneLoader> ();
		loading = pause.AddComponent<LoadAsyncScene> ();
		loading.sceneToLoad = "Level 2";
		loading.loadingImage = Host.Child ("Loading image", pause);
		loading.loadingImage.SetActive (false);
		loading.loadingBar = Host.Child ("Loading bar", pause).AddComponent<Slider> ();
		Host.Texts (loading);

		// Awake and Start come last, after every field and tag is set.
		Host.Send ("Awake");
		Host.Send ("Start");
	}
}

public class MenuScene {
	public CloudUserData cud;
	public PlayerData pdata;
	public CloudUserHandler accounts;
	public LoadScene play;
	public NewBehaviourScript unlock;
	public UserSignUp signUp;
	public UserSignIn signIn;
	public GettingCurrentUser currentUser;
	public StoreObject store;
	public QueryingObject query;
	public UpdateObject update;
	public RestoreObject restore;

	public MenuScene () {
		SceneManager.LoadScene ("Menu");
		// Both scripts on GameData load from the saves when Awake is sent below.
		GameObject gameData = new GameObject ("GameData") { tag = "GameData" };
		cud = gameData.AddComponent<CloudUserData> ();
		pdata = gameData.AddComponent<PlayerData> ();

		accounts = Host.Add<CloudUserHandler> ("Canvas");
		// A child, so it gets no messages of its own; its activeSelf starts true.
		accounts.accounts = Host.Child ("Accounts panel", accounts.gameObject);
		Host.Texts (accounts);

		play = Host.Add<LoadScene> ("Play");
		play.sceneName = "Level";
		play.info = Host.Child ("Install info", play.gameObject);
		play.info.SetActive (false);
		unlock = Host.Add<NewBehaviourScript> ("Unlock");

		// The Kii samples share their fields as a sample screen would.
		GameObject samples = new GameObject ("Kii samples");
		signUp = samples.AddComponent<UserSignUp> ();
		Host.Texts (signUp);
		signIn = samples.AddComponent<UserSignIn> ();
		// Shared Text objects, so a name typed for signUp is the one signIn sends.
		signIn.name = signUp.name;
		signIn.password = signUp.password;
		currentUser = samples.AddComponent<GettingCurrentUser> ();
		store = samples.AddComponent<StoreObject> ();
		Host.Texts (store);
		query = samples.AddComponent<QueryingObject> ();
		Host.Texts (query);
		update = samples.AddComponent<UpdateObject> ();
		update.theObject = query.theObject;
		update.coins = store.coins;
		restore = samples.AddComponent<RestoreObject> ();
		// Set before Texts, so Texts keeps store's idText and fills only restore's other Text
		// fields.
		restore.idText = store.idText;
		Host.Texts (restore);

		Host.Send ("Awake");
		Host.Send ("Start");
	}
}
