/*
 * Adds an editor context-menu command that finds each active object named exactly "anvil " (with
 * the trailing space) and sets its 2D box collider to 1.5 by 0.8.
 */
using System.Linq;
using UnityEngine;

[AddComponentMenu("ChangeCollSize")]        
            
public class ChangeCollSize : MonoBehaviour {
	
	[ContextMenu ("Resize Collider")]
	void changecoll()
	{
		Debug.Log ("resize");
		GameObject[] anvils = Object.FindObjectsOfType<GameObject>().Where(g=>g.name=="anvil ").ToArray();
		Debug.Log (anvils.Length);
		foreach (GameObject anvil in anvils) {
			anvil.GetComponent<BoxCollider2D> ().size = new Vector2 (1.5f, 0.8f);
		}
	}
}
