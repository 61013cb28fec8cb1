/*
 * Moves the player along the court by touch, or by mouse in the editor. It swings automatically
 * when the ball comes within 5 units horizontally while hitting is allowed. Movement keeps the
 * grab offset between finger and player, clamps to the border objects, and switches between
 * running and idle from frame-to-frame motion.
 */
using UnityEngine;

public class VolleyballPlayer : VolleyballPlayerBase {
	float offset = -1000f;
	[HideInInspector] public int inputLength;
	string swipDirection;
	Vector2 fingerStartPos = Vector2.zero;
	float minSwipeDist = 50f;
	float maxSwipeTime = 1.5f;

	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			Vector3 pos = Utils.getTouchPos (Input.mousePosition);
		}
		if (Mathf.Abs(ball.transform.position.x - transform.position.x) <= 5f && !hit && hitEnable) {
			hitBall ();
		}

		if (moveable) {
			if (Application.isEditor) {
				if (Input.GetMouseButtonDown (0)) {
					inputLength = 1;
				}
				if (Input.GetMouseButtonUp (0)) {
					inputLength = 0;
				}
			} else {
				inputLength = Input.touchCount;
			}
			if (inputLength <= 0) {
				mouseIsDown = false;
				offset = -1000f;
				resetIdle ();
			} else {
				mouseIsDown = true;
				Vector3 mousePos = Utils.getTouchPos (Input.mousePosition);
				// Captures the offset on the first held frame so the player does not jump to the
				// finger. At x 2 with the finger at -1, the offset is 3, so moving the finger to 0
				// targets 3.
				if (offset == -1000f) {
					offset = transform.localPosition.x - mousePos.x;
				}	
			}
			if (mouseIsDown) {
				Vector3 mouse = Utils.getTouchPos (Input.mousePosition);
				float toX = mouse.x + offset;
				if (toX <= leftBorder.transform.localPosition.x) {
					toX = leftBorder.transform.localPosition.x;
				}
				if (toX >= rightBorder.transform.localPosition.x) {
					toX = rightBorder.transform.localPosition.x;
				}
				Vector3 toVec = new Vector3 (toX, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = Vector3.SmoothDamp(transform.localPosition, toVec, ref velocity, 5f * Time.smoothDeltaTime);
				if (transform.localPosition.x != lastXPos) {
					if (startMoveTime < 0f) {
						startMoveTime = Time.time;
					}
					startRunning ();
				} else {
					// A still frame returns to idle only once more than 0.25 s have passed since
					// movement began.
					if (Mathf.Abs(Time.time - startMoveTime) > 0.25f) {
						startMoveTime = -1000f;
						resetIdle ();
					}
				}
			}
			lastXPos = transform.localPosition.x;
		}
	}
}
