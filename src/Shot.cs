/*
 * One shot-put ball. prepare hides it and destroys its static shadow, and startShot makes the body
 * dynamic, shows it and pushes it along its own rotation. Update then keeps the shadow under the
 * ball's x at the shadow's own height. stopShot leaves a faint copy of the shadow, two thirds its
 * size, at the landing spot as a marker.
 */
using UnityEngine;

public class Shot : MonoBehaviour {

	public GameObject staticShadow;
	public Rigidbody2D body;
	public Transform shadow;
	bool setShadow;

	public void prepare(){

		gameObject.SetActive(false);
		Destroy(staticShadow);

	}

	public void startShot(Vector2 force){

		body.isKinematic = false;
		gameObject.SetActive(true);
		setShadow = true;
		body.AddRelativeForce(force);

	}

	public void stopShot(){

		GameObject passedShadow = Instantiate(shadow.gameObject);

		passedShadow.transform.SetParent(shadow.parent);
		passedShadow.transform.position = shadow.position;
		passedShadow.transform.localScale = shadow.localScale / 1.5f;

		// An alpha of 35 out of 255 keeps the marker faint.
		passedShadow.GetComponent<SpriteRenderer>().color = new Color32(172, 255, 9, 35);

	}

	void Update () {

		if(setShadow){

			shadow.position = new Vector3(transform.position.x, shadow.position.y, shadow.position.z);

		}

	}
}
