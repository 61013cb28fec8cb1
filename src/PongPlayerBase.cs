/*
 * Shared paddle logic for the player and the rival. All animation goes through Spine track 0. The
 * hit flag keeps the 0.27 s hit animation from being replaced by run or idle until resetHit clears
 * it. A trigger touch by the "Ball" plays the hit, and a collision returns the ball. After that,
 * both rackets of this paddle stay off until PongBall re-enables them near the centre line.
 */
using UnityEngine;
using Spine.Unity;

public class PongPlayerBase : MonoBehaviour {

	public GameObject topBorder;
	public GameObject bottomBorder;
	public PongRival rival;
	public PongBall ball;
	public Collider2D racketCollider;
	public Collider2D racketTrigger;
	public Pong pong;
	public SkeletonAnimation skeletonAnimation;
	public bool isRival;
	[HideInInspector]
	public bool isRunning;
	[HideInInspector]
	public bool hit;
	[HideInInspector]
	public bool mouseIsDown;
	[HideInInspector]
	public bool followBall;
	[HideInInspector]
	public float lastYPos;
	[HideInInspector]
	public int score;
	[HideInInspector]
	public Vector3 defaultPos;
	[HideInInspector]
	public int cyraliaDiv;
	/// <summary>
	/// True while the tween back home runs; PongRival then skips its own run and idle detection.
	/// </summary>
	[HideInInspector]
	public bool moveToDefault;
	[HideInInspector]
	public float twist;
	[HideInInspector]
	public float delay;
	[HideInInspector]
	public bool moveable = true;
	[HideInInspector]
	public float startMoveTime = -1000f;
	[HideInInspector]
	public Vector3 velocity = Vector3.zero;

	void Awake(){
		
		defaultPos = transform.localPosition;

	}

	public void reset(){

		transform.localPosition = defaultPos;
		score = 0;

	}

	public void resetProps(){
		
		score = 0;
		
	}

	/// <summary>
	/// twist offsets the ball height the rival aims at, from -0.5 to 0.5. delay is a whole number
	/// from 3 to 17, because the int overload excludes 18; PongRival multiplies its smoothing time
	/// by it, so larger values track the ball more slowly.
	/// </summary>
	public void setTwist(){

		twist = Random.Range(-0.5f, 0.5f);
		delay = Random.Range(3, 18);

	}

	public void moveToDefaultPosition(){

		followBall = false;
		isRunning = false;
		moveToDefault = true;
		hit = false;

		// Tweens local y to 0 over 0.5 s. The run animation starts only if the paddle is more than
		// 0.25 from its default height.
		LeanTween.moveLocalY(this.gameObject, 0, 0.5f).setOnComplete(onMoveToDefault);

		if(Mathf.Abs(transform.localPosition.y - defaultPos.y) > 0.25f){

			startRunning();

		}

	}

	public void onMoveToDefault(){

		moveToDefault = false;
		
		resetIdle();

	}

	public void setRacketCollider(bool enable){
		
		racketCollider.enabled = enable;
		
	}

	public void setRacketTrigger(bool enable){

		racketTrigger.enabled = enable;

	}

	/// <summary>
	/// Cancelling the tweens also drops delayed calls queued on this object, such as resetHit. Idle
	/// is then queued after a 0.5 s delay.
	/// </summary>
	public void stopFight(){
		
		LeanTween.cancel(this.gameObject);

		moveable = false;
		mouseIsDown = false;

		skeletonAnimation.state.AddAnimation(0, "tabletennis_00_idle", true, 0.5f);
		
	}

	public void startRunning(){

		// The guard stops the looping run animation and step sound from restarting each frame;
		// Random.Range(0, 2) picks 0 or 1.
		if(!isRunning && !hit){

			isRunning = true;
			
			skeletonAnimation.state.SetAnimation(0, "tabletennis_01_move", true);

			int stepSound = Random.Range(0, 2);

			if(stepSound == 0){

				SoundFX.playSound("step", "SFX");

			} else {

				SoundFX.playSound("step02", "SFX");

			}

		}

	}

	public void hitBall(){

		hit = true;

		skeletonAnimation.state.SetAnimation(0, "tabletennis_02_hit", false);
		
		LeanTween.delayedCall (this.gameObject, 0.27f, resetHit);

	}

	public void resetHit(){

		hit = false;
		
		skeletonAnimation.state.SetAnimation(0, "tabletennis_00_idle", true);

	}

	public void resetIdle(){

		// Idle is skipped during a hit so the hit animation finishes; resetHit sets idle itself.
		if(isRunning && !hit){
			
			isRunning = false;
			skeletonAnimation.state.SetAnimation(0, "tabletennis_00_idle", true);
			
		}

	}

	public void setEndAnim(bool win){

		if(win){

			skeletonAnimation.state.SetAnimation(0, "tabletennis_05_winning", true);

		} else {

			skeletonAnimation.state.SetAnimation(0, "tabletennis_05_losing", true);

		}

	}

	public void moveToIdle(){

		skeletonAnimation.state.SetAnimation(0, "tabletennis_00_idle", true);
		transform.localPosition = defaultPos;

	}

	void OnTriggerEnter2D(Collider2D coll) {

		if(coll.name == "Ball"){

			hitBall();

		}

	}

	void OnCollisionEnter2D(Collision2D coll) {

		if(coll.gameObject.name == "Ball"){

			SoundFX.playSound("service", "SFX");

			// The player's return makes the rival chase the ball. After the rival's return, it
			// stops chasing, picks a new twist and delay, and heads home 0.26 s later.
			if(!isRival){

				rival.followBall = true;
				ball.returnBall("left");


			} else {

				LeanTween.delayedCall (this.gameObject, 0.26f, moveToDefaultPosition);
				followBall = false;
				setTwist();
				ball.returnBall("right");

			}

			setRacketCollider(false);
			setRacketTrigger(false);

		}

	}

}
