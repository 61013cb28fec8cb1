/*
 * Drives the player's rider. Holding the mouse button raises gravity to gain speed and runs the
 * pedalling animation, while pressing or releasing it swaps the looping bike sounds. Each physics
 * step, a downward raycast classes the rider as grounded, in a 0.5–1 unit band or airborne, which
 * drives the landing sounds and tilts the separate Spine figure toward the ground slope or the
 * direction of travel. Passing the goal's x picks a win or lose animation, adds the player's entry
 * to the controller's positions and calls finish, after which input is ignored.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {

	public bool finished;

	public bool acc;

	public float totalTime;

	public GameObject cyraliaSpine;

	public GameObject speichen01;
	public GameObject speichen02;

	private bool changed;
	private bool onTrack;
	private bool lastOnTrack;

	private bool betweenTracks;
	private float betweenTracksValue;

	private bool playSound;

	private Vector3 spineOffset;

	private Vector3 lastPosition;
	private Vector3 currentRaytracePosition;
	private Vector3 lastRaytracePosition;

	private Rigidbody2D body;

	private GameController controller;

	private GameObject goal;

	private Spine.Unity.SkeletonAnimation anim;

	// Use this for initialization
	void Start () {
		finished = false;
		acc = false;

		onTrack = true;
		lastOnTrack = true;
		changed = false;

		betweenTracks = false;

		goal = GameObject.Find("Goal");

		body = gameObject.GetComponent<Rigidbody2D>();

		// Requires an object named GameController carrying a GameController component, whose
		// started flag gates all control.
		controller = GameObject.Find("GameController").GetComponent<GameController>();

		anim = cyraliaSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
		anim.timeScale = 0.0f;

		spineOffset = cyraliaSpine.transform.position - transform.position;

		lastPosition = transform.position;

		currentRaytracePosition = transform.position;

		lastRaytracePosition = new Vector3(transform.position.x + 0.1f, transform.position.y, transform.position.z);
	}

	void FixedUpdate () {
		if (controller.started == true && finished == false)
		{
			totalTime += Time.fixedDeltaTime;

			// GetMouseButton is true on every step while the button is held, but the Down and Up
			// checks below fire only on the press and release steps, so the sound swap happens
			// once per press.
			if (Input.GetMouseButton(0))
			{
				acc = true;
				body.gravityScale = 5.5f;

				anim.timeScale = 1.0f;
			}
			else
			{
				acc = false;
				body.gravityScale = 1.3f;

				anim.timeScale = 0.0f;
			}

			if (Input.GetMouseButtonDown(0))
			{
				anim.state.SetAnimation(0, "mountainbike_01_spinning", true);
				SoundFX.stopSound("bikeIdle", "SFX");
				SoundFX.playSound("bikeTreten", "SFX");
			}

			if (Input.GetMouseButtonUp(0))
			{
				SoundFX.stopSound("bikeTreten", "SFX");
				SoundFX.playSound("bikeIdle", "SFX");
			}

			var hit = Physics2D.RaycastAll(transform.position, Vector2.down);

			for (var i = 0; i < hit.Length; i++)
			{
				if (hit[i].transform.gameObject.name.Contains("Track"))
				{
					currentRaytracePosition = hit[i].point;

					float amountToGround = transform.position.y - hit[i].point.y;

					// Landing plays the gravel sound and leaving the ground stops it; within the
					// band, onTrack keeps its previous value.
					if (amountToGround < 0.5f)
					{
						onTrack = true;

						if (lastOnTrack != onTrack)
						{
							LeanTween.cancel(gameObject);
							changed = true;

							betweenTracks = false;

							SoundFX.playSound("bikeGravel", "SFX");
						}
					}
					else if (amountToGround >= 0.5f && amountToGround <= 1.0f)
					{
						betweenTracks = true;
						betweenTracksValue = Utils.convertRange(0.5f, 1.0f, 0.0f, 1.0f, amountToGround);
					}
					else
					{
						onTrack = false;

						betweenTracks = false;

						if (lastOnTrack != onTrack)
						{
							changed = true;

							SoundFX.stopSound("bikeGravel", "SFX");
						}
					}

					// The landing thud uses hysteresis at 0.75: rising above that height arms it,
					// and dropping below plays it once. A height of exactly 0.75 does neither.
					if (amountToGround > 0.75f && playSound == false)
					{
						playSound = true;
					}

					if (amountToGround < 0.75f && playSound == true)
					{
						playSound = false;
						SoundFX.playSound("bikeHitGround", "SFX");
					}

					lastOnTrack = onTrack;

					break;
				}
			}

			// These override the input-based gravity. Rising while grounded cancels acc, and below
			// 5 units/s horizontally the rider gets gravity 1.3, a -50 torque and double animation
			// speed, even while the button is held.
			if (body.velocity.y > 0 && onTrack == true)
			{
				acc = false;
				body.gravityScale = 1.5f;
			}

			if (body.velocity.x < 5.0f)
			{
				body.gravityScale = 1.3f;
				body.AddTorque(-50.0f);

				anim.timeScale = 2.0f;
			}

			// Nothing is tilted in the first 0.1 s of racing. Within the band, the figure blends
			// from the slope toward the travel direction by betweenTracksValue.
			if (betweenTracks == true && totalTime > 0.1f)
			{
				Vector3 difference;

				// The slope is taken between this step's and last step's ground hits, ordered left
				// to right so the angle stays between -90 and 90 degrees.
				if (currentRaytracePosition.x > lastRaytracePosition.x)
				{
					difference = currentRaytracePosition - lastRaytracePosition;
				}
				else
				{
					difference = lastRaytracePosition - currentRaytracePosition;
				}

				float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
				Quaternion targetRotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);

				if (transform.position.x > lastPosition.x)
				{
					difference = transform.position - lastPosition;
				}
				else
				{
					difference = lastPosition - transform.position;
				}

				rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
				Quaternion airRotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);

				cyraliaSpine.transform.rotation = Quaternion.Lerp(targetRotation, airRotation, betweenTracksValue);
			}
			else if (onTrack == true && totalTime > 0.1f)
			{
				Vector3 difference;

				if (currentRaytracePosition.x > lastRaytracePosition.x)
				{
					difference = currentRaytracePosition - lastRaytracePosition;
				}
				else
				{
					difference = lastRaytracePosition - currentRaytracePosition;
				}

				float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
				Quaternion targetRotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
				cyraliaSpine.transform.rotation = targetRotation;
			}
			else if (onTrack == false && totalTime > 0.1f)
			{
				Vector3 difference;

				if (transform.position.x > lastPosition.x)
				{
					difference = transform.position - lastPosition;
				}
				else
				{
					difference = lastPosition - transform.position;
				}

				float rotationZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
				Quaternion targetRotation = Quaternion.Euler(0.0f, 0.0f, rotationZ);
				cyraliaSpine.transform.rotation = targetRotation;
			}

			if (finished == false)
			{
				if (transform.position.x > goal.transform.position.x)
				{
					// An empty positions list means the player arrived first.
					if (controller.positions.Count == 0)
					{
						anim.timeScale = 1.0f;
						anim.state.SetAnimation(0, "mountainbike_05_winning", true);
					}
					else
					{
						anim.timeScale = 1.0f;
						anim.state.SetAnimation(0, "moutainbike_05_losing", true);
					}

					finished = true;
					// The player's entry is added before finish is called, so the controller
					// counts it in positions.
					controller.positions.Add("Cyralia");
					controller.finish();

					body.angularDrag = 25.0f;

					SoundFX.stopSound("bikeIdle", "SFX");
					SoundFX.stopSound("bikeTreten", "SFX");

					LeanTween.rotate(cyraliaSpine, new Vector3(0, 0, 0), 0.3f);
				}
			}

			lastPosition = transform.position;
			lastRaytracePosition = currentRaytracePosition;

			// Clearing changed here means it is true only on the step where the grounded state
			// flipped.
			changed = false;
		}

		// This sits outside the race gate, so the figure and speichen objects still follow the
		// body after finishing.
		cyraliaSpine.transform.position = transform.position + spineOffset;

		speichen01.transform.rotation = transform.rotation;
		speichen02.transform.rotation = transform.rotation;
	}
}
