/*
 * Holds a mistakesMade flag, which the tests expect a hit to set.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {
	public bool mistakesMade;
}
