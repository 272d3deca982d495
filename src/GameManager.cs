/*
 * Runs the run-and-die cycle as a scene-wide singleton reached through GM, which other scripts
 * such as the death trigger and the platform spawner call. During a run, CalDistance accumulates
 * distance and speeds up time, UpdateScore counts points, and FixPlayer eases the player back
 * toward its start x. Death saves the best values, freezes movement and scrolling, posts to Google
 * Play Games and then starts CallDeath. After a delay, CallDeath resets the player, ground,
 * platforms and UI and shows ads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Each Awake overwrites this, so if there are several instances, the last one to wake wins.
	/// </summary>
	public static GameManager GM;
	[SerializeField]
	private AudioClip[] nelsonSound;
	public GameObject Player;
	public GameObject InitialGround;
	public MultiTierPlatformSpawner spawner;
	
	//UI_elements
	public Text GameOver;
	public Text ScoreText;
	public Text Distance;
	public Text CurrDistance;
	public Text BestDistance;
	/// <summary>
	/// Distance run in the current life; the platform spawner reads it to pick difficulty tiers
	/// (200 or less gives easy only, up to 350 adds medium).
	/// </summary>
	public float distance;
	private int Score;
	public float maxDistance;
	private float SpeedOfPlatforms;
	//reset values
	public Vector2 initialgroundposition;
	private Vector2 initialplayerposition;
	private float Xinitialplayerposition;
	private Quaternion initialplayerrotation;
	private Vector3 IncreasedScale;
	private Vector3 DecreasedScale;
	//bool to see if you want to fix player position
	public bool ShouldFixPlayer = false;
	public GameObject StartUI;
	public GameObject GamePlayUI;
	public GameObject GameOverUI;
	//SFX
	public AudioClip SpringSound;
	//distance textmesh
	public GameObject DistanceMesh;
	public GameObject BestDistanceMesh;
	public string localDistText;
	public string localBestDistText;

	// Use this for initialization
	void Awake () {
		GM = this;
	}
	public void Start(){
		//For android use
		Debug.Log ("Login Started For Android");
		// A failed sign-in is ignored, and the later leaderboard and achievement calls skip
		// themselves while the user is unauthenticated.
		if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.Authenticate((bool success) => {
				if (success) {
					Debug.Log("user logged in");
				}
			});
		} 

		// Copies the platform speed once, so PlatformPrefabActivity.PFA must already be assigned,
		// and later changes to it are not seen by CalDistance.
		SpeedOfPlatforms = PlatformPrefabActivity.PFA.Speed;
		//Reset Related vars are initialized here
		initialgroundposition = InitialGround.transform.position;
		initialplayerposition = Player.transform.position;
		Xinitialplayerposition = initialplayerposition.x;
		initialplayerrotation = Player.transform.rotation;
		}
	void Update(){
		// Whenever no ad is loading or loaded, a new load starts, so CallDeath can find one ready.
		if (!adScript.loadingAd && !adScript.receivedAd) {
			Debug.Log("Loading Ad in Game Manger");
			adScript.loadAd ();
				}
	}

	public void Death(float time){
		Debug.Log ("distance" + distance);	
		// The key is written when missing, and otherwise only when the new value beats it, so
		// stored bests never drop.
		if (PlayerPrefs.HasKey ("BestScore")) {
			if (PlayerPrefs.GetInt ("BestScore") < Score) {
				PlayerPrefs.SetInt ("BestScore", Score);
			}		
		} 
		else {
			PlayerPrefs.SetInt ("BestScore", Score);
		}	
		if (PlayerPrefs.HasKey ("BestDistance")) {		
			// Distance is rounded before it is compared and stored; for example, a stored 120 and
			// a distance of 133.4 store 133, which the text below reads back.
			if (PlayerPrefs.GetFloat ("BestDistance") < Mathf.Round (distance)) {
				PlayerPrefs.SetFloat ("BestDistance", Mathf.Round (distance));
			}		
		}
		else {		
			PlayerPrefs.SetFloat ("BestDistance", Mathf.Round (distance));		
		}
		BestDistance.text = localBestDistText + (PlayerPrefs.GetFloat ("BestDistance")).ToString ();
		CurrDistance.text = localDistText + Mathf.Round (distance);
		BestDistanceMesh.GetComponent<TextMesh> ().text = BestDistance.text;
		ShouldFixPlayer = false;
		// The disabled CloudScrolling components zero their counters in their own OnDisable.
		Player.GetComponent<PlayerMovement> ().enabled = false;
		//disabling all the scrolling stuff as currently the player is dead
		CloudScrolling[] clouds = FindObjectsOfType<CloudScrolling> ();
		foreach (CloudScrolling cloud in clouds) {
			cloud.enabled = false;
		}
		PlatformPrefabActivity[] platforms = FindObjectsOfType<PlatformPrefabActivity> ();
		foreach (PlatformPrefabActivity platform in platforms) {
			platform.enabled = false;
		}
		// Undoes CalDistance's speed-ups, because the WaitForSeconds in CallDeath runs in scaled
		// time and would otherwise finish early.
		Time.timeScale = 1f;
		//Enabling android game Services
		AndroidGameServices ();
		StartCoroutine (CallDeath (time));	
	}
	public void UpdateScore(){
		Score += 1;
		ScoreText.text = "Score : " + Score;
	}
	
	public void CalDistance(){
		// Distance accrues only while the animator's play flag is set, and CallDeath clears that
		// flag.
		if (Player.GetComponent<Animator> ().GetBool ("play") == true) {
			distance += SpeedOfPlatforms * Time.deltaTime;
			Distance.text = localDistText + Mathf.Round (distance) + "m";
			// Milestones rely on exact equality of rounded values: with maxDistance 0, a distance
			// of 49.6 rounds to 50, so maxDistance becomes 50 and timeScale goes from 1 to 1.05;
			// the next step waits for 100.
			if (Mathf.Round (distance) == maxDistance + 50) {
				maxDistance = Mathf.Round (distance);
				// Each step adds 0.05, so after about a dozen steps the scale passes 1.6 and later
				// milestones only move maxDistance.
				if (Time.timeScale > 1.6) {
					//Do Nothing as We have reached our limit
				} else {
					Time.timeScale += 0.05f;
					AudioSource[] audio = GetComponents<AudioSource> ();
					// Raises the pitch of the first AudioSource on this object along with the
					// speed, and CallDeath sets it back to 1.
					audio [0].pitch += 0.01f;
				}
			} 
		}
	}
	public void FixPlayer(){
		if (ShouldFixPlayer) {
			// A lerp factor of 0.5 × deltaTime closes about 0.8% of the gap per call at 60 fps, so
			// x eases back slowly and may never equal the target exactly; rotation is snapped
			// instead.
			if (Player.transform.position.x != Xinitialplayerposition) {
				Player.transform.position = Vector3.Lerp (Player.transform.position, new Vector3 (Xinitialplayerposition, Player.transform.position.y, Player.transform.position.z), 0.5f*Time.deltaTime);
			}
			if(Player.transform.rotation != initialplayerrotation){
				Player.transform.rotation = initialplayerrotation;
			}
		}
	}
	public void ResetTime(){
		Time.timeScale = 1f;
	}
	/// <summary>
	/// Counters and text are reset here rather than in Death, so the final score and distance stay
	/// on screen until the delay ends.
	/// </summary>
	public IEnumerator CallDeath(float WaitTime){
		yield return new WaitForSeconds (WaitTime);
		AudioSource[] audio = GetComponents<AudioSource> ();
		audio [0].pitch = 1;
		Debug.Log ("dead");
		//Resetting Player
		maxDistance = 0;
		distance = 0;
		Distance.text = "Distance:" + 0;
		Score = 0;
		ScoreText.text = "Score:" + 0;
		StartUI.SetActive (false);
		GameOverUI.SetActive (true);
		GamePlayUI.SetActive (false);
		//repositioning the parallaxing elements to their initial positions
		CloudScrolling[] clouds = FindObjectsOfType<CloudScrolling> ();
		foreach (CloudScrolling cloud in clouds) {
			cloud.transform.position = new Vector2(0,cloud.transform.position.y);
		}
		//find all the remaining platforms in the scene and destroy them
		GameObject[] platforms = GameObject.FindGameObjectsWithTag("Respawn");
		foreach(GameObject platform in platforms){
			// The start ground is kept and moved back rather than destroyed, matching how
			// FallingDeathTrigger only deactivates it.
			if(platform.name !="JunkYardInitialGround")
			Destroy(platform);
		}
		InitialGround.SetActive (true);
		InitialGround.transform.position = initialgroundposition;
		InitialGround.transform.GetComponent<PlatformPrefabActivity>().enabled = false;
		InitialGround.transform.GetComponent<BoxCollider2D>().enabled = false;
		Player.GetComponent<Animator> ().SetBool ("play", false);
		Player.GetComponent<Animator> ().SetBool ("ContinueRun", false);
		Player.GetComponent<Animator> ().SetBool ("Dash", false);
		Player.GetComponent<Animator> ().SetBool ("SpikeDead", false);
		Player.transform.position = initialplayerposition;
		Player.transform.rotation = initialplayerrotation;
		spawner.enabled = false;
		AdmobAd.Instance().RepositionBannerAd(AdmobAd.AdLayout.Bottom_Centered);
		AdmobAd.Instance().ShowBannerAd();
		//Show AD
		if (adScript.receivedAd) {
			Debug.Log ("Ad already recived so showing GameManger");
			adScript.showAd ();
		}
	}
	public void playSomeSoundNelson(int index){
		// index must be inside nelsonSound's bounds.
		GetComponent<AudioSource>().PlayOneShot(nelsonSound[index]);
	}
	public void PlaySoundEffects(AudioClip SoundClip){
		GetComponent<AudioSource>().PlayOneShot(SoundClip);
	}

	/// <summary>
	/// Reports the stored best distance to the leaderboard, then posts every achievement up to the
	/// highest 500-metre threshold reached; for example, a best of 1720 posts 500, 1000 and 1500.
	/// All of this repeats on each death.
	/// </summary>
	private void AndroidGameServices(){
		//leaderboard
		if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.ReportScore ((long)PlayerPrefs.GetFloat ("BestDistance"), "LEADERBOARD_BEST_DISTANCE_ID", (bool success) => {
				if(success){
					Debug.Log("Best Distance Reported");
				}
			});
			
		}
		//achievements
		if (PlayerPrefs.GetFloat ("BestDistance") >= 3000) {
			PostAchievementAndro("ACHIEVEMENT_500_ID");
			PostAchievementAndro("ACHIEVEMENT_1000_ID");
			PostAchievementAndro("ACHIEVEMENT_1500_ID");
			PostAchievementAndro("ACHIEVEMENT_2000_ID");
			PostAchievementAndro("ACHIEVEMENT_2500_ID");
			PostAchievementAndro("ACHIEVEMENT_3000_ID");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 2500) {
			PostAchievementAndro("ACHIEVEMENT_500_ID");
			PostAchievementAndro("ACHIEVEMENT_1000_ID");
			PostAchievementAndro("ACHIEVEMENT_1500_ID");
			PostAchievementAndro("ACHIEVEMENT_2000_ID");
			PostAchievementAndro("ACHIEVEMENT_2500_ID");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 2000) {
			PostAchievementAndro("ACHIEVEMENT_500_ID");
			PostAchievementAndro("ACHIEVEMENT_1000_ID");
			PostAchievementAndro("ACHIEVEMENT_1500_ID");
			PostAchievementAndro("ACHIEVEMENT_2000_ID");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 1500) {
			PostAchievementAndro("ACHIEVEMENT_500_ID");
			PostAchievementAndro("ACHIEVEMENT_1000_ID");
			PostAchievementAndro("ACHIEVEMENT_1500_ID");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 1000) {
			PostAchievementAndro("ACHIEVEMENT_500_ID");
			PostAchievementAndro("ACHIEVEMENT_1000_ID");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 500) {
			PostAchievementAndro("ACHIEVEMENT_500_ID");
		}
		
	}
	/// <summary>
	/// Reports 100% progress and is skipped when the user is not signed in.
	/// </summary>
	private void PostAchievementAndro(string id){
		if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (id, 100.0, (bool success) => {
				if (success) {
					Debug.Log ("Best Distance Achieved is: " + id);
				}
			});
			
		}
	}

	/// <summary>
	/// Uses the same leaderboard and threshold logic as the Android version, but through Unity's
	/// Social API and its own IDs.
	/// </summary>
	private void IOSGameServices(){
		//leaderboard
		if (Social.localUser.authenticated) {
			Social.ReportScore((long)PlayerPrefs.GetFloat ("BestDistance"), "BRBestDistance", (bool success)=> {
				if(success){
					Debug.Log("Best Score Reported");
				}
			});
		}
		//achievements
		if (PlayerPrefs.GetFloat ("BestDistance") >= 3000) {
			PostAchievementsIOS("BR500");
			PostAchievementsIOS("BR1000");
			PostAchievementsIOS("BR1500");
			PostAchievementsIOS("BR2000");
			PostAchievementsIOS("BR2500");
			PostAchievementsIOS("BR3000");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 2500) {
			PostAchievementsIOS("BR500");
			PostAchievementsIOS("BR1000");
			PostAchievementsIOS("BR1500");
			PostAchievementsIOS("BR2000");
			PostAchievementsIOS("BR2500");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 2000) {
			PostAchievementsIOS("BR500");
			PostAchievementsIOS("BR1000");
			PostAchievementsIOS("BR1500");
			PostAchievementsIOS("BR2000");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 1500) {
			PostAchievementsIOS("BR500");
			PostAchievementsIOS("BR1000");
			PostAchievementsIOS("BR1500");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 1000) {
			PostAchievementsIOS("BR500");
			PostAchievementsIOS("BR1000");
		} else if (PlayerPrefs.GetFloat ("BestDistance") >= 500) {
			PostAchievementsIOS("BR500");
		}
	}
	private void PostAchievementsIOS(string id){
		if (Social.localUser.authenticated) {
			Social.ReportProgress(id, 100.0, (bool success)=> {
				if(success){
					Debug.Log("Best Score Achieved is: " + id);
				}
			});
		}
	}
}
