// The scenes that Unity would load, built through the scripts' own fields and components: the game
// (camera, UI, bulb, initial ground, spawner and its prefabs, death trigger, decorations) and the
// Flurry test screen. Clips are named placeholders; there is no art.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class Host
{
	/// <summary>
	/// Speed is given to every platform's PlatformPrefabActivity; GroundY is the y of each platform
	/// root, and the bulb is placed from it.
	/// </summary>
	const float Speed = 5, GroundY = -4;

	public static Host Flurry()
	{
		SceneManager.NewScene();
		// The camera is tagged MainCamera because Camera.main finds only an enabled camera with
		// that tag.
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		Make("FlurryAnalyticsTest").AddComponent<FlurryAnalyticsTest>();
		return new Host();
	}

	public static Host Game()
	{
		SceneManager.NewScene();
		var camera = Make("Main Camera", 0, 0, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<cameraShake>().enabled = false;
		var start = camera.AddComponent<Startscript>();

		var startUI = Make("StartUI");
		Label(startUI, "Title", "The Bulb Runner");
		Label(startUI, "Hint", "Tap to play");
		var play = Make("GamePlayUI", active: false);
		var debug = Make("Debug", play, active: false);
		var over = Make("GameOverUI", active: false);
		var bestMesh = Make("BestDistanceMesh", active: false);
		bestMesh.AddComponent<TextMesh>();

		// At y GroundY + 1.01 = -2.99 the 1x1 box reaches down to -3.49, 0.01 above the ground
		// surface's top at -3.5 (root at -4, box 1 high), with boxes centred on their objects.
		var bulb = Make("Bulb", -5, GroundY + 1.01f, "Player", 16);
		Box(bulb, 1, 1);
		bulb.AddComponent<Rigidbody2D>().isKinematic = true;
		var animator = bulb.AddComponent<Animator>();
		// With the Animator here, setting bool play to true sends startplay 0.5 s later if the
		// bulb is still active; setting it false first cancels the pending message.
		animator.AddEvent("play", 0.5f, "startplay");
		animator.AddEvent("jump", 0.5f, "StopJump");
		animator.AddEvent("Dash", 0.5f, "continueRun");
		animator.AddEvent("SpikeDead", 0.2f, "PlaySpikeSound");
		var move = bulb.AddComponent<PlayerMovement>();
		move.enabled = false;
		move.jumpHeight = 9;
		move.DownRayDist = 0.5f;
		move.UpRayDist = 1.5f;
		move.skin = 0.05f;
		// These labels hang under Debug, itself inactive under the inactive GamePlayUI.
		move.firstif = Label(debug, "firstif", "");
		move.secondif = Label(debug, "secondif", "");
		move.SidePlatformSound = new AudioClip("side");
		move.TrianglePlatformSound = new AudioClip("triangle");
		move.DownPlatformSound = new AudioClip("down");
		move.SpringSound = new AudioClip("spring");
		bulb.AddComponent<runanim>().ouchSound = new[] { new AudioClip("ouch") };

		// Not a prefab, so it stands in the scene at x 0 with stars at 0, 3 and 6; its trigger box
		// and activity are then turned off.
		var ground = Platform("JunkYardInitialGround", 0, Type.Easy, 20, false, 0, 3, 6);
		ground.GetComponent<BoxCollider2D>().enabled = false;
		ground.GetComponent<PlatformPrefabActivity>().enabled = false;
		Surface(ground, "Ground", 0, 0, 20, 1, "NonFalling");

		// Prefab roots have no parent and prefab set, so activeInHierarchy is false for them and
		// all their children; they are held as originals in spawner.Obj.
		var easy1 = Platform("Easy_1", 0, Type.Easy, 16, true, -4, 0, 4);
		Surface(easy1, "Surface", 0, 0, 16, 1, "NonFalling").AddComponent<HingeJoint2D>();
		// Local y 0.65 puts the 0.3-high spring from 0.5 to 0.8, right on the surface, whose
		// 1-high box tops out at 0.5.
		var spring = Make("Spring", easy1, 6, 0.65f, "Spring");
		Box(spring, 0.6f, 0.3f, true);
		spring.AddComponent<Animator>().AddEvent("JumpLikeSpring", 0.3f, "StopSpring");
		Hit(spring, true, false);
		var easy2 = Platform("Easy_2", 0, Type.Easy, 16, true, -4, 4, 7);
		Surface(easy2, "Surface", 0, 0, 16, 1, "NonFalling").AddComponent<SpringJoint2D>();
		Surface(easy2, "Attached_Platform_01", 0, 3, 6, 0.5f, "Falling").AddComponent<SpringJoint2D>();
		var medium = Platform("Medium_1", 0, Type.Medium, 16, true, -5, -2, 6);
		Surface(medium, "Surface", 0, 0, 16, 1, "NonFalling");
		var anvil = Make("anvil ", medium, 3, 1, "Block");
		Box(anvil, 1, 1, true);
		Hit(anvil, false, true);
		Make("RollingTyre", medium, 5, 1).AddComponent<RollingTires>();
		// Gap 2 puts this root at x 2. Its three surfaces span -8 to 2, 2.05 to 4.95 and 5 to 8
		// locally, inside the 16-wide trigger box from -8 to 8.
		var hard = Platform("Difficult_1", 2, Type.Difficult, 16, true, -6, 0, 7);
		Surface(hard, "Surface", -3, 0, 10, 1, "NonFalling");
		var throwUp = Surface(hard, "ThrowUp", 3.5f, 0, 2.9f, 1, "ThrowUp");
		throwUp.AddComponent<Rigidbody2D>().gravityScale = 0;
		Hit(throwUp, true, false);
		Surface(hard, "Surface", 6.5f, 0, 3, 1, "NonFalling");
		var spikes = Make("Spikes", hard, -2, 0.65f, "DeathTrigger");
		Box(spikes, 1, 0.3f, true);
		Hit(spikes, true, false);

		// Disabled after adding; Obj keeps the order easy1, easy2, medium, hard.
		var spawner = Make("Spawner", tag: "spawnar").AddComponent<MultiTierPlatformSpawner>();
		spawner.enabled = false;
		spawner.Obj = new[] { easy1, easy2, medium, hard };
		spawner.InitialGround = ground;

		var death = Make("FallingDeathTrigger");
		Box(death, 1, 1, true);
		death.AddComponent<Rigidbody2D>().isKinematic = true;
		death.AddComponent<FallingDeathTrigger>().ScreamSound = new AudioClip("scream");
		// Two clouds at x 0 and 10, each with a TileSize of 20, added and then disabled.
		foreach (var x in new[] { 0f, 10f }) {
			var cloud = Make("Cloud", x, 3).AddComponent<CloudScrolling>();
			cloud.scrollSpeed = 1;
			cloud.TileSize = 20;
			cloud.enabled = false;
		}
		Make("Gear", 7, 4).AddComponent<Rotateall>();
		var particles = Make("Particles");
		particles.AddComponent<GUITexture>();
		particles.AddComponent<Renderer>();
		particles.AddComponent<MyParticleSystemRenderer>();

		var manager = Make("GameManager");
		var gm = manager.AddComponent<GameManager>();
		manager.AddComponent<adScript>();
		manager.AddComponent<AudioSource>();
		manager.AddComponent<AudioSource>();
		manager.AddComponent<ChangeCollSize>();
		// nelsonSound is not public, so it is set by reflection; if the field were not there,
		// GetField would give null and SetValue would throw.
		typeof(GameManager).GetField("nelsonSound", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(gm, new[] { new AudioClip("star") });
		gm.Player = bulb;
		gm.InitialGround = ground;
		gm.spawner = spawner;
		// Each panel is shared: GameManager and Startscript hold the same objects, so either can
		// show or hide them.
		gm.StartUI = start.StartUI = startUI;
		gm.GamePlayUI = start.GamePlayUI = play;
		gm.GameOverUI = start.GameOverUI = over;
		gm.ScoreText = Label(play, "ScoreText", "Score : 0");
		gm.Distance = Label(play, "DistanceText", "Distance: 0m");
		gm.GameOver = start.GameOver = Label(over, "GameOver", "Game Over");
		gm.CurrDistance = Label(over, "CurrDistance", "");
		gm.BestDistance = Label(over, "BestDistance", "");
		gm.SpringSound = new AudioClip("spring");
		gm.DistanceMesh = start.DistanceMesh = Make("DistanceMesh", active: false);
		gm.BestDistanceMesh = start.BestDistanceMesh = bestMesh;
		gm.localDistText = "Distance: ";
		gm.localBestDistText = "Best: ";

		start.BulbAnim = animator;
		start.spawner = spawner;
		start.initground = ground.GetComponent<PlatformPrefabActivity>();
		// PauseBtn starts active and PlayBtn inactive, both under GamePlayUI, so neither is in the
		// scene until that panel is shown.
		start.PauseBtn = Make("PauseBtn", play);
		start.PlayBtn = Make("PlayBtn", play, active: false);
		start.timerTxt = Label(play, "Timer", "", false);
		start.StartSoundOffBtn = Make("StartSoundOffBtn", startUI, active: false);
		start.GameOverSoundOffBtn = Make("GameOverSoundOffBtn", over, active: false);
		start.SpriteLogo = Make("Logo", active: false);
		start.letsGo = new AudioClip("letsGo");
		// These three panels are what the show command lists when active.
		return new Host { panels = new[] { startUI, play, over } };
	}

	static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", int layer = 0, bool active = true, bool prefab = false) =>
		Make(name, null, x, y, tag, layer, active, prefab);

	/// <summary>A child is put under its parent before it has components, so that a prefab's children get no messages.</summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, string tag = "Untagged", int layer = 0, bool active = true, bool prefab = false)
	{
		// prefab is set in the initializer, before any component is added, so AddComponent already
		// treats a root prefab as outside the scene.
		var g = new GameObject(name) { tag = tag, layer = layer, prefab = prefab };
		// The parent is set before SetActive, so activeInHierarchy already follows the parent's
		// state; x and y are local to the parent.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y);
		g.SetActive(active);
		return g;
	}

	static BoxCollider2D Box(GameObject g, float width, float height, bool trigger = false)
	{
		var box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static Text Label(GameObject parent, string name, string text, bool active = true)
	{
		var label = Make(name, parent, active: active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>A platform's root: a tall trigger box that spawns the next one on entry, its scrolling, and unlit stars at the bulb's height.</summary>
	static GameObject Platform(string name, float gap, Type type, float width, bool prefab, params float[] stars)
	{
		// The root sits at (gap, GroundY), tagged Respawn, with a trigger box 24 high and as wide
		// as the platform.
		var root = Make(name, gap, GroundY, "Respawn", prefab: prefab);
		Box(root, width, 24, true);
		var activity = root.AddComponent<PlatformPrefabActivity>();
		activity.Speed = Speed;
		activity.type = type;
		foreach (var x in stars) {
			// Stars sit 1.5 above the root, at world y -2.5 when the root is at GroundY, within
			// the bulb's height; they start inactive and are listed in StarList.
			var star = Make("Star", root, x, 1.5f, "collectable", active: false);
			Box(star, 0.5f, 0.5f, true);
			activity.StarList.Add(star);
		}
		return root;
	}

	static GameObject Surface(GameObject parent, string name, float x, float y, float width, float height, string tag)
	{
		// Layer 8 and a solid, non-trigger box, unlike the triggers of roots, stars and hazards.
		var surface = Make(name, parent, x, y, tag, 8);
		Box(surface, width, height);
		return surface;
	}

	static void Hit(GameObject g, bool up, bool left)
	{
		var hit = g.AddComponent<PlayersHit>();
		hit.NoOfRays = 3;
		hit.Uprays = up;
		hit.Leftrays = left;
	}
}
