// What the game does, played through the example's scene and commands, then the rules it rests on.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives a host through text commands and checks both what they print and the live scene
/// objects; tests share GameManager.GM, PlayerPrefs and the random state, so the assembly attribute
/// above runs them one at a time.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Replaced by each Launch or Host.Flurry call, so a test may switch hosts partway, as
	/// EscapeQuitsTheGameAndTheFlurryScreen does.
	/// </summary>
	Host host;
	/// <summary>
	/// Holds all output of every Do call in this test; Launch does not clear it, so output from
	/// earlier launches in the same test stays searchable, and tests take printed.Length as a mark
	/// to search only what came after.
	/// </summary>
	string printed = "";

	static GameManager GM => GameManager.GM;
	static Transform Bulb => GM.Player.transform;
	static bool Grounded => GM.Player.GetComponent<PlayerMovement>().Grounded;

	/// <summary>A new game scene, with what outlives a scene (saved prefs, the ad flags, the random state) set afresh.</summary>
	void Launch(bool run = true)
	{
		// Without this, a best distance saved by an earlier test would carry into the death and
		// best-value tests.
		PlayerPrefs.DeleteAll();
		adScript.receivedAd = adScript.loadingAd = false;
		// Seeding with 1 makes the spawner's random picks the same on every run, which tests that
		// wait for a named platform, such as Easy_1, depend on.
		UnityEngine.Random.InitState(1);
		host = Host.Game();
		// Passing false leaves the start screen up, for tests of the start UI, sign-in, sharing
		// and quitting.
		if (run)
			Do("click TapToPlay\nwait 40");
	}

	string Do(string commands)
	{
		// The return value holds only this call's output, while printed keeps it for later Until
		// conditions and Contains checks.
		var output = host.Run(commands);
		printed += output;
		return output;
	}

	void Until(Func<bool> done, int frames = 3000)
	{
		// done is checked before each wait, so a condition already true costs no wait; with frames
		// 30 it allows 30 waits (i from 0 to 29) and fails with "timed out" when i reaches 30.
		for (int i = 0; !done(); i++) {
			Assert.True(i < frames, "timed out");
			Do("wait 1");
		}
	}

	/// <summary>
	/// Gives the first object with exactly that name, or null, hence the ?. when the platform may
	/// not exist yet.
	/// </summary>
	static GameObject Find(string name) => Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name);
	/// <summary>
	/// Keeps only objects whose names end in (Clone), as Unity names copies made by Instantiate,
	/// which leaves out the start ground.
	/// </summary>
	static PlatformPrefabActivity[] Clones() => Object.FindObjectsOfType<PlatformPrefabActivity>().Where(p => p.name.EndsWith("(Clone)")).ToArray();

	/// <summary>A platform put where a hazard on it meets the bulb.</summary>
	static GameObject Clone(string prefab, float x) =>
		Object.Instantiate(GM.spawner.Obj.Single(o => o.name == prefab), new Vector3(x, -4), Quaternion.identity);

	/// <summary>
	/// Searches direct children only, and First throws when none matches; names such as "anvil "
	/// with a trailing space are matched as they stand.
	/// </summary>
	static Transform Child(GameObject g, string name) => g.transform.Cast<Transform>().First(t => t.name == name);

	[Fact]
	public void TapToPlayStartsTheRun()
	{
		// Launching without a run lets the click's own output be checked before any wait;
		// startplay is looked for only after the 40 waits.
		Launch(false);
		Assert.Contains("panels: StartUI", Do("show"));
		Assert.Contains("sound: letsGo\nflurry: event Play Event\nbanner: hidden\n", Do("click TapToPlay"));
		Do("wait 40");
		Assert.Contains("startplay", printed);
		Assert.Contains("panels: GamePlayUI\n", Do("show"));
		Assert.False(GM.Player.GetComponent<Rigidbody2D>().isKinematic);
		Assert.True(GM.Player.GetComponent<PlayerMovement>().enabled && GM.spawner.enabled);
	}

	[Fact]
	public void RunScrollsTheWorldCountsDistanceAndEasesTheBulbBack()
	{
		Launch();
		float ground = GM.InitialGround.transform.position.x, cloud = Find("Cloud").transform.position.x;
		// Moving the bulb to x -4 lets the last assert see it eased back toward -5 without
		// reaching it; the ground moving left by 10, to one decimal, shows the world scrolls
		// instead of the bulb.
		Bulb.position = new Vector3(-4, Bulb.position.y);
		Do("wait 120");
		Assert.Equal(-10, GM.InitialGround.transform.position.x - ground, 1);
		Assert.True(Find("Cloud").transform.position.x < cloud, Find("Cloud").transform.position.x + " " + cloud);
		Assert.True(GM.distance > 10);
		Assert.Contains($"text DistanceText: Distance: {Mathf.Round(GM.distance)}m", Do("show"));
		Assert.InRange(Bulb.position.x, -4.9f, -4.1f);
	}

	[Fact]
	public void TapOrSwipeUpJumpsAndLandingsSoundByPlatform()
	{
		// Two jumps, a tap from the start ground and a swipe up once Easy_1 is within x 6, each
		// landing back at y -3; the mark limits the search for sound: side to output after the
		// swipe.
		Launch();
		Do("tap\nwait 5");
		Assert.Contains("jump", printed);
		Assert.True(Bulb.position.y > -2.5);
		Until(() => Grounded);
		Assert.Equal(-3, Bulb.position.y, 1);
		Until(() => Clones().Any(c => c.name == "Easy_1(Clone)" && c.transform.position.x < 6));
		Do("swipe up\nwait 10");
		Assert.True(Bulb.position.y > -2.5);
		int mark = printed.Length;
		Until(() => printed.Substring(mark).Contains("sound: side"), 200);
		Assert.Equal(-3, Bulb.position.y, 1);
	}

	[Fact]
	public void SwipeDownDropsThroughAFallingPlatform()
	{
		// The tap lands the bulb on the attached platform at y near -0.25, signalled by sound:
		// down; after swipe down it must be grounded below -2.9 within 30 waits.
		Launch();
		Until(() => Find("Attached_Platform_01")?.transform.position.x < 4);
		Do("tap");
		Until(() => printed.Contains("sound: down"), 200);
		Assert.Equal(-0.25, Bulb.position.y, 1);
		Do("swipe down");
		Until(() => Grounded && Bulb.position.y < -2.9f, 30);
	}

	[Fact]
	public void EnteringAPlatformSpawnsTheNextAfterItWithStarsAndRollingTyres()
	{
		// The first clone sits 18 right of the start ground and the next 16 after it, with a
		// different name; a Medium_1 placed at x 0 must have its tyre rolling, at local x below 5,
		// after 30 waits.
		Launch();
		var first = Clones().Single();
		Assert.Equal(GM.InitialGround.transform.position.x + 18, first.transform.position.x, 1);
		Assert.Contains(first.transform.Cast<Transform>(), t => t.name == "Star" && t.gameObject.activeSelf);
		Until(() => Clones().Length == 2);
		var second = Clones()[1];
		Assert.Equal(16, second.transform.position.x - first.transform.position.x, 1);
		Assert.NotEqual(first.name, second.name);
		var tyre = Child(Clone("Medium_1", 0), "RollingTyre");
		Do("wait 30");
		Assert.True(tyre.GetComponent<RollingTires>().startRolling);
		Assert.True(tyre.localPosition.x < 5);
	}

	[Fact]
	public void StarsAreCollectedAndScored()
	{
		Launch();
		// Counting tagged collectables before and after the first point checks that exactly one
		// was removed when scored.
		int lit = Object.FindObjectsOfType<GameObject>().Count(g => g.tag == "collectable");
		Until(() => GM.ScoreText.text == "Score : 1");
		Assert.Contains("sound: star", printed);
		Assert.Equal(lit - 1, Object.FindObjectsOfType<GameObject>().Count(g => g.tag == "collectable"));
	}

	[Fact]
	public void HazardsBounceDashKillAndThrow()
	{
		// Five separate runs, each placing one platform in the bulb's path: Easy_1 at -11 springs
		// it upward faster than 10, Medium_1 at -6.9 dashes with camera shake and then continues,
		// the anvil with its two flags changed also dashes, Difficult_1 at -3 kills, and that
		// platform's ThrowUp child rises above y 0.
		Launch();
		Clone("Easy_1", -11);
		Do("wait 3");
		// Exactly one spring line is required, so a second bounce within the 3 waits fails the
		// test.
		Assert.Single(printed.Split('\n'), l => l == "sound: spring");
		Assert.True(GM.Player.GetComponent<Rigidbody2D>().velocity.y > 10);

		Launch();
		Clone("Medium_1", -6.9f);
		Do("wait 3");
		Assert.True(GM.Player.GetComponent<Animator>().GetBool("Dash"));
		Assert.True(Camera.main.GetComponent<cameraShake>().shakeCamera);
		Do("wait 40");
		Assert.Contains("continuerun", printed);

		Launch();
		var block = Child(Clone("Medium_1", -8), "anvil ").GetComponent<PlayersHit>();
		block.Uprays = true;
		block.Leftrays = false;
		Do("wait 3");
		Assert.True(GM.Player.GetComponent<Animator>().GetBool("Dash"));
		Assert.True(Camera.main.GetComponent<cameraShake>().shakeCamera);

		Launch();
		Clone("Difficult_1", -3);
		Do("wait 20");
		Assert.Contains("sound: ouch", printed);
		Assert.False(GM.Player.GetComponent<PlayerMovement>().enabled);

		Launch();
		var throwUp = Child(Clone("Difficult_1", -8.5f), "ThrowUp");
		Do("wait 2");
		Assert.True(throwUp.position.y > 0);
	}

	[Fact]
	public void FallingOffKillsAndPlatformsThatLeaveTheScreenGo()
	{
		// Once the first clone is gone the start ground is off, and disabling the spawner leaves
		// nothing to land on; after the scream and 70 more waits the ground is active again at (0,
		// -4).
		Launch();
		var first = Clones().Single().gameObject;
		Until(() => !first);
		Assert.False(GM.InitialGround.activeSelf);
		GM.spawner.enabled = false;
		Until(() => printed.Contains("sound: scream"));
		Do("wait 70");
		Assert.Contains("\ndead\n", printed);
		Assert.True(GM.InitialGround.activeSelf);
		Assert.Equal(new Vector2(0, -4), (Vector2)GM.InitialGround.transform.position);
	}

	/// <summary>Spikes kill: the best values are saved, then after the delay the world is reset behind the game-over screen.</summary>
	void DieOnSpikes()
	{
		Launch();
		Do("wait 60");
		Clone("Difficult_1", -3);
		// The save is reported before game over shows, which
		// DeathSavesTheBestAndShowsGameOverAfterTheDelay checks next.
		Until(() => printed.Contains("Best Distance Reported"), 60);
	}

	[Fact]
	public void DeathSavesTheBestAndShowsGameOverAfterTheDelay()
	{
		DieOnSpikes();
		float distance = Mathf.Round(GM.distance);
		Assert.Equal(distance, PlayerPrefs.GetFloat("BestDistance"));
		Assert.Equal("Best: " + distance, GM.BestDistance.text);
		Assert.Equal("Distance: " + distance, GM.CurrDistance.text);
		Assert.Equal(GM.BestDistance.text, GM.BestDistanceMesh.GetComponent<TextMesh>().text);
		// Just after the save the gameplay panel is still up; only after 130 more waits do the
		// banner, the interstitial and the game-over panel show, with clones cleared, distance 0
		// and the bulb back at x -5.
		Assert.Contains("panels: GamePlayUI\n", Do("show"));
		var screen = Do("wait 130\nshow");
		Assert.Contains("banner: shown at Bottom_Centered", screen);
		Assert.Contains("interstitial: shown, then closed", screen);
		Assert.Contains("panels: GameOverUI\n", screen);
		Assert.Empty(Clones());
		Assert.Equal(0, GM.distance);
		Assert.Equal(-5, Bulb.position.x);
	}

	[Fact]
	public void PlayAgainAfterGameOver()
	{
		DieOnSpikes();
		Do("wait 130");
		int mark = printed.Length;
		// A Spawn after the mark shows the new run spawns again, and a distance between 1 and 5
		// after 60 waits shows it restarted from 0.
		Assert.Contains("panels: GamePlayUI\n", Do("click TapToPlay\nwait 60\nshow"));
		Assert.Contains("Spawn", printed.Substring(mark));
		Assert.InRange(GM.distance, 1, 5);
		Assert.True(GM.Player.GetComponent<PlayerMovement>().enabled);
	}

	[Fact]
	public void PauseAndTheBackgroundFreezeThenCountDown()
	{
		// While paused, distance stays fixed at timeScale 0; the second Pause click counts down 3,
		// 2, 1 about a second apart before scale returns to 1, and 190 waits after foreground also
		// reach 1 again.
		Launch();
		Do("click Pause");
		float distance = GM.distance;
		Do("wait 60");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(distance, GM.distance);
		Assert.True(Startscript.sc.PlayBtn.activeSelf);
		Assert.Contains("text Timer: 3\n", Do("click Pause\nshow"));
		Assert.Contains("text Timer: 2\n", Do("wait 65\nshow"));
		Assert.Contains("text Timer: 1\n", Do("wait 61\nshow"));
		Do("wait 60");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Startscript.sc.PauseBtn.activeSelf);
		Do("background");
		Assert.Equal(0, Time.timeScale);
		Do("foreground\nwait 190");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SoundOffSilencesEffectsAndMusicUntilOn()
	{
		// The score rising to 1 with no sound: star while off, then to 2 with it once on, shows
		// the star effect follows the toggle, as do both audio sources' enabled flags.
		Launch();
		var sources = GM.GetComponents<AudioSource>();
		Do("click OFFSound");
		Until(() => GM.ScoreText.text == "Score : 1");
		Assert.DoesNotContain("sound: star", printed);
		Assert.False(sources[0].enabled || sources[1].enabled);
		Assert.True(Startscript.sc.StartSoundOffBtn.activeSelf);
		Do("click ONSound");
		Until(() => GM.ScoreText.text == "Score : 2");
		Assert.Contains("sound: star", printed);
		Assert.True(sources[0].enabled && sources[1].enabled);
	}

	[Fact]
	public void SignInAtStartAndBeforeTheLeaderboardAndAchievements()
	{
		// Signing out before launch makes the first wait sign in; signing out again shows the
		// leaderboard click signs in first, after which achievements print with nothing before
		// them.
		PlayGamesPlatform.Instance.SignOut();
		Launch(false);
		Assert.Contains("play games: signed in\nuser logged in", Do("wait 1"));
		PlayGamesPlatform.Instance.SignOut();
		Assert.Contains("play games: signed in\nleaderboard:", Do("click ShowLeaderboard"));
		Assert.StartsWith("achievements:", Do("click ShowAchievement"));
	}

	[Fact]
	public void ShareSendsAScreenshotWithTheBestDistance()
	{
		Launch(false);
		PlayerPrefs.SetFloat("BestDistance", 123);
		// The best distance 123 set after launch appears in the share text, and the
		// BestDistanceMesh is inactive afterwards.
		Assert.Contains("share: The Bulb Runner | #bulb #runner #distance 123 | image 1280x720", Do("click takeScreenShot"));
		Assert.False(GM.BestDistanceMesh.activeSelf);
	}

	[Fact]
	public void InterstitialIsKeptLoadedAndABannerIsHiddenDuringPlay()
	{
		Launch();
		Assert.Contains("interstitial: loaded", printed);
		// Host.Printed captures output of a direct call; a banner asked for during play prints the
		// notice and is hidden, and after showAd the next wait loads another interstitial.
		Assert.EndsWith("Recived ad while gamePlay\nbanner: hidden\n", Host.Printed(() => AdmobAd.Instance().ShowBannerAd()));
		Host.Printed(adScript.showAd);
		Assert.Contains("interstitial: loaded", Do("wait 1"));
	}

	[Fact]
	public void EscapeQuitsTheGameAndTheFlurryScreen()
	{
		Launch(false);
		// Quit must be the last line and the later show must print no panels; the Flurry screen,
		// in a new host, prints only the quit line.
		var output = Do("key escape\nshow");
		Assert.EndsWith("application quit\n", output);
		Assert.DoesNotContain("panels:", output);
		Assert.True(host.Quit);
		host = Host.Flurry();
		Assert.Equal("application quit\n", Do("key escape"));
	}

	[Fact]
	public void FlurryScreenButtonsLogAndTimeEvents()
	{
		host = Host.Flurry();
		// Lines are checked with Contains, so the order in which the four event lines appear is
		// not tested.
		var output = Do("tap 100 590\ntap 360 590\ntap 600 590\ntap 100 490\nwait 30\ntap 360 490\ntap 600 490");
		Assert.Contains("flurry: event TEST_EVENT_NO_PARAMS_LinuxPlayer\n", output);
		Assert.Contains("flurry: event TEST_EVENT_WITH_PARAMS_LinuxPlayer {key0=val0, key1=val1, key2=val2}\n", output);
		Assert.Contains("flurry: ended TEST_EVENT_TIMED_LinuxPlayer after 0.53 s\n", output);
		Assert.Contains("flurry: ended TEST_EVENT_TIMED_WITH_PARAMS_LinuxPlayer after 0.53 s {end_key0=end_val0, end_key1=end_val1, end_key2=end_val2}\n", output);
	}

	[Fact]
	public void EditorMenusResizeAnvilsAndMoveParticlesForward()
	{
		Launch(false);
		// The resize menu prints resize and 1 and sets the anvil collider to 1.5 by 0.8; the
		// sorting menu moves both the scene's Particles and a new object with a
		// MyParticleSystemRenderer to Foreground.
		var anvil = Child(Clone("Medium_1", 20), "anvil ");
		Assert.Equal("resize\n1\n", Do("menu Resize Collider"));
		Assert.Equal(new Vector2(1.5f, 0.8f), anvil.GetComponent<BoxCollider2D>().size);
		var sparks = new GameObject("Sparks");
		sparks.AddComponent<Renderer>();
		sparks.AddComponent<MyParticleSystemRenderer>();
		Do("menu Change Sorting Layer");
		Assert.Equal("Foreground", Find("Particles").GetComponent<Renderer>().sortingLayerName);
		Assert.Equal("Foreground", sparks.GetComponent<Renderer>().sortingLayerName);
	}

	[Fact]
	public void SpawnerFollowsTheDistanceTiersAndNeverRepeatsTheLast()
	{
		Launch();
		// For each distance, the types among 20 spawns must equal the tier exactly: 200 gives only
		// Easy, 350 adds Medium, 351 adds Difficult, and no two spawns in a row share a name.
		foreach (var (distance, allowed) in new[] { (200f, "Easy"), (350f, "Easy Medium"), (351f, "Easy Medium Difficult") }) {
			GM.distance = distance;
			var spawned = new List<PlatformPrefabActivity>();
			Host.Printed(() => {
				for (int i = 0; i < 20; i++) {
					GM.spawner.Spawn();
					spawned.Add(Clones().Last());
				}
			});
			Assert.Equal(allowed, string.Join(" ", spawned.Select(p => p.type).Distinct().OrderBy(t => t)));
			Assert.All(spawned.Zip(spawned.Skip(1)), pair => Assert.NotEqual(pair.First.name, pair.Second.name));
		}
		GM.distance = 0;
		// With Easy_2 removed, Easy_1 is the only Easy choice left at distance 0, so two spawns in
		// a row both give it.
		GM.spawner.Obj = GM.spawner.Obj.Where(o => o.name != "Easy_2").ToArray();
		Host.Printed(() => { GM.spawner.Spawn(); GM.spawner.Spawn(); });
		Assert.Equal(new[] { "Easy_1(Clone)", "Easy_1(Clone)" }, Clones().TakeLast(2).Select(c => c.name));
	}

	[Fact]
	public void BestScoreAndDistanceOnlyRise()
	{
		// The first death saves 30 from 30.4 and score 1; a death at 12 leaves both bests, and
		// 45.6 with two more UpdateScore calls saves 46 and 2, so distance is rounded and a best
		// changes only when beaten.
		Launch();
		GM.distance = 30.4f;
		GM.UpdateScore();
		Host.Printed(() => GM.Death(0));
		Do("wait 1");
		GM.distance = 12;
		Host.Printed(() => GM.Death(0));
		Assert.Equal(30, PlayerPrefs.GetFloat("BestDistance"));
		Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
		Do("wait 1");
		GM.distance = 45.6f;
		GM.UpdateScore();
		GM.UpdateScore();
		Host.Printed(() => GM.Death(0));
		Assert.Equal(46, PlayerPrefs.GetFloat("BestDistance"));
		Assert.Equal(2, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void EveryFiftyMetresSpeedsUpAndRaisesThePitchUntilTheCap()
	{
		// From 49.7, crossing 50 within 2 waits raises timeScale to 1.05 and pitch to 1.01; from a
		// forced 1.65, crossing 100 records maxDistance 100 but leaves scale and pitch unchanged.
		Launch();
		var music = GM.GetComponents<AudioSource>()[0];
		GM.distance = 49.7f;
		Do("wait 2");
		Assert.Equal(1.05f, Time.timeScale, 3);
		Assert.Equal(1.01f, music.pitch, 3);
		Time.timeScale = 1.65f;
		GM.distance = 99.7f;
		Do("wait 1");
		Assert.Equal(100, GM.maxDistance);
		Assert.Equal(1.65f, Time.timeScale, 3);
		Assert.Equal(1.01f, music.pitch, 3);
	}

	[Fact]
	public void PauseKeepsTheSpedUpScaleThroughTheBackground()
	{
		// The sped-up 1.05 must still hold after pause, background, foreground and the countdown,
		// instead of falling back to 1.
		Launch();
		GM.distance = 49.7f;
		Do("wait 1\nclick Pause\nbackground\nforeground\nwait 200");
		Assert.Equal(1.05f, Time.timeScale, 3);
	}

	[Fact]
	public void AchievementsArePostedForEachThresholdReached()
	{
		Launch();
		// Each death posts one line per 500-metre step of the saved best, from ACHIEVEMENT_500_ID
		// up, so 499 posts none and 3000 posts six.
		foreach (var (best, count) in new[] { (499f, 0), (500f, 1), (1000f, 2), (1500f, 3), (2000f, 4), (2500f, 5), (3000f, 6) }) {
			PlayerPrefs.SetFloat("BestDistance", best);
			var posted = Host.Printed(() => GM.Death(0)).Split('\n').Where(l => l.StartsWith("Best Distance Achieved is: ")).ToList();
			Assert.Equal(Enumerable.Range(1, count).Select(i => $"Best Distance Achieved is: ACHIEVEMENT_{i * 500}_ID"), posted);
		}
	}
}
