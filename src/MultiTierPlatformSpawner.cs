using UnityEngine;

public class MultiTierPlatformSpawner : MonoBehaviour {
	
	public GameObject[] Obj;
	public float SpawnMin = 3f;
	public float SpawnMax = 4f;
	public GameObject InitialGround;
	private GameObject g;
	private Vector2 s;
	private Vector2 c;
	private int o;
	private Type PlatformType;
	private bool createPlatforms = false;
	
	void Start () {
		g = InitialGround;
	
		}
		
	public void Spawn(){
				// Picks a random prefab and retries recursively until it fits the distance tier
				// and differs from the last one, unless no other prefab fits.
				o = Random.Range(0, Obj.Length);
		if (g == null) {
				g = InitialGround;
		}
		 PlatformType = Obj [o].GetComponent<PlatformPrefabActivity> ().type;
		// Up to 200m only Easy; up to 350m Easy or Medium; beyond that Difficult too.
		if (GameManager.GM.distance <= 200) {
			createPlatforms = (PlatformType == Type.Easy);
		} else if (GameManager.GM.distance > 200 & GameManager.GM.distance <= 350) {
			createPlatforms = (PlatformType == Type.Easy)||(PlatformType == Type.Medium);
		} else {
			createPlatforms = (PlatformType == Type.Easy)||(PlatformType == Type.Medium)||(PlatformType == Type.Difficult);
		}
		// Strips "(Clone)" so the previous instance compares by prefab name.
		if((g.name.Replace("(Clone)", string.Empty) != Obj[o].name || !OtherFits(Obj[o].name)) && createPlatforms)
		{
			Debug.Log(Obj[o].GetComponent<PlatformPrefabActivity>().type);
			Create (g.transform, Obj [o].transform);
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
	
	void Create(Transform pos1, Transform pos2)
	{
		// Places the new piece past the previous one using half of each collider width plus the
		// prefab's own x offset, at the prefab's y.
		Vector2 v = new Vector2(pos1.position.x + pos1.GetComponent<BoxCollider2D>().size.x/2 + pos2.position.x + pos2.GetComponent<BoxCollider2D>().size.x/2, pos2.position.y);
		g = Instantiate(pos2.gameObject,v,Quaternion.identity);
	}
	
}
