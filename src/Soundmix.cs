/*
 * Each frame maps Performance to the volumes of the object's first five AudioSources. Each one
 * fades in over 20 points above its own threshold.
 */
using UnityEngine;

public class Soundmix : MonoBehaviour {

	private AudioSource[] Audio;
	public float Performance = 100.0f;


	// Use this for initialization
	void Start () {
		Audio = GetComponents<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Performance 50 gives (50-40)*5/100 = 0.5.
		Audio [0].volume = Mathf.Min((Mathf.Max(40,Performance)-40)*5,100)/100;
		Audio [1].volume = (Mathf.Max(80,Performance)-80) *5/100;
		Audio [2].volume = Mathf.Min((Mathf.Max(60,Performance)-60)*5,100)/100;
		Audio [3].volume = Mathf.Min((Mathf.Max(20,Performance)-20)*5,100)/800;
		Audio [4].volume = Mathf.Min(Performance*5,100)/100;

	}
}
