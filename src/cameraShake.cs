/*
 * Shakes a transform by random offsets around the position stored in OnEnable while shake counts
 * down, then restores that position and clears shakeCamera.
 */
using UnityEngine;

public class cameraShake : MonoBehaviour{
	

	public bool shakeCamera;
	public Transform camTransform;

	public float shake;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;

	Vector3 originalPos;

	void Awake()
	{
		if (camTransform == null) {
			camTransform = GetComponent<Transform> ();
		}
	}

	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{
		if (shakeCamera) {
			if (shake > 0) {
				camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
				// With shake 0.5 and decreaseFactor 1, shaking lasts about half a second.
				shake -= Time.deltaTime * decreaseFactor;
			} else {
				shake = 0f;
				camTransform.localPosition = originalPos;
				shakeCamera = false;
			}
		}
	}

	
}
