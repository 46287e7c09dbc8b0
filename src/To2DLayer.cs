using UnityEngine;

public class To2DLayer : MonoBehaviour {
	public string layerName;
	public int layerIndex;
	// Use this for initialization
	void Start () {
		// The sorting layer decides the draw order among 2D renderers.
		transform.renderer.sortingLayerName = layerName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
