// The start, in the Unity engine's part: it builds the scene in code, then runs and prints a frame of 0.1 s
// for each line of input.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Clears the object list and the axes first, so each call, as in every test's constructor,
	/// starts fresh. Each new GameObject joins Engine.objects as it is built, and FindObjectOfType
	/// searches in that order.
	/// </summary>
	public static void BuildScene ()
	{
		Engine.objects.Clear ();
		Input.axes.Clear ();
		// The two tagged corners mark the square from (-5, 5) to (5, -5).
		new GameObject { tag = "TopLeftCorner" }.transform.position = new Vector3 (-5, 5, 0);
		new GameObject { tag = "BottomRightCorner" }.transform.position = new Vector3 (5, -5, 0);
		GameObject particles = new GameObject ();
		particles.AddComponent<ParticleSystem> ();
		GameObject playerObject = new GameObject ();
		SpriteRenderer sprite = playerObject.AddComponent<SpriteRenderer> ();
		sprite.color = new Color (1, 0.5f, 0, 1);
		playerObject.AddComponent<TrailRenderer> ();
		playerObject.AddComponent<TrailColor> ();
		Player player = playerObject.AddComponent<Player> ();
		player.velocity = 2;
		player.rotationLerpTime = 0.5f;
		player.getHitParticles = particles;
		GameObject game = new GameObject ();
		game.AddComponent<ObstacleLogic> ();
		game.AddComponent<HudScript> ();
		game.AddComponent<MaterialManager> ().playerGroup = new[] { sprite };
		game.AddComponent<PersistentScript> ();
		// Five sources; GetComponents returns them in the order added, which is the order Step
		// prints their volumes in.
		for (int i = 0; i < 5; i++)
			game.AddComponent<AudioSource> ();
		game.AddComponent<Soundmix> ();
		game.AddComponent<highscoreScript> ().highscoreText = game.AddComponent<Text> ();
		new GameObject ().AddComponent<RotateScript> ().speed = 90;
	}

	/// <summary>
	/// Runs one command and then one 0.1 s frame. "hit" and "score N" act before the frame. A
	/// two-word line sets both axes, and they stay set for later lines. Any other line, an empty
	/// one included, only runs the frame.
	/// </summary>
	public static string Step (string line)
	{
		string[] words = line.Split (' ');
		Player player = Object.FindObjectOfType<Player> ();
		if (words[0] == "hit")
			player.TalkShitGetHit ();
		else if (words[0] == "score")
			Object.FindObjectOfType<PersistentScript> ().lastSequence = int.Parse (words[1]);
		else if (words.Length == 2) {
			Input.axes["Horizontal"] = float.Parse (words[0]);
			Input.axes["Vertical"] = float.Parse (words[1]);
		}
		Engine.Frame (0.1f);
		Transform transform = player.transform;
		// Format 0.### prints 0.125 as 0.125 and 1 as 1.
		string volumes = string.Join (" ", Object.FindObjectOfType<Soundmix> ().GetComponents<AudioSource> ().Select (a => a.volume.ToString ("0.###")));
		return $"player {transform.position} turn {Turn (transform):0.#} performance {player.performance} rebound {player.reboundVector} colour {player.GetComponent<SpriteRenderer> ().color}\n"
			+ $"  volumes {volumes} tint {player.GetComponent<TrailRenderer> ().material.GetColor ("_TintColor")} spinner {Turn (Object.FindObjectOfType<RotateScript> ().transform):0.#} text \"{Object.FindObjectOfType<highscoreScript> ().highscoreText.text}\"";
	}

	// The turn about z in degrees, from 0 to 360.
	public static float Turn (Transform transform)
	{
		// For a rotation about z alone, z and w are the sine and cosine of half the angle, so this
		// gives the angle in (-360, 360]. The modulo folds it into range: -18 becomes 342.
		float degrees = 2 * Mathf.Atan2 (transform.rotation.z, transform.rotation.w) * Mathf.Rad2Deg;
		return (degrees % 360 + 360) % 360;
	}

	static void Main ()
	{
		BuildScene ();
		string line;
		// ReadLine gives null at the end of input, which ends the loop.
		while ((line = System.Console.ReadLine ()) != null)
			System.Console.WriteLine (Step (line));
	}
}
