using UnityEngine;

public class RotateScript : MonoBehaviour {
	public float speed;
	public bool clockwise = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second. Rotating about Vector3.back turns clockwise as seen by
		// the camera.
		if (clockwise) {
			transform.Rotate (Vector3.back, speed * Time.deltaTime);
		} else {
			transform.Rotate (Vector3.forward, speed * Time.deltaTime);
		}
	}
}
