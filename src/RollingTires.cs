/*
 * Once startRolling is set, spins the object about its z axis and moves it left in world space at
 * half transSpeed.
 */
using UnityEngine;

public class RollingTires : MonoBehaviour
{
	public bool startRolling = false;
	public float transSpeed=10f;
	public float angle = 180f;
	
	// Update is called once per frame
	void Update ()
	{
		if (startRolling) {
			transform.Rotate (Vector3.forward, angle * Time.deltaTime);
			transform.Translate (-Vector2.right * transSpeed/2 * Time.deltaTime,Space.World);
		}
	}
}
