/*
 * Drives each rally. service places the ball, calls the current rival's hitBall, and after 0.3 s
 * hit launches the ball with one of five preset forces. Trigger zones decide each point and report
 * it to Volleyball. If play continues, the ball is reset and served again after 1.5 s. Update
 * keeps the ball image and a ground shadow in step with the physics body.
 */
using UnityEngine;

public class VolleyballBall : MonoBehaviour {
	public bool isStarted;
	[HideInInspector] public bool isService = true;
	[HideInInspector] public bool hitNet;
	[HideInInspector] public bool hitBottomNet;
	public Collider2D ballCollider;
	public Volleyball volleyball;
	public VolleyballPlayer player;
	[HideInInspector] public string lastTouch;
	public Rigidbody2D body;
	public Transform shadow;
	public Transform ballImage;
	Vector3 startPosition;
	[HideInInspector] public string direction = "right";
	float sx;
	float sy;
	float minVelocity = 15f;
	float shadowScale;
	float ballScale;
	float nullPos;
	public System.Collections.Generic.List<Collider2D> colliderList;
	/// <summary>
	/// Start fills this with five fixed force vectors, and hit picks one at random.
	/// </summary>
	public System.Collections.Generic.List<Vector2> services;

	void Start () {
		startPosition = transform.localPosition;
		nullPos = Mathf.Abs (startPosition.x/2);
		shadowScale = shadow.transform.localScale.x;
		ballScale = transform.localScale.x;
		Vector2 v = new Vector2 (850, 1160);
		services.Add (v);
		v = new Vector2 (500, 1300);
		services.Add (v);
		v = new Vector2 (600, 1100);
		services.Add (v);
		v = new Vector2 (650, 1200);
		services.Add (v);
		v = new Vector2 (590, 1025);
		services.Add (v);
	}

	public void setToDefaultPosition() {
		body.isKinematic = true;
		isService = true;
		isStarted = false;
		body.velocity = new Vector2 (0f, 0f);
		volleyball.currentRival.followBall = false;
		transform.localPosition = startPosition;
		transform.localScale = new Vector3(ballScale, ballScale, ballScale);
		shadow.localScale = new Vector3 (shadowScale, shadowScale, shadowScale);
		shadow.transform.localPosition = transform.localPosition;
	}

	void setBallOutside() {
		volleyball.currentRival.moveToDefaultPosition ();
		LeanTween.delayedCall (gameObject, 1f, resetBall);
	}

	void resetBall() {
		setToDefaultPosition();
		LeanTween.delayedCall (gameObject, .5f, service);
	}

	public void service() {
		isService = true;
		isStarted = false;
		hitNet = false;
		hitBottomNet = false;
		// Clears the per-rally net flags and keeps the rival's racket off until Update sees the
		// ball reach local x 0.
		volleyball.currentRival.isRunning = false;
		volleyball.currentRival.setRacketCollider (false);
		volleyball.currentRival.hitBall ();
		volleyball.currentRival.player.hitEnable = true;
		transform.localPosition = startPosition;
		ballCollider.enabled = true;
		LeanTween.delayedCall (gameObject, .3f, hit);
	}

	public void hit() {
		foreach (Collider2D collider in colliderList) {
			collider.enabled = true;
		}
		player.setRacketCollider (true);
		SoundFX.playSound ("service", "SFX");
		direction = "right";
		isStarted = true;
		body.isKinematic = false;
		int rand = Random.Range (0, services.Count);
		body.AddForce (services [rand]);
	}

	void OnCollisionEnter2D (Collision2D coll) {
		if (coll.transform.name == "Ground") {
			SoundFX.playSound ("ground", "SFX");
		}
	}

	void OnTriggerEnter2D (Collider2D coll) {
		// Landing in any of the four zones ends the rally, switching colliders and rackets off.
		// Inside a court, the other side scores unless the ball touched the bottom of the net,
		// which flips the award. Outside a court, the side that did not touch last scores; landing
		// in OutsideRival after lastTouch "Cyralia" gives the rival the point.
		if (coll.name == "OutsideCyralia" || coll.name == "OutsideRival" || coll.name == "InsideCyralia" || coll.name == "InsideRival") {
			foreach (Collider2D collider in colliderList) {
				collider.enabled = false;
			}
			player.setRacketCollider (false);
			volleyball.currentRival.setRacketCollider (false);
			player.resetIdle ();
			volleyball.currentRival.resetIdle ();
			if (coll.name == "InsideCyralia" || coll.name == "OutsideCyralia") {
				if (coll.name == "InsideCyralia") {
					if (!hitBottomNet) {
						player.rival.score += 1;
						volleyball.setRivalScore ();
					} else {
						player.score += 1;
						volleyball.setCyraliaScore ();
					}
				}
				if (coll.name == "OutsideCyralia") {
					if (lastTouch == "Rival") {
						player.score += 1;
						volleyball.setCyraliaScore ();
					} else {
						player.rival.score += 1;
						volleyball.setRivalScore ();
					}
				}
			}
			if (coll.name == "InsideRival" || coll.name == "OutsideRival") {
				if (coll.name == "InsideRival") {
					if (!hitBottomNet) {
						player.score += 1;
						volleyball.setCyraliaScore ();
					} else {
						player.rival.score += 1;
						volleyball.setRivalScore ();
					}
				}
				if (coll.name == "OutsideRival") {
					if (lastTouch == "Cyralia") {
						player.rival.score += 1;
						volleyball.setRivalScore ();
					} else {
						player.score += 1;
						volleyball.setCyraliaScore ();
					}
				}
			}
			// Checked after scoring, because the fifth point clears fightEnable and no further
			// serve should follow.
			if (volleyball.fightEnable) {
				setBallOutside ();
			}
		}
		// Only the first net contact per rally counts. Direction "left" switches off the player's
		// racket and "right" switches off the rival's, and service clears hitNet again.
		if (coll.name == "Net" && !hitNet) {
			hitNet = true;
			if (direction == "left") {
				player.setRacketCollider (false);
			} else if (direction == "right") {
				volleyball.currentRival.setRacketCollider (false);
			}
			player.resetIdle ();
			volleyball.currentRival.resetIdle ();
		}
		if (coll.name == "netBottom") {
			hitBottomNet = true;
		}
	}

	/// <summary>
	/// Keeps at least 15 units of horizontal speed toward dir, treating any value other than "left"
	/// as right. A ball moving at 4 and returned "left" is set to -15, while one already at -20
	/// keeps its speed; vertical speed is untouched.
	/// </summary>
	public void returnBall(string dir) {
		direction = dir;
		float dirVel = body.velocity.x;
		if (direction == "left") {
			if (body.velocity.x > -minVelocity) {
				dirVel = -minVelocity;
			}
		} else {
			if (body.velocity.x < minVelocity) {
				dirVel = minVelocity;
			}
		}
		body.velocity = new Vector2 (dirVel, body.velocity.y);
	}

	void Update () {
		if (isService) {
			if (transform.localPosition.x >= 0f) {
				isService = false;
				volleyball.currentRival.setRacketCollider (true);
			}
		}
		ballImage.position = transform.position;
		ballImage.rotation = transform.rotation;

		// The shadow follows the ball's x along the ground line at y 0.
		shadow.localPosition = new Vector3 (transform.localPosition.x, 0f, 0f);
	}
}
