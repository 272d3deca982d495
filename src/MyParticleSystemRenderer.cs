using UnityEngine;

[AddComponentMenu("Effects/Change Particle Sorting Order")]
public class MyParticleSystemRenderer : MonoBehaviour
{
	[ContextMenu ("Change Sorting Layer")]
	public void ChangeSortingLayer()
	{
		// Moves the renderer to the "Foreground" sorting layer.
		GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
}
