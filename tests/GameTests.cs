/*
 * Drives the game through Program.Step and checks the components' public fields. The constructor
 * rebuilds the scene and runs one frame with zero axes, so every behaviour's Start has run. It
 * then sets the environment force to NONE, so each test starts from the same player. Moved steps
 * once and checks that the position changed by a given offset, to four decimal places.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is shared, so the tests stay in one class, which xunit runs one test at a time.
public class GameTests
{
	readonly Player player;
	float Turn => Program.Turn (player.transform);

	public GameTests ()
	{
		Program.BuildScene ();
		player = Object.FindObjectOfType<Player> ();
		Program.Step ("0 0");
		player.setEnvironmentForce (Player.eEnvironmentEffects.NONE, 0, Vector3.forward);
	}

	void Moved (string line, float x, float y)
	{
		Vector3 start = player.transform.position;
		Program.Step (line);
		Assert.Equal (start.x + x, player.transform.position.x, 4);
		Assert.Equal (start.y + y, player.transform.position.y, 4);
	}

	[Fact]
	public void ArrowsMoveThePlayerAndTurnIt ()
	{
		// 0.2 per axis matches velocity 2 times the 0.1 s frame for an axis input of 1.
		Moved ("1 1", 0.2f, 0.2f);
		for (int i = 0; i < 4; i++)
			Program.Step ("1 1");
		Assert.Equal (45, Turn, 2);
	}

	[Fact]
	public void ANewDirectionRestartsTheTurnWhichStopsAtItsTarget ()
	{
		Program.Step ("1 1");
		Program.Step ("0 1");
		Assert.Equal (25.2f, Turn, 2);
		for (int i = 0; i < 10; i++)
			Program.Step ("0 1");
		Assert.Equal (90, Turn, 2);
	}

	[Fact]
	public void OutsideTheCornersTheReboundGrowsBackTowardTheArea ()
	{
		// The position (7, -7) is past the bottom-right corner. The next move of (-0.2, 0.2)
		// matches the asserted rebound (-2, 2) times 0.1 s.
		player.transform.position = new Vector3 (7, -7, 0);
		Program.Step ("0 0");
		Moved ("0 0", -0.2f, 0.2f);
		Assert.Equal (new Vector3 (-2, 2, 0), player.reboundVector);
		player.transform.position = new Vector3 (-7, 7, 0);
		Program.Step ("0 0");
		Assert.Equal (new Vector3 (-1, 1, 0), player.reboundVector);
	}

	[Fact]
	public void InsideTheReboundDampsAndSnapsToZeroBelowOne ()
	{
		player.reboundVector = new Vector3 (2, -2, 0);
		float[] seen = new float[4];
		for (int i = 0; i < 4; i++) {
			Program.Step ("0 0");
			seen[i] = player.reboundVector.x;
			Assert.Equal (-seen[i], player.reboundVector.y);
		}
		// The rebound falls by 0.5 a frame from 2, and y stays the negative of x throughout.
		Assert.Equal (new[] { 1.5f, 1, 0.5f, 0 }, seen);
	}

	[Fact]
	public void TheWindPushesByItsIntensityAndChangesEveryFourSeconds ()
	{
		player.setEnvironmentForce (Player.eEnvironmentEffects.WIND, 1, new Vector3 (3, 4, 0));
		// The move (0.06, 0.08) is the unit direction (0.6, 0.8) of (3, 4) times 0.1 s, at
		// intensity 1.
		Moved ("0 0", 0.06f, 0.08f);
		// Forty frames of 0.1 s make up the four seconds. After them, the assertion allows a move
		// of at most 0.04, plus 1E-06 for float error.
		for (int i = 0; i < 40; i++)
			Program.Step ("0 0");
		Vector3 start = player.transform.position;
		Program.Step ("0 0");
		float x = player.transform.position.x - start.x, y = player.transform.position.y - start.y;
		Assert.InRange (x * x + y * y, 0, 0.04f * 0.04f + 1E-06f);
	}

	[Fact]
	public void AHitCostsPerformanceFlagsTheMistakeBurstsAndGreysThePlayer ()
	{
		SpriteRenderer sprite = player.GetComponent<SpriteRenderer> ();
		Color colour = sprite.color;
		Program.Step ("hit");
		Assert.Equal (95, player.performance);
		Assert.True (Object.FindObjectOfType<ObstacleLogic> ().mistakesWereMade);
		Assert.True (Object.FindObjectOfType<HudScript> ().mistakesMade);
		// Instantiate's copy adds itself to the end of Engine.objects, so the burst is the last
		// object.
		GameObject burst = Engine.objects.Last ();
		Assert.Equal (colour, burst.GetComponent<ParticleSystem> ().startColor);
		Assert.Equal (player.transform.position, burst.transform.position);
		Assert.Equal (Color.grey, sprite.color);
	}

	[Fact]
	public void OnlyTheFirstHitCountsAndPerformanceStopsAtThirty ()
	{
		player.performance = 35;
		Program.Step ("hit");
		Program.Step ("hit");
		// The second hit still leaves 30 because mistakesWereMade is still set. After it is
		// cleared, the third hit shows that 30 is the floor.
		Assert.Equal (30, player.performance);
		Object.FindObjectOfType<ObstacleLogic> ().mistakesWereMade = false;
		Program.Step ("hit");
		Assert.Equal (30, player.performance);
		// The particles' original and the one burst left.
		Assert.Equal (2, Engine.objects.Count (g => g.GetComponent<ParticleSystem> ()));
	}

	[Fact]
	public void TheMusicFollowsThePerformanceAfterAHit ()
	{
		player.performance = 55;
		Program.Step ("hit");
		// The volumes are listed in the order the five sources were added.
		Assert.Equal (new[] { 0.5f, 0, 0, 0.125f, 1 }, Object.FindObjectOfType<Soundmix> ().GetComponents<AudioSource> ().Select (a => a.volume));
	}

	[Fact]
	public void TheSpinnerTurnsBySpeedEitherWay ()
	{
		RotateScript spinner = Object.FindObjectOfType<RotateScript> ();
		Program.Step ("0 0");
		// 342 and 351 match 9 degrees a frame, which is speed 90 times 0.1 s. The spinner goes two
		// frames back from 360, one of them in the constructor, then one frame forward.
		Assert.Equal (342, Program.Turn (spinner.transform), 2);
		spinner.clockwise = false;
		Program.Step ("0 0");
		Assert.Equal (351, Program.Turn (spinner.transform), 2);
	}

	[Fact]
	public void TheTrailFlashesANewOpaqueTintEachFrame ()
	{
		Material material = player.GetComponent<TrailRenderer> ().material;
		Color before = material.GetColor ("_TintColor");
		Program.Step ("0 0");
		Assert.NotEqual (before, material.GetColor ("_TintColor"));
		Assert.Equal (1, material.GetColor ("_TintColor").a);
	}

	[Fact]
	public void TheScoreTextFollowsTheLastSequence ()
	{
		Program.Step ("score 7");
		Assert.Equal ("Sequence score: 7", Object.FindObjectOfType<highscoreScript> ().highscoreText.text);
	}
}
