using UnityEngine;

public class TrailColor : MonoBehaviour {

	private TrailRenderer Trail;

	// Use this for initialization
	void Start () {
		Trail = GetComponent<TrailRenderer> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame picks a fresh random opaque tint, which makes the trail flash.
		Color tempColor = new Color(Random.Range(0.0f,1.0f),
									Random.Range(0.0f,1.0f),
									Random.Range(0.0f,1.0f),
									1.0f);
		Trail.material.SetColor ("_TintColor", tempColor);
	}
}
