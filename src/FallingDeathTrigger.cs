using UnityEngine;

public class FallingDeathTrigger : MonoBehaviour {
	public AudioClip ScreamSound;

	// Use this for initialization
	void Start () {
		// Visible world size from the orthographic camera, e.g. size 5 at 16:9 gives 10 high by
		// 17.78 wide.
		float height = Camera.main.orthographicSize*2.0f;
		float width = height*Screen.width/Screen.height;
		//reset the size of the collider to the size of the game so no matter what device this game will work
		gameObject.GetComponent<BoxCollider2D>().size  =  new Vector2(width/transform.localScale.x, height*1.5f/transform.localScale.y);
		// Shifts the collider so its 1.5x height is centred lower, keeping coverage below the
		// screen where falling objects leave it.
		gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, Camera.main.orthographicSize* 1.5f / transform.localScale.y - Camera.main.orthographicSize);
	
}
	
	void OnTriggerExit2D(Collider2D other){
		if (other.tag=="Player") {
			GameManager.GM.PlaySoundEffects (ScreamSound);
			GameManager.GM.Death(1f);
		}
		if (other.gameObject.tag=="Respawn") {
			if(other.gameObject.name == "JunkYardInitialGround"){
				// The initial ground is reused after death, so it is hidden rather than destroyed.
				other.gameObject.GetComponent<PlatformPrefabActivity>().enabled = false;
				other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
				other.gameObject.SetActive(false);
			}
			else{
			Destroy(other.gameObject);
			}
		}
	}
}
