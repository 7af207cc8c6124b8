/*
 * Paints each sprite in a given group one colour; BuildScene fills playerGroup with the player's
 * sprite.
 */
using UnityEngine;

public class MaterialManager : MonoBehaviour {
	public SpriteRenderer[] playerGroup;

	public void SetGroupColor (SpriteRenderer[] group, Color color) {
		foreach (SpriteRenderer sprite in group) {
			sprite.color = color;
		}
	}
}
