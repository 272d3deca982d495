/*
 * Animation-event handlers on the player that start the run, end jumps, resume running and play
 * hurt sounds.
 */
using UnityEngine;

public class runanim : MonoBehaviour {

	public AudioClip[] ouchSound;

	void continueRun(){
		Debug.Log ("continuerun");
		GameManager.GM.ShouldFixPlayer = true;
		GetComponent<Animator> ().SetBool ("ContinueRun",true);
	}
	void startplay(){
		Debug.Log ("startplay");
		Startscript.sc.startRunning ();
	}
	void StopJump(){
		GetComponent<Animator> ().SetBool ("jump",false);
		GetComponent<Animator> ().SetBool ("ContinueRun",true);	
	}

	void PlaySpikeSound(){
		// Integer Random.Range excludes the upper bound, so every index is valid.
		GameManager.GM.PlaySoundEffects (ouchSound [Random.Range (0, ouchSound.Length)]);
	}

}
