using UnityEngine;

public class SortingLayerFix : MonoBehaviour {
	
	public string sortingLayerName;
	
	// Use this for initialization
	void Start () {
		// Puts the particles on the named sorting layer at order 1 so they draw above order 0
		// sprites on that layer.
		this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 1;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
