using UnityEngine;

public class CloudScrolling : MonoBehaviour {
	public float scrollSpeed;
	private Vector3 startPosition;
	public float TileSize;
	public float x;
	public float counter;

	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.timeScale > 0f) {
			// Offset wraps into [0, TileSize), so the cloud snaps back after scrolling one tile
			// width.
			x = Mathf.Repeat (counter* scrollSpeed, TileSize);
			transform.position = startPosition + Vector3.left * x;
			// Counter advances per frame, not per second, so scroll speed follows frame rate.
			counter+=0.01f;
		}

	}
	/// <summary>
	/// Zeroing here restarts the scroll from startPosition when re-enabled.
	/// </summary>
	void OnDisable(){
		counter=0f;
		x=0f;
	}
}
