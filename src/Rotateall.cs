using UnityEngine;

public class Rotateall : MonoBehaviour
{
	public float angle = -180f;
	
	// Update is called once per frame
	void Update ()
	{
		// Negative angle turns clockwise at 180 degrees per second.
		transform.Rotate (0, 0, angle * Time.deltaTime);
	}
}
