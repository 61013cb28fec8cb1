/*
 * Computer opponent. While followBall is set, it eases toward the ball's height plus twist. The
 * ease is slower for larger delay values, and the rival stays put when that target lies outside
 * the borders. It shares the player's run and idle detection, skipped while moveToDefault is set.
 */
using UnityEngine;

public class PongRival : PongPlayerBase {

	void Start () {
		
		setTwist();
		setRacketCollider(false);
		setRacketTrigger(false);

	}

	void Update () {

		if(followBall){

			Vector3 nextPos = new Vector3(transform.localPosition.x, ball.transform.localPosition.y + twist, transform.localPosition.z);

			if(nextPos.y <= topBorder.transform.localPosition.y){

				if(nextPos.y >= bottomBorder.transform.localPosition.y){

					transform.localPosition = Vector3.SmoothDamp(transform.localPosition, nextPos, ref velocity, delay * Time.smoothDeltaTime);

				}

			}

		}


		if(!moveToDefault) {
			
			if(transform.localPosition.y != lastYPos){
				
				if(startMoveTime < 0f){
					
					startMoveTime = Time.time;
					
				}
				
				startRunning();
				
			} else {
				
				if(Mathf.Abs(Time.time - startMoveTime) > 0.25f){
					
					startMoveTime = -1000f;
					resetIdle();
					
				}
				
			}
			
		}
		
		lastYPos = transform.localPosition.y;

	}
}
