using UnityEngine;
using UnityEngine.UI;

public class highscoreScript : MonoBehaviour {
	public Text highscoreText;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The score is read every frame, so the text follows any change to lastSequence.
		int sequenceScore = FindObjectOfType<PersistentScript>().lastSequence;
		highscoreText.text = "Sequence score: " + sequenceScore;
	}
}
