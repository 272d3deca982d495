/*
 * Runs the scene's start, pause, resume and screenshot-sharing flow, reached through the static sc
 * set in Awake, as runanim does when its start animation calls startRunning. TapToPlay sets the
 * animator's "play" flag, and startRunning then hands the player to physics, enables the spawner,
 * ground and clouds, and swaps to the gameplay UI. Pausing, by button or by the app going to the
 * background, stores the current time scale and sets it to 0. Resuming runs a three-second
 * countdown in timerTxt on real time before the stored scale returns. Update reapplies
 * CanPlaySound to the background audio every frame.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SceneManagement;

public class Startscript : MonoBehaviour {
	public Animator BulbAnim;
	public MultiTierPlatformSpawner spawner;
	public PlatformPrefabActivity initground;
	static int i = 0;
	/// <summary>
	/// Time scale saved at pause and put back when the resume countdown reaches zero.
	/// </summary>
	float TimeBeforePause;
	public GameObject StartUI;
	public GameObject GamePlayUI;
	public GameObject GameOverUI;
	public GameObject PauseBtn;
	public GameObject PlayBtn;
	public Text GameOver;
	public static Startscript sc=null;
	/// <summary>
	/// True while the resume countdown runs; Update only ticks the timer while it is set.
	/// </summary>
	bool applicationCameBack;
	/// <summary>
	/// Real-time moment at which Update next lowers the countdown by one.
	/// </summary>
	float nextSecond;
	public Text timerTxt;
	/// <summary>
	/// Set by takeScreenShot and consumed by the next OnPostRender, so the capture includes the
	/// meshes shown just before.
	/// </summary>
	bool CantakeScreenShot;

	public GameObject StartSoundOffBtn;
	public GameObject GameOverSoundOffBtn;
	bool CanPlaySound=true;

	public GameObject DistanceMesh;
	public GameObject BestDistanceMesh;
	public GameObject SpriteLogo;
	public AudioClip letsGo;


	/// <summary>
	/// The last instance to wake overwrites sc.
	/// </summary>
	void Awake(){
		sc = this;
	}
		


	public void TapToPlay(){
		GameManager.GM.PlaySoundEffects (letsGo);
		BulbAnim.SetBool ("play",true);
		FlurryAnalytics.Instance ().LogEvent ("Play Event");
		AdmobAd.Instance ().HideBannerAd ();
	}

	public void takeScreenShot(){
		BestDistanceMesh.SetActive (true);
		SpriteLogo.SetActive (true);
		CantakeScreenShot = true;
	}

	/// <summary>
	/// ReadPixels here reads the frame after rendering has finished, so the capture shows
	/// everything drawn that frame.
	/// </summary>
	void OnPostRender(){
		if (CantakeScreenShot) {
			Texture2D screenshot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			screenshot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			screenshot.Apply ();
			// Cleared first so each request gives one capture; the extra meshes are then hidden
			// again.
			CantakeScreenShot = false;
			BestDistanceMesh.SetActive (false);
			SpriteLogo.SetActive (false);
			SPShareUtility.ShareMedia ("The Bulb Runner","#bulb #runner #distance "+ PlayerPrefs.GetFloat("BestDistance")  ,screenshot );
			// Unity does not free textures through garbage collection, so it is destroyed
			// explicitly.
			Destroy (screenshot);

		}
	}
	/// <summary>
	/// Assumes GameManager holds at least two AudioSources, background first and effects second;
	/// Update then keeps the background source in line with CanPlaySound.
	/// </summary>
	public void OFFSound(){
		CanPlaySound = false;
		StartSoundOffBtn.SetActive (true);
		GameOverSoundOffBtn.SetActive (true);
		AudioSource[] sound = GameManager.GM.GetComponents<AudioSource> ();
		sound [0].enabled = false;//bg sound
		sound [1].enabled = false;//sound effect

	}
	public void ONSound(){
		CanPlaySound = true;
		StartSoundOffBtn.SetActive (false);
		GameOverSoundOffBtn.SetActive (false);
		AudioSource[] sound = GameManager.GM.GetComponents<AudioSource> ();
		sound [0].enabled = true;//bg sound
		sound [1].enabled = true;//sound effect

	}

	/// <summary>
	/// When not signed in, authenticates first and opens the leaderboard only if that succeeds; on
	/// failure nothing is shown.
	/// </summary>
	public void ShowLeaderboard(){
		if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
		}
		else
		{
			GooglePlayGames.PlayGamesPlatform.Instance.localUser.Authenticate(delegate(bool success) {
				if(success)
				{
					GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
				}
			});
		}
	}
	public void ShowAchievement(){
		if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
			GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
		}
		else
		{
			GooglePlayGames.PlayGamesPlatform.Instance.localUser.Authenticate(delegate(bool success) {
				if(success)
				{
					GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
				}
			});
		}
	}

	/// <summary>
	/// Turning isKinematic off lets physics move the player.
	/// </summary>
	public void startRunning(){
		
		
		GameManager.GM.ShouldFixPlayer = true;
		BulbAnim.transform.GetComponent<Rigidbody2D>().isKinematic=false;
		BulbAnim.transform.GetComponent<PlayerMovement>().enabled=true;
		spawner.enabled = true;
		// Unity's null check also treats a destroyed ground object as missing, so it is skipped.
		if (initground) {
			initground.GetComponent<BoxCollider2D>().enabled = true;
			initground.enabled = true;
		}
		// FindObjectsOfType returns only active objects, so inactive clouds stay as they are.
		CloudScrolling[] cloudsScript = FindObjectsOfType<CloudScrolling> ();
		foreach(CloudScrolling c in cloudsScript)
		{
			c.enabled = true;
		}


		StartUI.SetActive (false);
		GameOverUI.SetActive (false);
		GamePlayUI.SetActive (true);
		GameOver.enabled=false;
	}
	public void ChangeMusic(){

	}

	/// <summary>
	/// A scale of 1 or more means running, so it is saved and frozen. Otherwise this starts the
	/// countdown, for example saved 1.5, then 3, 2, 1 shown, then scale 1.5 again.
	/// </summary>
	public void Pause(){
		if (Time.timeScale >= 1.0f) {
			TimeBeforePause = Time.timeScale;
			Time.timeScale = 0;
			PauseBtn.SetActive (false);
			PlayBtn.SetActive (true);
		} 


		else {
			timerTxt.gameObject.SetActive (true);
			applicationCameBack = true;
			nextSecond = Time.realtimeSinceStartup+1;
			timerTxt.text = "3";
			Debug.Log ("timebeforepause"+TimeBeforePause);
		}
	}
	void OnApplicationPause(bool paused)
	{
			if(!paused)
			{
				if (!StartUI.activeInHierarchy && !GameOverUI.activeInHierarchy) {
					timerTxt.gameObject.SetActive (true);
					applicationCameBack = true;
					nextSecond = Time.realtimeSinceStartup + 1;
					timerTxt.text = "3";
					Debug.Log ("ye kya");
				}

			}
			else
			{
			    // Freezes only during gameplay and when not already paused, so an earlier saved
			    // scale is kept.
			    if (!StartUI.activeInHierarchy && !GameOverUI.activeInHierarchy && Time.timeScale > 0.1f) {
					applicationCameBack=false;
					if (Time.timeScale > 0.1f) {
						TimeBeforePause = Time.timeScale;
				    }
					Time.timeScale = 0;
			    } 
			}
		
	}
	void Update(){
		if (Input.GetKey (KeyCode.Escape)) {

			Application.Quit ();
		}
		// The effects source is changed only by ONSound and OFFSound.
		if (CanPlaySound == true) {
			StartSoundOffBtn.SetActive (false);
			GameOverSoundOffBtn.SetActive (false);
			AudioSource[] sound = GameManager.GM.GetComponents<AudioSource> ();

			sound [0].enabled = true;//bg sound

		}
		else {
			StartSoundOffBtn.SetActive (true);
			GameOverSoundOffBtn.SetActive (true);
			AudioSource[] sound = GameManager.GM.GetComponents<AudioSource> ();
			sound [0].enabled = false;//bg sound

		}
		if (applicationCameBack) {
			// Real time is used because the countdown runs while Time.timeScale is 0, when scaled
			// time would not advance.
			if(nextSecond<Time.realtimeSinceStartup)
			{
				// The shown text holds the countdown state: "3" becomes "2", then "1", and at 0
				// the game resumes, about three seconds after the countdown began.
				int secondsLeft = int.Parse(timerTxt.text)-1;
				if (secondsLeft == 0) {
					timerTxt.gameObject.SetActive (false);
					applicationCameBack=false;
					Time.timeScale = TimeBeforePause;
					// A restored scale at or below 0.1 leaves the game frozen, so the play button
					// is shown instead of pause.
					if(Time.timeScale>0.1f)
					{
						PauseBtn.SetActive (true);
						PlayBtn.SetActive (false);					
					}else 
					{
						PauseBtn.SetActive (false);
						PlayBtn.SetActive (true);
					}
				
				}
				else
				{
					timerTxt.text=string.Empty+secondsLeft;
					nextSecond = Time.realtimeSinceStartup + 1;

				}
				
			}
		}
	}
	
}
