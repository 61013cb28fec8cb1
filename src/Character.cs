/*
 * Runs one racer in a side-scrolling race whose rules depend on gameBase.gameName, tying Spine
 * animations, 2D wheel-joint motors and child AudioSources together. Start picks the animation
 * names and top speed for the mode. autoMove (fixed or random speed) or setSpeed (speed from click
 * timing) sets currentMotorSpeed, and move pushes it into the joints through setMotor, moves the
 * main camera for the isCameraTrigger racer and scales animation speed with velocity. Trigger
 * contacts start jumps, crashes, bike idling and the finish, where the place is read from
 * gameBase.runningInList. The flags finished, enableToMove, jumpEnable and playBikeIdle gate most
 * methods, and only the first startMove call plays the start animation.
 */
using UnityEngine;
using Spine.Unity;

public class Character : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;
	public GameBase gameBase;
	/// <summary>
	/// Marks the racer the camera follows; it also gates click-based stopping, applause, crash
	/// counting and the Bike camera height logic.
	/// </summary>
	public bool isCameraTrigger;
	public GameObject shadow;
	public Collider2D coll;
	public WheelJoint2D wheelJoint;
	public HingeJoint2D frontWheelJoint;
	public HingeJoint2D rearWheelJoint;
	public Rigidbody2D body;
	/// <summary>
	/// Read only by computer Bike racers, as the speed and distance reference for catching up.
	/// </summary>
	public Character cyralia;

	[HideInInspector]
	public bool hasStarted;
	[HideInInspector]
	public bool enableToMove = false;
	[HideInInspector]
	public bool finished;
	[HideInInspector]
	public int position;

	/// <summary>
	/// Positive means forward; setMotor writes it negated into each joint motor.
	/// </summary>
	public float currentMotorSpeed;
	private string idleAnim;
	private string prepareAnim;
	private string startAnim;
	private string diveUpAnim;
	private string moveAnim;
	private string losingAnim;
	private string winningAnim;
	private string hurdleJump;
	private string hurdleCrash;

	/// <summary>
	/// Counts setSpeed clicks; while it is at most 1, setMotor stops the camera racer once
	/// enableToMove is set.
	/// </summary>
	private int clickCount;
	private float lastClickTime;
	private float cameraLag;
	private float multiplier;
	private float halfScreen;
	private float originMotorSpeed;
	private bool playStopIdle = false;
	private bool playBikeIdle = false;
	private bool lastIncrease = false;
	private float camGroundPos;
	private bool hasWon;
	private float timescale;
	public int finalPosition;

	private float hurdleSpeed = 750f;
	private float horseSpeed = 550f;
	private float maxSpeed = 1000f;
	/// <summary>
	/// cameraOffset, groundPos and groundDiv start at -1000 as "not yet captured" marks; syncCamera
	/// treats any value below -100 (at or below it for cameraOffset) as unset and records a real
	/// value on first use.
	/// </summary>
	private float cameraOffset = -1000f;

	/// <summary>
	/// Stays true only until the first startMove call, which is the only call that plays the start
	/// animation.
	/// </summary>
	private bool playStartAnim = true;
	private bool jumpEnable = true;
	private bool disableCollider = true;
	private float groundPos = -1000f;
	private float groundDiv = -1000f;

	private void Start () {

		multiplier = 0.035f;
		// width/2 - width/3 = width/6, e.g. a width of 12 gives 2; used as the camera lag limit
		// and, doubled, as the Bike catch-up gap.
		halfScreen = Utils.getScreenSize().x / 2f - Utils.getScreenSize().x / 3f;

		// A mode not listed below leaves every animation name null; diveUpAnim is set only for
		// Swim, the hurdle names only for Hurdle and Ride, and Bike gets no startAnim.
		if(gameBase.gameName == "Dash" || gameBase.gameName == "Hurdle")
		{
			maxSpeed = 1000f;
			idleAnim = "dash_00_idle";
			prepareAnim = "dash_01_prepare";
			startAnim = "dash_02_start";
			moveAnim = "dash_03_running";
			losingAnim = "dash_05_losing";
			winningAnim = "dash_05_winning";

			if(gameBase.gameName == "Hurdle")
			{
				hurdleJump = "hurdle_03_jump";
				hurdleCrash = "hurdle_04_crash";
			}
		}

		if(gameBase.gameName == "Ride")
		{
			maxSpeed = 1000f;
			idleAnim = "horse_00_idle";
			prepareAnim = "horse_00_idle";
			startAnim = "horse_01_ride";
			moveAnim = "horse_01_ride";
			losingAnim = "horse_04_losing";
			winningAnim = "horse_04_winning";
			hurdleJump = "horse_02_jump";
			hurdleCrash = "horse_03_crash";
		}

		if(gameBase.gameName == "Swim")
		{
			maxSpeed = 1000f;
			idleAnim = "swim_00_idle";
			prepareAnim = "swim_01_prepare";
			startAnim = "swim_02_start";
			diveUpAnim = "swim_03_dive-up";
			moveAnim = "swim_04_swimming";
			losingAnim = "swim_05_losing";
			winningAnim = "swim_05_winning";
		}

		if(gameBase.gameName == "Bike")
		{
			maxSpeed = 800f;
			idleAnim = "bike_00_idle";
			prepareAnim = "bike_00_idle";
			moveAnim = "bike_01_spinning";
			losingAnim = "bike_05_losing";
			winningAnim = "bike_05_winning";
		}

		// A random start delay of up to 0.9 s staggers the idle loops of the racers.
		float randIdle = Random.Range(0f,0.9f);
		skeletonAnimation.state.AddAnimation(0, idleAnim, true, randIdle);
	}

	public void prepare()
	{
		hasStarted = false;
		skeletonAnimation.state.AddAnimation(0, prepareAnim, true, 0f);
	}

	public void autoMove()
	{
		if(gameBase.gameName == "Dash" || gameBase.gameName == "Swim" || gameBase.gameName == "Bike")
		{
			// With maxSpeed 1000 this gives 769.2 + [0, 370.4] - 166.7, so 602.6 to 973.0; with
			// Bike's 800 it gives 482.1 to 778.3. These modes only store the value here and do not
			// call setMotor.
			currentMotorSpeed = maxSpeed/1.3f + (Random.Range(0f, maxSpeed/2.7f)-maxSpeed/6f);
		}
		else if(gameBase.gameName == "Hurdle")
		{
			// Hurdle and Ride use fixed speeds and push them into the motor at once.
			currentMotorSpeed = hurdleSpeed;
			setMotor();
		}
		else if(gameBase.gameName == "Ride")
		{
			currentMotorSpeed = horseSpeed;
			setMotor();
		}

		if(gameBase.gameName == "Dash" || gameBase.gameName == "Hurdle")
		{
			playAutoRunningSound();
		}
		if(gameBase.gameName == "Ride")
		{
			setSound("moving", true);
		}

		// Kept so that move can drop a computer Bike racer back to this speed after it catches up.
		originMotorSpeed = currentMotorSpeed;
		startMove();
	}

	public void playAutoRunningSound()
	{
		// Pitch scales with speed, e.g. 750 gives 0.75.
		float pitch = currentMotorSpeed/1000f;
		setSound("moving", true);
		pitchSound("running", pitch);
	}

	public void startMove()
	{
		float time = 0f; 
		float startMove = 0f;

		if(playStartAnim) 
		{
			// Bike has no start animation, so movement is enabled at once.
			if(gameBase.gameName == "Bike")
			{
				setSound("spinning", true);
				setSound("idle", false);
				skeletonAnimation.state.AddAnimation(0, moveAnim, true, 0f);
				setEnableMove();
			}
			else
			{
				skeletonAnimation.state.SetAnimation(0, startAnim , false);
				float t= skeletonAnimation.skeleton.data.FindAnimation(startAnim).duration;
				time += t;

				if( gameBase.gameName == "Dash" ||
					gameBase.gameName == "Hurdle" ||
					gameBase.gameName == "Ride" ||
					gameBase.gameName == "Bike" )
				{
					// The delay equals the start animation's length, so the running loop begins
					// when the start ends; movement is enabled 0.1 s after the call (0.5 s for
					// Ride).
					skeletonAnimation.state.AddAnimation(0, moveAnim, true, t);
					startMove = 0.1f;
					if(gameBase.gameName == "Ride")
					{
						startMove = 0.5f;
					}
				}
				else if(gameBase.gameName == "Swim")
				{
					// Swim queues the dive-up after the start, then the swimming loop; movement is
					// enabled after 1 s and the shadow appears at 1.2 s.
					skeletonAnimation.state.AddAnimation(0, diveUpAnim, false, t);
					t = skeletonAnimation.skeleton.data.FindAnimation(diveUpAnim).duration;
					time += t;
					skeletonAnimation.state.AddAnimation(0, moveAnim, true, t);
					startMove = 1f;
					if(shadow){
						InvokeRepeating("showShadow", 1.2f, 0f); 
					}
				}

				InvokeRepeating("setEnableMove", startMove, 0f);
			}
		}
		else
		{
			// Later calls, such as the one from stopBicycleIdle, only restart the moving loop, and
			// only once enableToMove is set.
			if(enableToMove)
			{
				skeletonAnimation.state.SetAnimation(0, moveAnim, true);
				hasStarted = true;
				if(gameBase.gameName == "Bike")
				{
					setSound("spinning", true);
					setSound("idle", false);
				}

				if(isCameraTrigger)
				{
					if(gameBase.gameName == "Dash" || gameBase.gameName == "Swim")
					{
						// Stopping and then playing restarts the moving sound from its beginning.
						setSound("moving", false);
						setSound("moving", true);
					}
				}
			}
		}

		playStartAnim = false;
	}

	private void setEnableMove(){
		enableToMove = true;
	}

	private void showShadow(){
		if(shadow){
			shadow.SetActive(true);
		}
		if(gameBase.gameName == "Swim")
		{
			setSound("jump", true);			
			setSound("moving", true);				
		}
	}

	public void setSpeed()
	{
		if(!finished)
		{	
			// When a bike resumes from coasting, speed is taken from the actual velocity, e.g. 12
			// × 40 = 480.
			if(playBikeIdle && body.velocity.x > 0f)
			{
				currentMotorSpeed = (body.velocity.x)*40f;
				setMotor();
			}
			else
			{
				clickCount++;
				// Faster clicks give more speed: a click 0.3 s after the last one gives 0.8 × 1000
				// = 800, a gap of 1.1 s gives 0, and longer gaps give negative values.
				currentMotorSpeed = (1.1f - (Time.time - lastClickTime))*maxSpeed;

				// The time is stored after the speed is computed, so the next click is measured
				// from this one.
				setLastClickTime();

				playStopIdle = false;
			}
		}

		// Cleared on every call, even after finishing.
		playBikeIdle = false;
	}

	public void setLastClickTime()
	{
		lastClickTime = Time.time;
	}

	public void decelerate()
	{
		// Each call takes maxSpeed/50 (20 at 1000) and floors at 0, e.g. 15 becomes 0.
		if(currentMotorSpeed - maxSpeed/50f >= 0f)
		{
			currentMotorSpeed -= (maxSpeed/50f);
		}
		else
		{
			currentMotorSpeed = 0f;
		}
	}

	public void stopMove()
	{
		// Hurdle, Ride and Bike never play the losing loop here; playStopIdle keeps it to one play
		// until setSpeed clears the flag, and TimeScale is reset because move scales it.
		if(playStopIdle == false && gameBase.gameName != "Hurdle" && gameBase.gameName != "Ride" && gameBase.gameName != "Bike")
		{
			playStopIdle = true;
			skeletonAnimation.state.TimeScale = 1f;
			skeletonAnimation.state.SetAnimation(0, losingAnim, true);
			hasStarted = false;
		}
	}

	public void setMotor()
	{
		if(!finished)
		{
			if(wheelJoint)
			{
				// JointMotor2D is a struct, so it has to be copied, changed and assigned back, or
				// the new speed is lost.
				var motor = wheelJoint.motor;
				motor.motorSpeed = - currentMotorSpeed;
				
				wheelJoint.motor = motor;
			}	
			if(rearWheelJoint)
			{
				var motor = rearWheelJoint.motor;
				motor.motorSpeed = - currentMotorSpeed;
				
				rearWheelJoint.motor = motor;
			}	
			if(frontWheelJoint)
			{
				var motor = frontWheelJoint.motor;

				motor.motorSpeed = - currentMotorSpeed;

				frontWheelJoint.motor = motor;
			}		

			// && binds tighter than ||, so this stops a racer that started and dropped to zero or
			// below, or a camera racer with at most one click once movement is enabled.
			if(currentMotorSpeed <= 0f && hasStarted || (isCameraTrigger && clickCount <= 1 && enableToMove) )
			{
				stopMove();
				if(gameBase.gameName == "Dash" || gameBase.gameName == "Swim")
				{
					setSound("stopMoving", true);
				}
			}
			if(gameBase.gameName == "Dash" || gameBase.gameName == "Swim")
			{
				// Above 30% of top speed the running pitch follows the ratio (500/1000 gives 0.5);
				// below that, the moving sound stops.
				float speedRatio = currentMotorSpeed/maxSpeed;
				if(speedRatio > 0.3)
				{
					pitchSound("running", speedRatio);
				}
				else
				{
					setSound("moving", false);
				}
			}
		}
	}

	private void setBicycleIdle()
	{
		// Runs only once until playBikeIdle is cleared; turning the hinge motors off lets the bike
		// coast, and setSpeed then derives speed from velocity.
		if(!finished && !playBikeIdle)
		{
			playBikeIdle = true;
			if(rearWheelJoint)
			{
				rearWheelJoint.useMotor = false;
			}
			if(frontWheelJoint)
			{
				frontWheelJoint.useMotor = false;
			}
			
			skeletonAnimation.state.SetAnimation(0, idleAnim, true);
			hasStarted = false;
			setSound("idle", true);
			setSound("spinning", false);
		}
	}   
	private void stopBicycleIdle()
	{
		// startMove takes its later-call path here and only restarts the moving loop; setMotor
		// then writes the current speed to the joints.
		playBikeIdle = false;

		startMove();
		setMotor();

		setSound("idle", false);
		setSound("spinning", true);
	}       

	public void move()
	{

		if(!finished)
		{
			if(isCameraTrigger)
			{
				if(gameBase.gameName != "Bike")
				{
					setMotor();
				}
				else
				{
					// While the mouse is held and stopClick is set, the camera bike keeps driving;
					// otherwise it coasts once more than 0.25 s has passed since the last click.
					if(gameBase.stopClick && gameBase.mouseIsDown){
						setMotor();
					}
					else
					{
						if ((Time.time - lastClickTime) > 0.25f){
							setBicycleIdle();
						}else{
							setMotor();
						}							
					}
					// Below 3 units/s horizontally, the idle sound is silenced.
					if(Mathf.Abs(body.velocity.x) < 3f){
						setSound("idle", false);
					}
				}
			}else if(!playBikeIdle){
				setMotor();
			}

			if(isCameraTrigger)
			{
				syncCamera();
			}
			else
			{
				if(gameBase.gameName == "Bike")
				{
					// Catch up only when cyralia is more than twice halfScreen ahead, e.g. more
					// than 4 units with halfScreen 2.
					if(cyralia.transform.position.x - (halfScreen*2f) > transform.position.x )
					{
						// falls abstand schon groß genug; beschleunige bis maximal sinvolle speed
						if(currentMotorSpeed + 3f <= cyralia.currentMotorSpeed - 100f )
						{
							currentMotorSpeed += 3f;
						}
					}
					else
					{
						// Once close enough, this racer returns to the speed autoMove gave it.
						currentMotorSpeed = originMotorSpeed;
					}
				}
			}

			// Animation speed follows velocity: 15 gives 1.5, while 3 gives 0.3 and is raised to
			// the 0.5 floor; Ride keeps its own TimeScale.
			float speed = body.velocity.x/10f;
			if(speed < 0.5f)
			{
				speed = 0.5f;
			}
			if(gameBase.gameName != "Ride")
			{
				skeletonAnimation.state.TimeScale = speed;
			}
		}
	}

	public void syncCamera()
	{
		Vector3 camPos = Camera.main.transform.position;//kamera
		Vector3 racerPos = transform.position;//körper/cyralia
		
		// On the first call, cameraLag takes the racer's current distance ahead of the camera, so
		// the camera does not jump.
		if(cameraOffset <= -100f)
		{
			cameraOffset = Camera.main.transform.position.x - racerPos.x;

			cameraLag = -cameraOffset;
		}

		float moveY = camPos.y;
		if(gameBase.gameName == "Bike")
		{
			// The first call records the Bike baseline height used while the racer stays near the
			// ground.
			if(groundPos < -100f)
			{
				groundPos = racerPos.y + 4.9f;
			}

			if(!lastIncrease) 
			{
				// Follow the racer once it rises 0.5 above the baseline. For example, a baseline
				// set at y -2 is 2.9; at y -1.4, 3.5 ≥ 3.4, so the camera records its y (say 3.0)
				// and groundDiv -1.4; at y -1.0 the camera goes to 0.4 + 3.0 = 3.4.
				if(racerPos.y + 4.9f >= (groundPos + 0.5f))
				{
					if(groundDiv < -100f)
					{
						camGroundPos = camPos.y;
						groundDiv = racerPos.y;
					}
					
					moveY = racerPos.y - groundDiv + camGroundPos;
				}
				else
				{
					// Back near the ground the camera holds the baseline, and clearing groundDiv
					// makes the next rise record new reference values.
					moveY = groundPos;
					groundDiv = -1000f;
				}
			}
			else
			{
				// After the LastIncrease trigger, the camera tracks the racer's height directly.
				moveY = racerPos.y + 4.9f;
			}
		}

		// The camera x is racer.x - cameraLag, so lag +halfScreen (1st place) keeps the racer
		// right of centre and -halfScreen (3rd place) keeps it left of centre; lag moves 0.035 per
		// call toward the target.
		if(position == 3)
		{
			if(cameraLag != -halfScreen)
			{
				if( cameraLag + multiplier < -halfScreen)
				{
					cameraLag += multiplier;
				}
				else if (cameraLag - multiplier > -halfScreen)
				{
					cameraLag -= multiplier;
				}
			}
			else
			{
				cameraLag = -halfScreen;
			}

		}
		else if (position == 2)
		{
			if(cameraLag != 0)
			{
				// The steps only go toward 0 while further than one step away, so cameraLag can stop
				// short of 0 and never take the else branch.
				if(cameraLag - multiplier > 00)
				{
					cameraLag -= multiplier;
				}
				else if (cameraLag + multiplier < 00)
				{
					cameraLag += multiplier;
				}
			}
			else
			{
				cameraLag = 0;
			}
			
		}
		else if (position == 1)
		{
			// Rises by one step while more than a step below halfScreen, otherwise snaps to
			// halfScreen.
			if(cameraLag + multiplier < halfScreen)
			{
				cameraLag += multiplier;
			}
			else
			{
				cameraLag = halfScreen;
			}
		}

		// Only Bike changes moveY; every other mode keeps the camera's current height.
		Vector3 newPos = new Vector3(racerPos.x-cameraLag, moveY, camPos.z);
		Camera.main.transform.position = newPos;

	}

	public void setFinaleAnim(bool won)
	{
		if(won)
		{	
			skeletonAnimation.state.SetAnimation(0, winningAnim, true);
		}
		else
		{
			skeletonAnimation.state.SetAnimation(0, idleAnim, true);
		}
	}

	public void setPosition()
	{
		if(!finished)
		{
			position  = 3;
			// Starts at 3 and drops by one for each other racer behind this one on x, so two
			// racers behind gives 1.
			foreach(Character rival in gameBase.rivals)
			{
				if(rival != this)
				{						
					if(transform.position.x > rival.transform.position.x){
						position--;
					}
				}
			}
			gameBase.cyraliaPosition = position;
		}
	}

	private void moveToFinalPosition(bool won)
	{
		hasWon = won;
		if(gameBase.gameName == "Dash" ||
			gameBase.gameName == "Hurdle" ||
			gameBase.gameName == "Ride" ||
			gameBase.gameName == "Swim" )
		{
			// Slides 2 units forward over 0.3 s while onUpdate slows the animation; the final
			// animation follows after 0.3 s.
			LeanTween.moveLocalX (gameObject, transform.localPosition.x+2f, 0.3f).setOnUpdate(onUpdate);
			timescale = skeletonAnimation.state.TimeScale;
			InvokeRepeating("setFinalAnim", 0.3f, 0f);
			if(gameBase.gameName == "Hurdle" || gameBase.gameName == "Dash")
			{
				setSound("moving", false);
				setSound("stopMoving", true);
			}
			if(gameBase.gameName == "Ride")
			{
				print ("SOUND stopMoving");
			}		
		}
		else
		{
			// Bike stops in place, brakes and shows its final animation at once.
			skeletonAnimation.state.TimeScale = 1f;
			setFinalAnim();
			setSound("spinning", false);
			setSound("idle", false);
			setSound("brake", true);
		}
	}

	private void setFinalAnim()
	{
		if(hasWon)
		{
			// Queued after the current entry, not replacing it, so a jump in progress can finish
			// first.
			skeletonAnimation.state.AddAnimation(0, winningAnim, true, 0f);
		}
		else
		{
			skeletonAnimation.state.AddAnimation(0, losingAnim, true, 0f);
		}

		setSound("moving", false);
		setSound("jump", false);

		if(isCameraTrigger)
		{
			SoundFX.playSound("gameApplaus", "GUISounds");
		}
	}

	void onUpdate(float value) {
		if(gameBase.gameName != "Ride")
		{
			skeletonAnimation.state.TimeScale = timescale;
		}
		// Eases the animation by 0.025 per update, but never to 0.2 or below, e.g. 1.0 reaches
		// 0.225 after 31 updates.
		if(timescale - 0.025f > 0.2f)
		{
			timescale = timescale - 0.025f;
		}
	}

	public void setPodiumAnim(bool won)
	{
		if(won)
		{	
			// Uses the Dash animation names whatever the mode.
			skeletonAnimation.state.SetAnimation(0, "dash_05_winning", true);
		}
		else
		{
			skeletonAnimation.state.SetAnimation(0, "dash_00_idle", true);
		}
	}

	public void jumpOverHundle()
	{
		if(jumpEnable)
		{
			jumpEnable = false;
			if(disableCollider)
			{
				// After EndTrigger has been passed, disableCollider is false and the collider
				// stays on through jumps.
				coll.enabled = false;
			}

			skeletonAnimation.state.SetAnimation(0, hurdleJump, false);
			float time= skeletonAnimation.skeleton.data.FindAnimation(hurdleJump).duration;

			// Drops pending tweens and calls bound to this object first, so an earlier crash or
			// jump reset cannot fire during this jump.
			LeanTween.cancel(gameObject);
			LeanTween.delayedCall(gameObject, time, resetMoveAnim);
			LeanTween.delayedCall(gameObject, time, resetRunningSound);
			// For a 0.8 s jump, the collider returns at 0.4 s, the animation and sound reset at
			// 0.8 s, and jumping is allowed again at 1.0 s; this call alone is not bound to
			// gameObject.
			LeanTween.delayedCall(time/2f, resetCollider);
			LeanTween.delayedCall(gameObject, time+0.2f, resetJumpEnable);

			setSound("moving", false);
			setSound("jump", false);
			setSound("jump", true);
		}
	}

	private void resetMoveAnim(){
		if(!finished)
		{
			skeletonAnimation.state.SetAnimation(0, moveAnim, true);
		}
		else
		{
			// If the finish is reached mid-jump, the final animation plays instead of the run.
			setFinalAnim();
		}
	}

	private void resetRunningSound(){
		setSound("moving", false);
		setSound("moving", true);
	}

	private void resetJumpEnable(){
		jumpEnable = true;
		LeanTween.cancel(gameObject);
	}

	private void detectHurdle()
	{
		if(!isCameraTrigger)
		{
			// Range(0, 3) returns 0, 1 or 2, so a computer racer jumps two times in three;
			// otherwise it runs into the crash trigger.
			int rand = Random.Range(0, 3);
			if(rand != 1)
			{
				if(disableCollider)
				{
					coll.enabled = false;
				}

				skeletonAnimation.state.SetAnimation(0, hurdleJump, false);
				float time = skeletonAnimation.skeleton.data.FindAnimation(hurdleJump).duration;
				skeletonAnimation.state.AddAnimation(0, moveAnim, true, 0f);

				InvokeRepeating("resetCollider", time, 0f);
				LeanTween.delayedCall(gameObject, time, resetRunningSound);
				setSound("jump", true);
			}
		}
	}

	private void resetCollider(){
		coll.enabled = true;

		if(gameBase.gameName=="Hurdle" && isCameraTrigger)
		{
			SoundFX.playSound("wand", "SFX");
		}
	}

	private void crashHurdle(Hurdle hurdle)
	{
		// Slows to two thirds of the fixed speed, e.g. 750 → 500 for Hurdle or 550 → 366.7 for
		// Ride, until resetAutoSpeed restores it when the crash animation ends.
		hurdle.crashHundle();
		jumpEnable = false;
		skeletonAnimation.state.SetAnimation(0, hurdleCrash, false);
		float time = skeletonAnimation.skeleton.data.FindAnimation(hurdleCrash).duration;
		LeanTween.delayedCall(time, resetAutoSpeed);
		LeanTween.delayedCall(time/2f, resetRunningSound);
		LeanTween.delayedCall(gameObject, time+0.2f, resetJumpEnable);

		if(gameBase.gameName == "Hurdle")
		{
			currentMotorSpeed = hurdleSpeed/1.5f;
		}
		if(gameBase.gameName == "Ride")
		{
			currentMotorSpeed = horseSpeed/1.5f;
			// Only the camera racer's crashes are counted, and only in Ride.
			if(isCameraTrigger) gameBase.setCrashCount();
		}

		setSound("moving", false);
		setSound("jump", false);
		setSound("crash", true);
	}

	private void resetAutoSpeed(){
		if(!finished)
		{
			skeletonAnimation.state.SetAnimation(0, moveAnim, true);
		}
		jumpEnable = true;
		if(gameBase.gameName == "Hurdle")
		{
			currentMotorSpeed = hurdleSpeed;
		}
		if(gameBase.gameName == "Ride")
		{
			currentMotorSpeed = horseSpeed;
		}
		setMotor();
	}

	/// <summary>
	/// The parameter hides the field of the same name; this.coll below is the racer's own collider.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll) {

		// The finished flag makes finishing happen only once; the wheel motor and velocity are
		// zeroed and the hinge motors turned off.
		if(coll.name.Equals("Finish") && !finished) 
		{
			finished = true;
			if(wheelJoint)
			{
				var motor = wheelJoint.motor;
				motor.motorSpeed = 0f;
				wheelJoint.motor = motor;
				body.velocity = new Vector2(0f, 0f);
			}
			if(frontWheelJoint)
			{
				frontWheelJoint.useMotor = false;
			}
			if(rearWheelJoint)
			{
				rearWheelJoint.useMotor = false;
			}

			if(gameBase.gameName != "Ride")
			{
				// The count is read before this racer's addRunningInItem call at the end: 0 means
				// first and a win, 1 means second, 2 means third.
				if(gameBase.runningInList.Count == 0){
					finalPosition = 1;
					moveToFinalPosition(true);
				}
				else
				{
					moveToFinalPosition(false);
					if(gameBase.runningInList.Count == 1){
						finalPosition = 2;
					}
					if(gameBase.runningInList.Count == 2){
						finalPosition = 3;
					}
				}
			}
			else
			{
				// Each racer by its own place: Cyralia first on a tie, then the rival with fewer crashes.
				bool won = gameBase.rideResultPanel.cyraliaPosition < 2;
				if(!isCameraTrigger) won = !won && (name == "Hein") == (gameBase.rideResultPanel.resultHein < gameBase.rideResultPanel.resultHinnerk);
				if(won)
				{
					moveToFinalPosition(true);
				}
				else{
					moveToFinalPosition(false);
				}
			}

			if(isCameraTrigger)
			{
				if(gameBase.gameName == "Hurdle" || 
					gameBase.gameName == "Dash" || 
					gameBase.gameName == "Bike" ||
					gameBase.gameName == "Swim" || 
					gameBase.gameName == "Ride"
					){
					SoundFX.playSound("targetApplaus", "SFX");
				}
			}
			
			gameBase.addRunningInItem(name);
		}

		if(gameBase.gameName == "Hurdle")
		{
			// The Hurdle is looked up on the trigger's parent; the trigger name decides between a
			// computer jump and a crash.
			Hurdle hurdle = (Hurdle) coll.transform.parent.transform.GetComponent(typeof(Hurdle));

			if(hurdle)
			{
				if(coll.name.Equals("hurdleStartTrigger"))
				{
					detectHurdle();
				}

				if(coll.name.Equals("hurdleCrashTrigger"))
				{
					crashHurdle(hurdle);
				}
			}
			if(coll.name.Equals("EndTrigger"))
			{
				// Past the end, jumps no longer turn the collider off.
				disableCollider = false;
				this.coll.enabled = true;
			}
		}

		if(gameBase.gameName == "Ride")
		{
			Hurdle hurdle = (Hurdle) coll.transform.parent.transform.GetComponent(typeof(Hurdle));

			if(hurdle)
			{
				if(coll.name.Equals("hurdleStartTrigger"))
				{
					detectHurdle();
				}

				if(coll.name.Equals("hurdleCrashTrigger"))
				{
					crashHurdle(hurdle);
				}
			}
			if(coll.name.Equals("EndTrigger"))
			{
				disableCollider = false;
				this.coll.enabled = true;
			}
		}

		if(gameBase.gameName == "Bike")
		{
			if(!isCameraTrigger)
			{
				// Only computer bikes coast and resume at these markers; the camera bike only
				// switches its camera to direct height tracking.
				if(coll.name.Equals("StartBikeIdle"))
				{
					setBicycleIdle();
				}

				if(coll.name.Equals("StopBikeIdle"))
				{
					stopBicycleIdle();
				}
			}
			else{
				if(coll.name.Equals("LastIncrease"))
				{
					lastIncrease = true;
				}
			}
		}

	}

	private void setSound(string soundName, bool play)
	{
		// Looks up a child "Sounds", then the named child; a missing object or AudioSource is
		// ignored quietly.
		if(transform.Find("Sounds"))
		{
			Transform soundsTransform = transform.Find("Sounds");
			if(soundsTransform.Find(soundName))
			{
				AudioSource sound = soundsTransform.Find(soundName).GetComponent<AudioSource>();
				if(sound)
				{
					if(play)
					{
						sound.Play();
					}
					else
					{
						sound.Stop();
					}
				}
			}
		}
	}

	/// <summary>
	/// Only changes the pitch and does not start playback.
	/// </summary>
	private void pitchSound(string soundName, float pitch = 1f)
	{
		if(transform.Find("Sounds"))
		{
			Transform soundsTransform = transform.Find("Sounds");
			if(soundsTransform.Find(soundName))
			{
				AudioSource sound = soundsTransform.Find(soundName).GetComponent<AudioSource>();
				if(sound)
				{
					sound.pitch = pitch;
				}
			}
		}
	}
	
}
