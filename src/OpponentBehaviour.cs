/*
 * Drives a computer rider without input. Each physics step, while the race runs and the rider has
 * not finished, a downward raycast finds the track. It classes the rider as grounded, in a 0.5–1
 * unit transition band or airborne, and uses the change in ground height to decide whether to
 * accelerate by raising gravity. The same ground samples tilt the separate Spine figure. Passing
 * the goal's x picks a win or lose animation depending on whether positions is empty, records
 * endTime and appends the rider's name to the controller's positions.
 */
using UnityEngine;

public class OpponentBehaviour : MonoBehaviour {

	public bool accelerate;
	public bool finished;

	public bool isHein;
	public bool isHinnerk;

	public GameObject opponentSpine;
	public GameController gameController;

	public GameObject speichen01;
	public GameObject speichen02;

	public float endTime = 1000;

	private bool skipHill;

	private bool onTrack;
	private bool lastOnTrack;
	private bool changed;

	private bool betweenTracks;
	private float betweenTracksValue;

	private float lastHit;

	private float totalTime;

	private Vector3 currentRaytracePosition;
	private Vector3 lastRaytracePosition;
	private Vector3 spineOffset;
	private Vector3 lastPosition;

	private GameObject goal;

	private Rigidbody2D body;

	private Spine.Unity.SkeletonAnimation anim;

	// Use this for initialization
	void Start () {
		accelerate = false;
		finished = false;
		skipHill = false;

		onTrack = true;
		lastOnTrack = true;
		changed = false;

		betweenTracks = false;

		// This is compared with the first ground hit's y, so any hit below 10 counts as a descent
		// and turns on accelerate.
		lastHit = 10;

		goal = GameObject.Find("Goal");

		body = gameObject.GetComponent<Rigidbody2D>();

		anim = opponentSpine.GetComponent<Spine.Unity.SkeletonAnimation>();

		currentRaytracePosition = transform.position;
		lastRaytracePosition = new Vector3(transform.position.x + 0.1f, transform.position.y, transform.position.z);

		spineOffset = opponentSpine.transform.position - transform.position;

		lastPosition = transform.position;
	}

	void FixedUpdate () {

		if (gameController.started == true && finished == false)
		{
			totalTime += Time.fixedDeltaTime;

			if (accelerate == true)
			{
				body.gravityScale = 4.5f;
				anim.timeScale = 1.0f;
			}
			else
			{
				body.gravityScale = 1.3f;
				anim.timeScale = 0.0f;
			}

			// Only the first hit whose name contains Track is used, because the loop breaks after
			// it.
			var hit = Physics2D.RaycastAll(transform.position, Vector2.down);

			for (var i = 0; i < hit.Length; i++)
			{
				if (hit[i].transform.gameObject.name.Contains("Track"))
				{
					currentRaytracePosition = hit[i].point;
					float amountToGround = transform.position.y - hit[i].point.y;

					// Between 0.5 and 1.0 units, onTrack keeps its previous value; only the blend
					// weight for the figure's tilt is set.
					if (amountToGround < 0.5f)
					{
						onTrack = true;

						if (lastOnTrack != onTrack)
						{
							LeanTween.cancel(gameObject);
							betweenTracks = false;
							changed = true;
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
						}
					}

					lastOnTrack = onTrack;

					// Rising faster than a fresh random threshold between 2.5 and 5 marks a hill
					// to skip, which blocks accelerating until the ground starts climbing again.
					if (body.velocity.y > Random.Range(2.5f, 5.0f))
					{
						skipHill = true;
					}

					// From here the variable holds the ground hit's y. If the ground is lower than
					// on the last step, accelerate is turned on unless a hill is being skipped; if
					// the ground is higher, accelerate is turned off and the skip is cleared.
					amountToGround = hit[i].point.y;

					if (skipHill == false)
					{
						if (amountToGround < lastHit)
						{
							accelerate = true;
						}
					}

					if (amountToGround > lastHit)
					{
						skipHill = false;
						accelerate = false;
					}
								
					lastHit = amountToGround;

					break;
				}
			}

			// These run after the gravity set from accelerate, so they take effect for this step.
			// Moving up while grounded cancels accelerate and uses 1.5, and going below 5 units/s
			// horizontally uses 1.3 plus a -30 torque.
			if (body.velocity.y > 0 && onTrack == true)
			{
				accelerate = false;
				body.gravityScale = 1.5f;
			}

			if (body.velocity.x < 5.0f && finished == false)
			{
				body.gravityScale = 1.3f;
				body.AddTorque(-30.0f);

				anim.timeScale = 1.0f;
			}

			// No tilt is applied in the first 0.1 s of racing. In the transition band, the figure
			// blends from the ground slope toward the direction of travel by betweenTracksValue.
			if (betweenTracks == true && totalTime > 0.1f)
			{
				Vector3 difference;

				// The difference is taken left to right, so Atan2 yields an angle between -90 and
				// 90 degrees; points (0,0) and (1,1) give 45 in either order.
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

				opponentSpine.transform.rotation = Quaternion.Lerp(targetRotation, airRotation, betweenTracksValue);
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
				opponentSpine.transform.rotation = targetRotation;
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
				opponentSpine.transform.rotation = targetRotation;
			}

			if (finished == false)
			{
				// Crossing the goal's x ends this rider's race, and an empty positions list means
				// it arrived first.
				if (transform.position.x > goal.transform.position.x)
				{
					if (isHein == true)
					{
						if (gameController.positions.Count == 0)
						{
							anim.timeScale = 1.0f;
							anim.state.SetAnimation(0, "mountainbike_05_winning", true);
						}
						else
						{
							anim.timeScale = 1.0f;
							anim.state.SetAnimation(0, "mountainbike_05_losing", true);
						}
					}
					else if (isHinnerk == true)
					{
						if (gameController.positions.Count == 0)
						{
							anim.timeScale = 1.0f;
							anim.state.SetAnimation(0, "mountainbike_05_winning", true);
						}
						else
						{
							anim.timeScale = 1.0f;
							anim.state.SetAnimation(0, "mountainbike_05_losing", true);
						}
					}

					finished = true;
					endTime = totalTime;

					gameController.positions.Add(gameObject.name);

					body.angularDrag = 35.0f;

					LeanTween.rotate(opponentSpine, new Vector3(0, 0, 0), 0.3f);
				}
			}

			lastPosition = transform.position;
			lastRaytracePosition = currentRaytracePosition;
		}

		// This runs every step, race or not: the figure follows the body at its start offset, and
		// both speichen objects copy the body's rotation.
		opponentSpine.transform.position = transform.position + spineOffset;

		speichen01.transform.rotation = transform.rotation;
		speichen02.transform.rotation = transform.rotation;
	}
}
