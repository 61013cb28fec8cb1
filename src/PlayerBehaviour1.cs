/*
 * Drives the player's rider, built from a body and two child wheel rigidbodies. Holding the mouse
 * button raises gravity on all three and speeds up the animation. While airborne, the body is
 * tweened nose-down, and its tilt is clamped to 50 degrees either way. Ground is found by a
 * downward raycast against objects whose names contain Hill, and passing the goal's x adds the
 * player's entry to positions and calls the controller's finish.
 */
using UnityEngine;

public class PlayerBehaviour1 : MonoBehaviour {

	public bool finished;

	public bool acc;

	public float totatTime;

	public WheelJoint2D joint01;
	public WheelJoint2D joint02;

	public GameObject playerSpine;

	private Rigidbody2D body;

	private Rigidbody2D wheel01Body;
	private Rigidbody2D wheel02Body;

	private bool changed;
	private bool onTrack;
	private bool lastOnTrack;

	private Vector3 lastPos;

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

		goal = GameObject.Find("Goal");

		body = gameObject.GetComponent<Rigidbody2D>();

		controller = GameObject.Find("GameController").GetComponent<GameController>();

		anim = playerSpine.GetComponent<Spine.Unity.SkeletonAnimation>();
		anim.timeScale = 0.0f;

		wheel01Body = transform.GetChild(0).gameObject.GetComponent<Rigidbody2D>();
		wheel02Body = transform.GetChild(1).gameObject.GetComponent<Rigidbody2D>();

		lastPos = transform.position;
	}

	void FixedUpdate () {
		if (controller.started == true)
		{
			totatTime += Time.fixedDeltaTime;

			if (Input.GetMouseButton(0))
			{
				acc = true;
				body.gravityScale = 5.0f;
				wheel01Body.gravityScale = 5.0f;
				wheel02Body.gravityScale = 5.0f;

				anim.timeScale = 2.0f;
			}
			else
			{
				acc = false;
				body.gravityScale = 1.0f;
				wheel01Body.gravityScale = 1.0f;
				wheel02Body.gravityScale = 1.0f;

				anim.timeScale = 0.0f;
			}

			var hit = Physics2D.RaycastAll(transform.position, Vector2.down);

			for (var i = 0; i < hit.Length; i++)
			{
				if (hit[i].transform.gameObject.name.Contains("Hill"))
				{
					float amountToGround = transform.position.y - hit[i].point.y;

					// Landing unfreezes rotation and cancels the tilt tween; leaving the ground
					// freezes rotation, so only the tween turns the body.
					if (amountToGround < 0.5f)
					{
						onTrack = true;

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

					break;
				}
			}

			if (body.velocity.y > 0 && onTrack == true)
			{
				acc = false;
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
				// This runs only on the step the rider leaves the ground, because changed is
				// cleared at the end of every step. The tween lasts 0.4 s per unit of upward
				// speed, at least 0.3 s: vy 2 gives 0.8 s.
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
				if (Input.GetMouseButtonDown(0))
				{
					LeanTween.cancel(gameObject);
					LeanTween.rotateZ(gameObject, -50.0f, 0.2f);
				}
			}

			float rotZ = transform.rotation.eulerAngles.z;

			// Tilt is held between -50 and 50 degrees: Euler 70 becomes 50, and 290 becomes 310.
			if (rotZ < 180 && rotZ > 50) //nach unts
			{
				rotZ = 50;
			}

			if (rotZ > 180 && rotZ < 310) //nach oben
			{
				rotZ = 310;
			}

			transform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, rotZ));

			// No finished check gates the outer block, so control continues after the goal; only
			// the entry and the finish call happen once.
			if (finished == false)
			{
				if (transform.position.x > goal.transform.position.x)
				{
					finished = true;
					controller.positions.Add("Cyralia");
					controller.finish();
				}
			}

			lastPos = transform.position;
			changed = false;
		}
	}
}
