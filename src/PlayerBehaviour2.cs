using UnityEngine;

/// <summary>
/// Bike racer driven by holding the screen. Physics runs in FixedUpdate, so totatTime counts fixed
/// steps, not frames.
/// </summary>
public class PlayerBehaviour2 : MonoBehaviour
{
	public bool acc;
	public bool finished;
	public float totatTime;

	public GameObject cyraliaSpine;

	public Rigidbody2D speichen01;
	public Rigidbody2D speichen02;

	public GameObject centerOfMass;

	bool changed;

	bool onTrack;
	bool lastOnTrack;

	Vector3 spineOffset;

	Vector3 lastPosition;

	Rigidbody2D body;
	GameController controller;
	GameObject goal;

	Spine.Unity.SkeletonAnimation anim;

	void Start()
	{
		finished = false;
		acc = false;
		onTrack = true;
		lastOnTrack = true;
		changed = false;

		goal = GameObject.Find("Goal");

		body = gameObject.GetComponent<Rigidbody2D>();

		controller = GameObject.Find("GameController").GetComponent<GameController>();

		anim = cyraliaSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
		// Pedalling animation stays frozen until the first press, and is frozen again whenever the
		// press is released.
		anim.timeScale = 0;

		// offset between spine gameObject and center of this gameObject (zeroPoint of player is bottom center and follows the track)
		spineOffset = cyraliaSpine.transform.position - transform.position;

		// lastPosition is kept in step every fixed step but is never read.
		lastPosition = transform.position;

		// set custom center of Mass
		body.centerOfMass = centerOfMass.transform.localPosition;
	}

	void FixedUpdate()
	{
		if (controller.started && !finished)
		{
			// Time only accumulates while the race runs and before the goal is crossed.
			totatTime += Time.fixedDeltaTime;

			if (Input.GetMouseButton(0))
			{
				acc = true;
				// Holding raises gravity to 5 so the bike presses down into slopes. Releasing
				// drops it back to 1.3.
				body.gravityScale = 5f;
				anim.timeScale = 1f;
			}
			else
			{
				acc = false;
				body.gravityScale = 1.3f;
				anim.timeScale = 0;
			}

			// animation
			if (Input.GetMouseButtonDown(0))
			{
				anim.state.SetAnimation(0,"mountainbike_01_spinning", true);
				SoundFX.stopSound("bikeIdle","SFX");
				SoundFX.playSound("bikeTreten","SFX");
			}

			if (Input.GetMouseButtonUp(0))
			{
				SoundFX.stopSound("bikeTreten","SFX");
				SoundFX.playSound("bikeIdle","SFX");
			}

			// check if bike hits the ground on track based on distance between actual position and point on below track. Don't check on track based on collision sensors in wheels
			foreach (RaycastHit2D hit in Physics2D.RaycastAll(transform.position, -Vector2.up))
			{
				// Only the first hit whose name contains "Track" is used; the break stops the loop
				// after it. Other colliders under the bike are skipped.
				if (hit.transform.gameObject.name.Contains("Track"))
				{
					float dif = transform.position.y-hit.point.y;
					// Landing counts when the pivot is within one unit of the track point below
					// it. The pivot is the bottom center, so a small gap still counts as grounded.
					if (dif < 1f)
					{
						onTrack = true;
						if (lastOnTrack != onTrack)
						{
							// Landing cancels any tween running on this object.
							LeanTween.cancel(gameObject);
							changed = true;

							//sounds
							SoundFX.playSound("bikeHitGround","SFX");
							SoundFX.playSound("bikeGravel","SFX");
						}
					}
					else
					{
						onTrack = false;
						if (lastOnTrack != onTrack)
						{
							changed = true;
							SoundFX.stopSound("bikeGravel","SFX");
						}
					}
					lastOnTrack = onTrack;
					break;
				}
			}

			// when bike moves upwards on the track stop acceleration input
			if (body.velocity.y > 0 && onTrack)
			{
				acc = false;
				body.gravityScale = 1.5f;
			}

			// add spin to compensate for mountainbikes falling endlessly because of inclination
			if (body.velocity.x < 5f)
			{
				body.AddTorque(-50f);
				speichen01.AddTorque(-5f);
				speichen02.AddTorque(-5f);

				anim.timeScale = 2f;
			}

			// player finished if his x position is over x position of goal
			if (!finished)
			{
				// Crossing the goal's x is checked once; finished blocks any second entry in
				// controller.positions.
				if (transform.position.x > goal.transform.position.x)
				{
					finished = true;
					controller.positions.Add("Cyralia");
					controller.finish();

					anim.timeScale = 0f;

					//stop rotation
					body.angularDrag = 25f;
					speichen01.angularDrag = 25f;
					speichen02.angularDrag = 25f;

					//sounds
					SoundFX.stopSound("bikeIdle","SFX");
					SoundFX.stopSound("bikeTreten","SFX");
				}
			}

			lastPosition = transform.position;
			changed = false;
		}

		// The Spine object follows the body every fixed step, also before the start and after the
		// finish, by keeping the offset taken in Start.
		cyraliaSpine.transform.position =  transform.position + spineOffset;
	}
}
