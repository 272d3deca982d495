using UnityEngine;

public class MultiTierPlatformSpawner : MonoBehaviour {
	
	public GameObject[] Obj;
	public float SpawnMin = 3f;
	public float SpawnMax = 4f;
	public GameObject InitialGround;
	private GameObject lastPlatform;
	private Vector2 s;
	private Vector2 c;
	private int index;
	private Type PlatformType;
	private bool createPlatforms = false;
	
	void Start () {
		lastPlatform = InitialGround;
	
		}
		
	public void Spawn(){
				// Picks a random prefab and retries recursively until it fits the distance tier
				// and differs from the last one, unless no other prefab fits.
				index = Random.Range(0, Obj.Length);
		if (lastPlatform == null) {
				lastPlatform = InitialGround;
		}
		 PlatformType = Obj [index].GetComponent<PlatformPrefabActivity> ().type;
		// Up to 200m only Easy; up to 350m Easy or Medium; beyond that Difficult too.
		if (GameManager.GM.distance <= 200) {
			createPlatforms = (PlatformType == Type.Easy);
		} else if (GameManager.GM.distance > 200 & GameManager.GM.distance <= 350) {
			createPlatforms = (PlatformType == Type.Easy)||(PlatformType == Type.Medium);
		} else {
			createPlatforms = (PlatformType == Type.Easy)||(PlatformType == Type.Medium)||(PlatformType == Type.Difficult);
		}
		// Strips "(Clone)" so the previous instance compares by prefab name.
		if((lastPlatform.name.Replace("(Clone)", string.Empty) != Obj[index].name || !OtherFits(Obj[index].name)) && createPlatforms)
		{
			Debug.Log(Obj[index].GetComponent<PlatformPrefabActivity>().type);
			Create (lastPlatform.transform, Obj [index].transform);
		} else {
			Spawn();
		}
		}

	// Whether a prefab with another name fits the distance tier.
	bool OtherFits(string name)
	{
		foreach (GameObject obj in Obj) {
			Type type = obj.GetComponent<PlatformPrefabActivity> ().type;
			if (obj.name != name && (type == Type.Easy || type == Type.Medium && GameManager.GM.distance > 200 || GameManager.GM.distance > 350))
				return true;
		}
		return false;
	}
	
	void Create(Transform previous, Transform prefab)
	{
		// Places the new piece past the previous one using half of each collider width plus the
		// prefab's own x offset, at the prefab's y.
		Vector2 v = new Vector2(previous.position.x + previous.GetComponent<BoxCollider2D>().size.x/2 + prefab.position.x + prefab.GetComponent<BoxCollider2D>().size.x/2, prefab.position.y);
		lastPlatform = Instantiate(prefab.gameObject,v,Quaternion.identity);
	}
	
}
