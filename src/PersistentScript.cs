/*
 * Keeps the last sequence score, which Step's "score N" line sets.
 */
using UnityEngine;

public class PersistentScript : MonoBehaviour {
	public int lastSequence;
}
