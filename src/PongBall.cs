/*
 * Drives the table-tennis ball and fakes its height above the table. The rival serves: the ball
 * starts from startPosition and is launched to the right (positive x) after 0.1 s. PongPlayerBase
 * collisions call returnBall to send it back, and the two "Outside" triggers score the point and
 * start the next serve. Each frame, Update switches the rackets on and off by the ball's x. It
 * also derives a height from the distance to nullPos, which offsets and shrinks the shadow,
 * enlarges the ball image and plays the table sound.
 */
using UnityEngine;

public class PongBall : MonoBehaviour {

	public Collider2D ballCollider;
	public Pong pong;
	public PongPlayer player;
	public Rigidbody2D body;
	public Transform shadow;
	public Transform ballImage;
	public bool tableSoundEnable = true;
	[HideInInspector]
	public bool isService = true;
	[HideInInspector]
	public bool isStarted;
	[HideInInspector]
	public string direction = "right";
	float minVelocity = 15f;
	Vector3 startPosition;
	float sx;
	float sy;
	float shadowScale;
	float ballScale;
	float nullPos;

	void Start () {
		startPosition = transform.localPosition;
		// Half the serve distance from the centre line; the arc height is measured relative to
		// this point, e.g. startPosition.x = -8 gives nullPos = 4.
		nullPos = Mathf.Abs(startPosition.x / 2f);
		shadowScale = shadow.transform.localScale.x;
		ballScale = transform.localScale.x;
	}

	/// <summary>
	/// Used between rallies. It restores the serve state, stops the ball and puts the ball, its
	/// scale and the shadow back where Start found them.
	/// </summary>
	public void setToDefaultPosition(){

		isService = true;
		isStarted = false;
		body.velocity = new Vector2(0, 0);
		pong.currentRival.followBall = false;
		transform.localPosition = startPosition;
		transform.localScale = new Vector3(ballScale, ballScale, ballScale);
		shadow.localScale = new Vector3(shadowScale, shadowScale, shadowScale);
		shadow.localPosition = transform.localPosition;
	}

	/// <summary>
	/// Sends the rival home, then after 1 s resetBall returns the ball to the start, and 0.5 s
	/// after that the next serve begins.
	/// </summary>
	void setBallOutside(){
		
		pong.currentRival.moveToDefaultPosition();
		LeanTween.delayedCall (gameObject, 1f, resetBall);

	}

	void resetBall(){

		setToDefaultPosition();
		LeanTween.delayedCall (gameObject, 0.5f, service);

	}

	/// <summary>
	/// The rival's rackets are switched off so the fresh serve can't hit them; Update switches them
	/// back on once the ball crosses x = 0. The player's racket is enabled at once.
	/// </summary>
	public void service(){

		isService = true;
		isStarted = false;
		pong.currentRival.isRunning = false;
		pong.currentRival.setRacketCollider(false);
		pong.currentRival.setRacketTrigger(false);
		pong.currentRival.hitBall();
		transform.localPosition = startPosition;
		ballCollider.enabled = true;
		LeanTween.delayedCall (gameObject, 0.1f, hit);
		player.setRacketCollider(true);
		player.setRacketTrigger(true);
		
	}

	public void hit(){


		SoundFX.playSound("service", "SFX");
		direction = "right";
		isStarted = true;
		tableSoundEnable = true;
		sx = 2f;
		sy = 1f;
		// The int overloads of Random.Range exclude the maximum, so x is 8 or 9 times 2 (16 or 18)
		// and y is 3 to 7.
		body.velocity = new Vector2(Random.Range(8, 10) * sx, Random.Range(3, 8) * sy);

	}

