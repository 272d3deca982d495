/*
 * Moves the object left at Speed each frame and, in Start, activates randomly chosen StarList
 * entries, removing each activated one so it cannot be picked again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlatformPrefabActivity : MonoBehaviour
{
	public float Speed;
	public static PlatformPrefabActivity PFA;
	public List<GameObject> StarList = new List<GameObject> ();
	public Type type;
	int index;
	int minStars;
	int maxStars;

	void Awake()
	{
		PFA = this;
	}

	// Use this for initialization
	void Start ()
	{
		minStars = UnityEngine.Random.Range (1, StarList.Count);
		maxStars = UnityEngine.Random.Range (minStars, StarList.Count);
		// Runs maxStars - minStars + 1 picks, so 2 to 4 gives three; a null entry is skipped but
		// not removed.
		for (int i = minStars; i <=  maxStars; i++)
		{
			index = UnityEngine.Random.Range (0, StarList.Count);

			if (StarList [index] != null)
			{
				StarList [index].SetActive (true);
				StarList.RemoveAt (index);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
		transform.Translate(-Vector2.right * Speed * Time.deltaTime);
	}
}
