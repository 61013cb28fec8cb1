/*
 * Drives a computer rider built from a body and two child wheel rigidbodies. It scales gravity on
 * all three to gain speed downhill, freezes body rotation while airborne and tweens the body
 * nose-down, and clamps its tilt to 50 degrees either way. It raycasts for the track, decides
 * whether to accelerate from the change in ground height, and appends its name to the controller's
 * positions when it passes the goal.
 */
using UnityEngine;

public class OpponentBehaviour1 : MonoBehaviour {

	public bool accelerate;
	public bool finished;

	public GameObject opponentSpine;
	public GameController gameController;

	public float endTime = 1000;

	private bool skipHill;

	private bool onTrack;
	private bool lastOnTrack;
	private bool changed;

	private float lastHit;

	private float totalTime;

	private GameObject goal;

	private Vector3 lastPos;

	private Rigidbody2D body;
	private Rigidbody2D wheel01Body;
	private Rigidbody2D wheel02Body;

	private Spine.Unity.SkeletonAnimation anim;

	// Use this for initialization
	void Start () {
		accelerate = false;
		finished = false;
		skipHill = false;

		onTrack = true;
		lastOnTrack = true;
		changed = false;

		lastHit = 10;

		goal = GameObject.Find("Goal");

		body = gameObject.GetComponent<Rigidbody2D>();

		// Children 0 and 1 must carry Rigidbody2D components, and their gravity is always set to
		// the same value as the body's.
		wheel01Body = transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>();
		wheel02Body = transform.GetChild(1).gameObject.GetComponent<Rigidbody2D>();

		anim = opponentSpine.GetComponent<Spine.Unity.SkeletonAnimation>();

		lastPos = transform.position;
	}
		
	void FixedUpdate () {

		if (gameController.started == true)
		{
			totalTime += Time.fixedDeltaTime;

			if (accelerate == true)
			{
				body.gravityScale = 5.0f;
				wheel01Body.gravityScale = 5.0f;
				wheel02Body.gravityScale = 5.0f;
				anim.timeScale = 2.0f;
			}
			else
			{
				body.gravityScale = 1.0f;
				wheel01Body.gravityScale = 1.0f;
				wheel02Body.gravityScale = 1.0f;
				anim.timeScale = 0.0f;
			}
				
			var hit = Physics2D.RaycastAll(transform.position, Vector2.down);

			for (var i = 0; i < hit.Length; i++)
			{
				if (hit[i].transform.gameObject.name.Contains("Track"))
				{
					float amountToGround = transform.position.y - hit[i].point.y;

					if (amountToGround < 0.5f)
					{
						onTrack = true;

						// Landing unfreezes rotation and stops any tilt tween; leaving the ground
						// freezes rotation, so only the tween turns the body.
						if (lastOnTrack != onTrack)
						{
							body.freezeRotation = false;

							LeanTween.cancel(gameObject);
							changed = true;
						}
					}
					else
					{
						onTrack = false;

						if (lastOnTrack != onTrack)
						{
							changed = true;

							body.freezeRotation = true;
						}
					}

					lastOnTrack = onTrack;

					if (body.velocity.y > Random.Range(2.5f, 5.0f))
					{
						skipHill = true;
					}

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

			if (body.velocity.y > 0 && onTrack == true)
			{
				accelerate = false;
				body.gravityScale = 1.5f;

				wheel01Body.gravityScale = 1.5f;
				wheel02Body.gravityScale = 1.5f;
			}

			if (body.velocity.x < 2)
			{
				body.AddForce(new Vector2(20.0f, 20.0f));
			}

			if (onTrack == false)
			{
				// The tween length is 0.4 s per unit of upward speed, with a minimum of 0.3 s: vy
				// 2 gives 0.8 s, and vy 0.5 gives 0.2, which is raised to 0.3.
				if (changed == true)
				{
					//rotate
					float time = body.velocity.y * 0.4f;

					if (time < 0.3f)
					{
						time = 0.3f;
					}

					LeanTween.rotateZ(gameObject, -50.0f, time);
				}
			}

			if (onTrack == false)
			{
				// A click while airborne restarts the nose-down tween over 0.2 s.
				if (Input.GetMouseButtonDown(0))
				{
					LeanTween.cancel(gameObject);
					LeanTween.rotateZ(gameObject, -50.0f, 0.2f);
				}
			}

			float rotZ = transform.rotation.eulerAngles.z;

			// Euler z runs from 0 to 360, so tilt is held between -50 and 50 degrees: 70 becomes
			// 50, and 290 becomes 310.
			if (rotZ < 180 && rotZ > 50) //nach unts
			{
				rotZ = 50;
			}

			if (rotZ > 180 && rotZ < 310) //nach oben
			{
				rotZ = 310;
			}

			transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, rotZ));

			if (finished == false)
			{
				// The outer block has no finished check, so control continues after the goal; only
				// the recording happens once.
				if (transform.position.x > goal.transform.position.x)
				{
					finished = true;
					endTime = totalTime;

					Debug.Log(endTime);

					gameController.positions.Add(gameObject.name);
				}
			}

			lastPos = transform.position;
		}
	}
}