	void OnTriggerEnter2D(Collider2D coll) {

		if(coll.name == "OutsideCyralia"){

			player.rival.score++;
			pong.setRivalScore();

		} else if(coll.name == "OutsideRival"){

			player.score++;
			pong.setCyraliaScore();

		}

		// Disabling the collider stops the ball from scoring again while it is still inside the
		// trigger.
		if(coll.name == "OutsideCyralia" || coll.name == "OutsideRival"){

			if(pong.fightEnable) {
				
				setBallOutside();

			}

			ballCollider.enabled = false;

		}

	}

	/// <summary>
	/// Sets the direction and forces x to at least minVelocity in that direction, keeping y.
	/// Example: with "left" and x = 12, the ball still moves right, so x becomes -15; with x = -20
	/// it stays -20.
	/// </summary>
	public void returnBall(string dir){

		tableSoundEnable = true;
		direction = dir;

		float xVel = body.velocity.x;

		if(direction == "left"){

			if(body.velocity.x > -minVelocity){

				xVel = -minVelocity;

			}

		} else {

			if(body.velocity.x < minVelocity){

				xVel = minVelocity;

			}

		}

		body.velocity = new Vector2(xVel, body.velocity.y);

	}

	void Update () {

		float height = 0;

		// The serve ends once the ball reaches the centre line, which is when the rival may hit
		// it.
		if(isService){

			if(transform.localPosition.x >= 0){

				isService = false;
				tableSoundEnable = true;
				pong.currentRival.setRacketCollider(true);
				pong.currentRival.setRacketTrigger(true);

			}


		}

		// Near the centre, between -1 and 1, all rackets are re-armed after PongPlayerBase
		// disabled them on contact.
		if(transform.localPosition.x >= -1){

			if(transform.localPosition.x <= 1){
				
				pong.currentRival.setRacketCollider(true);
				pong.currentRival.setRacketTrigger(true);
				player.setRacketCollider(true);
				player.setRacketTrigger(true);
				
			}


		}

		// The fake height is largest at the hitter's end and falls to 0 at nullPos,
		// where the ball appears to touch the table.
		if(direction == "right"){

			if(isService && isStarted){

				// Example: startPosition.x = -8, nullPos = 4 gives height = |4 - 8| / 8 = 0.5.
				height = Mathf.Abs(nullPos - Mathf.Abs(startPosition.x)) / 8f;

			} else if(!isService) {

				if(transform.localPosition.x < 0){

					height = Mathf.Abs(nullPos - Mathf.Abs(startPosition.x)) / 8f;

				} else {

					// Example: nullPos = 4, x = 6 gives height 0.25, so the shadow moves 0.25
					// right and down and its scale drops by 0.025.
					height = Mathf.Abs(Mathf.Abs(transform.localPosition.x) - nullPos) / 8f;

				}

			}

		} else if(direction == "left"){

			if(transform.localPosition.x > 0){

				height = Mathf.Abs(nullPos - Mathf.Abs(startPosition.x)) / 8f;

			} else {

				height = Mathf.Abs(nullPos - Mathf.Abs(transform.localPosition.x)) / 8f;

			}

		}

		// Before the hit there is no arc, so the ball sits on its shadow.
		if(!isStarted){

			height = 0;

		}

		ballImage.position = transform.position;

		float xPos = transform.localPosition.x + Mathf.Abs(height);
		float yPos = transform.localPosition.y - Mathf.Abs(height);

		shadow.localPosition = new Vector3(xPos, yPos, shadow.transform.localPosition.z);

		float scale = shadowScale - (height / 10f);
		shadow.localScale = new Vector3(scale, scale, scale);

		scale = ballScale + (height / 10f);
		ballImage.localScale = new Vector3(scale, scale, scale);
		
		// Height of 0.1 or less means the ball is within 0.8 of nullPos; the sound plays once per
		// shot because hit and returnBall re-enable it.
		if(isStarted){
			
			if(tableSoundEnable){
					
				if(height <= 0.1f){
						
					tableSoundEnable = false;
					SoundFX.playSound("table", "SFX");
						
				}

			}

		}

	}
}
