using UnityEngine;

public class ObstacleLogic : MonoBehaviour {
	// Set by the first hit; later hits count only once it is cleared again.
	public bool mistakesWereMade;
}
