using UnityEngine;

/// <summary>
/// One arrow of the archery round: held at the bow while aiming, shot along its own direction, and
/// scored by how near the target's centre it sticks.
/// </summary>
public class ArcheryArrow : MonoBehaviour {

	/// <summary>
	/// Set while the arrow flies; Archery clears it once the arrow's result is in.
	/// </summary>
	public bool enable;
	Rigidbody2D body;
	Archery archery;

	void Awake(){

		body = GetComponent<Rigidbody2D>();
		archery = GetComponentInParent<Archery>();

	}

	public void prepare(){

		// Shown first, so that Awake has found the body; kinematic so the arrow rests at the bow
		// until it is shot.
		gameObject.SetActive(true);
		body.isKinematic = true;

	}

	public void startShot(Vector2 force){

		enable = true;
		body.isKinematic = false;
		body.AddRelativeForce(force);

	}

	/// <summary>
	/// Eases toward the aim at 8 × deltaTime a frame, as the archer's body does.
	/// </summary>
	public void moveShot(Quaternion rotation){

		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 8f * Time.deltaTime);

	}

	/// <summary>
	/// The arrow stays where it is and takes no further part in the physics.
	/// </summary>
	public void stopShot(){

		body.velocity = Vector2.zero;
		body.isKinematic = true;
		body.simulated = false;

	}

	/// <summary>
	/// The arrow points along its flight, once the force has given it a speed.
	/// </summary>
	void Update(){

		Vector2 velocity = body.velocity;

		if(enable && velocity.magnitude > 0f){

			transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(velocity.y, velocity.x) * Mathf.Rad2Deg);

		}

	}

	/// <summary>
	/// The target's centre carries its trigger: ten rings over its half height score 10 in the
	/// middle down to 1 at the rim.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){

		if(enable && coll.gameObject == archery.center){

			stopShot();

			float ring = archery.center.GetComponent<Renderer>().bounds.extents.y / 10f;
			float distance = Mathf.Abs(transform.position.y - archery.center.transform.position.y);
			int points = (int)Mathf.Clamp(10f - Mathf.Floor(distance / ring), 1f, 10f);

			archery.setResult(points);

		}

	}
}
