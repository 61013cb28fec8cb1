/*
 * Moves the player's paddle up and down by mouse in the editor or by touch elsewhere, while
 * moveable is set. The paddle keeps the offset it had from the finger when the press began, so it
 * does not jump to the finger. It stays between the two borders and switches between the run and
 * idle animations.
 */
using UnityEngine;

public class PongPlayer : PongPlayerBase {

	[HideInInspector]
	public int inputLength;
	float offset = -1000f;

	void Update () {
		
		if(moveable) {

			if (Application.isEditor) {

				if(Input.GetMouseButtonDown(0)){

					inputLength = 1;

				}

				if(Input.GetMouseButtonUp(0)){

					inputLength = 0;

				}

			} else {

				inputLength = Input.touchCount;

			}

			if (inputLength <= 0){

				mouseIsDown = false;

				// -1000 marks that no press is active, so the next press records a new offset.
				offset = -1000f;

				resetIdle();

			} else {

				mouseIsDown = true;
				
				Vector3 touchPos = Utils.getTouchPos(Input.mousePosition);
				
				if(offset == -1000f){
					
					offset = transform.localPosition.y - touchPos.y;
					
				}
				
			}
			
			if (mouseIsDown) {

				Vector3 touchPos = Utils.getTouchPos(Input.mousePosition);
				
				float yPos = (touchPos.y + offset);
				
				if(yPos >= topBorder.transform.localPosition.y){
					
					yPos = topBorder.transform.localPosition.y;
					
				}
				
				if(yPos <= bottomBorder.transform.localPosition.y){
					
					yPos = bottomBorder.transform.localPosition.y;
					
				}
				
				Vector3 nextPos = new Vector3(transform.localPosition.x, yPos, transform.localPosition.z);
				
				// Eases toward the target over two smoothed frame times instead of snapping.
				transform.localPosition = Vector3.SmoothDamp(transform.localPosition, nextPos, ref velocity, 2f * Time.smoothDeltaTime);

				if(transform.localPosition.y != lastYPos){

					if(startMoveTime < 0f){
						
						startMoveTime = Time.time;
						
					}

					startRunning();

				} else {

					// Goes idle once the paddle stands still and more than 0.25 s have passed
					// since the movement began.
					if(Mathf.Abs(Time.time - startMoveTime) > 0.25f){

						startMoveTime = -1000f;

						resetIdle();
					
					}

				}
				
			}
			
			lastYPos = transform.localPosition.y;
			
		}

	}

}
