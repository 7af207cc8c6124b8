/*
 * Moves the player sprite each frame by adding raw axis input, a rebound that pushes it back
 * inside the area between the tagged corner objects, and a random wind force that changes every
 * four seconds, while turning the sprite toward the input direction. TalkShitGetHit handles a hit:
 * it lowers performance, passes the new value to Soundmix, sets the mistake flags on ObstacleLogic
 * and HudScript, and spawns sprite-coloured particles.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	
	public float acceleration;
	public float deceleration;
	public float velocity;

	public GameObject getHitParticles;
	private GameObject activeParticles;

	public int performance = 100;

	public float rotationBias;
	public float rotationLerpTime;

	private Quaternion startRotation;

	private float lastHorizontal;
	private float lastVertical;

	private float rotationTimer;

	public void WakeUpBroYouHaveSwagAgain() { }

	public void TalkShitGetHit() {
		bool madeMistake = FindObjectOfType<ObstacleLogic> ().mistakesWereMade;
		// Does nothing while ObstacleLogic's mistakesWereMade is already true; it sets that flag
		// itself, so repeated hits count once until the flag is cleared.
		if (!madeMistake) {
			// Floors at 30: 35 drops to 30, and 30 then stays at 30.
			if (performance > 30) {
				performance -= 5;
			}
			FindObjectOfType<Soundmix> ().Performance = performance;
			FindObjectOfType<ObstacleLogic>().mistakesWereMade = true;
			FindObjectOfType<HudScript>().mistakesMade = true;
			// Keeps at most one particle burst alive.
			if(activeParticles)
				Destroy(activeParticles);

			activeParticles = Instantiate<GameObject>(getHitParticles, this.transform.position, this.transform.rotation);
			activeParticles.GetComponent<ParticleSystem>().startColor = GetComponent<SpriteRenderer>().color;

			MaterialManager mat = FindObjectOfType<MaterialManager> ();
			if (mat) {
				mat.SetGroupColor (mat.playerGroup, Color.grey);
			}
		}
	}

	// Use this for initialization
	void Start()
	{
		reboundVector = Vector3.zero;
	}

	/// <summary>
	/// Returns this frame's displacement, already scaled by deltaTime, and turns the transform as a
	/// side effect. Diagonal input is not normalised, so moving with both axes at 1 travels about
	/// 1.41 times velocity.
	/// </summary>
	private Vector3 inputForce() {
		float vertical = Input.GetAxisRaw("Vertical");
		float horizontal = Input.GetAxisRaw("Horizontal");

		Vector3 dePos  = Vector3.zero;
		dePos.y += vertical * velocity * Time.deltaTime;
		dePos.x += horizontal * velocity * Time.deltaTime;

		if (horizontal != 0 || vertical != 0) {
			// A new input direction restarts the turn from the current rotation.
			if (horizontal != lastHorizontal || vertical != lastVertical) {
				rotationTimer = 0;
				startRotation = transform.rotation;
			}
			// The timer reaches 1 after rotationLerpTime seconds, and Slerp holds the target from
			// then on.
			rotationTimer += (1 / rotationLerpTime) * Time.deltaTime;

			Vector3 dir = new Vector2(horizontal, vertical).normalized;
			// Pressing up gives (0,1), so the angle is 90 degrees, then rotationBias is added.
			float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
			Quaternion target = Quaternion.Euler (new Vector3 (0.0f, 0.0f, angle + rotationBias));
			transform.rotation = Quaternion.Slerp (startRotation, target, rotationTimer);

			lastHorizontal = horizontal;
			lastVertical = vertical;
		}

		return dePos;
	}

	public float reboundStrength = 1.0f;
	public float reboundDamping = 0.5f;
	public Vector3 reboundVector = Vector3.zero;

	public enum eEnvironmentEffects {NONE, WIND, EARTHSHAKE};

	private Vector3 m_environmentForce = Vector3.zero;
	private eEnvironmentEffects m_environmentEffect;
	private float m_environmentIntensity;

	public void setEnvironmentForce(eEnvironmentEffects effect, float intensity, Vector3 dir) {
		m_environmentEffect = effect;
		m_environmentIntensity = intensity;
		switch (m_environmentEffect) {
		case eEnvironmentEffects.NONE:
			m_environmentForce = Vector3.zero;
			break;
		case eEnvironmentEffects.WIND:
			// Wind keeps only the direction of dir; its magnitude equals intensity.
			m_environmentForce = dir;
			m_environmentForce.Normalize ();
			m_environmentForce *= intensity;
			break;
		case eEnvironmentEffects.EARTHSHAKE:
			break;
		default:
			Debug.Log ("Error, mismatch environment effect!");
			break;
		}
	}

	void updateEnvironmentForce() {
		switch (m_environmentEffect) {
		case eEnvironmentEffects.NONE:
			break;
		case eEnvironmentEffects.WIND:
			break;
		case eEnvironmentEffects.EARTHSHAKE:
			break;
		default:
			Debug.Log ("Error, mismatch environment effect!");
			break;
		}
	}

	private float m_changeEnvTimer = 0.0f;

	// Update is called once per frame
	void Update()
	{
		Vector3 topLeft = GameObject.FindGameObjectWithTag ("TopLeftCorner").transform.position;
		Vector3 bottomRight = GameObject.FindGameObjectWithTag("BottomRightCorner").transform.position;
		Vector3 currentPosition = transform.position;


		// Outside an edge, the push grows by reboundStrength every frame. Inside, it shrinks by
		// reboundDamping and snaps to zero below 1. With strength 1 and damping 0.5, two frames
		// above the top give -2, and back inside it goes -1.5, -1, -0.5, 0.
		if (currentPosition.y > topLeft.y)
			reboundVector.y -= reboundStrength;
		else if (currentPosition.y < bottomRight.y)
			reboundVector.y += reboundStrength;
		else if (Mathf.Abs(reboundVector.y) < 1.0f)
			reboundVector.y = 0.0f;
		else
			reboundVector.y += (reboundVector.y > 0.0f) ? -reboundDamping : reboundDamping; 

		if (currentPosition.x > bottomRight.x)
			reboundVector.x -= reboundStrength;
		else if (currentPosition.x < topLeft.x)
			reboundVector.x += reboundStrength;
		else if (Mathf.Abs(reboundVector.x) < 1.0f)
			reboundVector.x = 0.0f;
		else
			reboundVector.x += (reboundVector.x > 0.0f) ? -reboundDamping : reboundDamping; 

		// Every 4 seconds, wind gets a new random direction and an intensity between 0 and 0.4.
		m_changeEnvTimer -= Time.deltaTime;

		if (m_changeEnvTimer <= 0.0f) {
			eEnvironmentEffects randEffect = (eEnvironmentEffects)Random.Range ((int)eEnvironmentEffects.NONE, (int)eEnvironmentEffects.EARTHSHAKE + 1);
			float intensity = Random.Range (0.0f, 0.4f);
			Vector3 dir = new Vector3 (Random.Range (-1.0f, 1.0f), Random.Range (-1.0f, 1.0f), 0.0f);
			setEnvironmentForce (eEnvironmentEffects.WIND, intensity, dir);
			m_changeEnvTimer = 4.0f;
		}

		updateEnvironmentForce ();

		// Input is already scaled by time; the environment and rebound vectors act as velocities
		// and are scaled here.
		transform.position += inputForce () + (m_environmentForce + reboundVector) * Time.deltaTime;

	}
}
