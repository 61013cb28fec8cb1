/*
 * Plays a looping, hands-on demonstration of the controls for whichever sport gameBase.gameName
 * names. init fades the "atmo" sound in and slides the hand sprite into view, and when that tween
 * finishes startTutorial picks a per-game chain of methods. Each chain schedules its next step
 * through LeanTween callbacks, Invoke or InvokeRepeating by method name, and eventually schedules
 * its own start again. The chains share the hand Animator, the Spine skeleton tracks, the
 * animation-name fields that startTutorial fills in, and the counter and trick values.
 * stopTutorial ends every chain by cancelling the pending invokes and all LeanTween tweens.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour 
{
	/// <summary>
	/// Its gameName string chooses the chain in startTutorial and also picks branches inside the
	/// shared chain methods, so it must be assigned before Start runs.
	/// </summary>
	public GameBase gameBase;
	/// <summary>
	/// Moved up and down for Kayak and PingPong and sideways for Fencing and Karate; its starting
	/// local position is captured in Awake.
	/// </summary>
	public GameObject skeletonHolder;
	public Spine.Unity.SkeletonAnimation skeletonAnimation;
	public Spine.Unity.SkeletonAnimation skeletonAnimation02;
	/// <summary>
	/// Plays the hand gesture states ("tab", "slowTab", "swipe…"). The BMX, Trampolin and Diskus
	/// chains also switch enabled on and off to freeze the hand partway through a gesture.
	/// </summary>
	public Animator anim;
	public Animator indicator;
	public Renderer characterRenderer;
	public Renderer characterRenderer02;

	public SpriteRenderer shadow;
	public GameObject hand;
	/// <summary>
	/// animCurve01 eases the disc-thrower spin, the band hand's sideways nudge and the basketball's
	/// horizontal flight; animCurve02 eases the follow-through spin and the basketball's vertical
	/// arc.
	/// </summary>
	public AnimationCurve animCurve01;
	public AnimationCurve animCurve02;

	/// <summary>
	/// Set by stopTutorial and read only in startTutorial, so that a hand tween already scheduled
	/// by init does not start a chain.
	/// </summary>
	bool isStopped;

	/// <summary>
	/// Rest positions recorded in Awake; init returns the hand to handPos, and the fencing chain
	/// slides the holder and shadow back to their rest x.
	/// </summary>
	Vector3 handPos;
	Vector3 shadowPos;
	Vector3 skeletonPos; 

	/// <summary>
	/// Animation names that startTutorial fills in per game; the race, hurdle and fencing chains
	/// read them, so those chains must start only after startTutorial.
	/// </summary>
	string startAnim;
	string moveAnim;
	string idleAnim;
	string hurdleJump;

	/// <summary>
	/// Lets the hurdle start animation play only on the first cycle; later cycles go straight to
	/// running.
	/// </summary>
	bool firstStart = true;

	/// <summary>
	/// The disc thrower and its first child, the disc. The disc's world position is saved so it can
	/// be put back after every throw.
	/// </summary>
	GameObject cyraliaDiskus;
	GameObject cyraliaDiskusDiskus;
	Vector3 cyraliaDiskusStartPos;
	/// <summary>
	/// Cycles 0 to 3 in highDivingJump to pick the next start pose and swipe.
	/// </summary>
	int counter;
	/// <summary>
	/// Random trick index, chosen in setHighDivingTrick and read 0.5 s later by
	/// playHighDivingTrick.
	/// </summary>
	int trick;
	GameObject basketball;

	/// <summary>
	/// Stores the hand's rest position, then drops the hand 6 units so init can tween it back up
	/// into view. For example, a rest position of (0, -2, 0) leaves the hand at (0, -8, 0) until
	/// init runs.
	/// </summary>
	void Awake()
	{
		handPos = hand.transform.localPosition;
		hand.transform.localPosition = new Vector3 (hand.transform.localPosition.x, hand.transform.localPosition.y - 6f, hand.transform.localPosition.z);

		// The shadow and skeletonHolder are optional here; their positions are captured only when
		// they are assigned.
		if(shadow)
			shadowPos = shadow.transform.localPosition;

		if(skeletonHolder)
			skeletonPos = skeletonHolder.transform.localPosition;
	}

	void Start()
	{
		// Applies the game's color theme; setAnimColor later reads ColorTheme.tutorialColor from
		// it.
		ColorTheme.setColorTheme (gameBase.gameName);
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
	
	}

	/// <summary>
	/// Tints the character material, the optional second character and the optional shadow. Reading
	/// Renderer.material gives each renderer its own material instance, so the shared asset is not
	/// recolored.
	/// </summary>
	public void setAnimColor()
	{
		characterRenderer.material.SetColor("_Color", ColorTheme.tutorialColor);

		if(characterRenderer02)
			characterRenderer02.material.SetColor ("_Color", ColorTheme.tutorialColor);

		if(shadow)
			shadow.color = ColorTheme.tutorialColor;
	}

	public void init ()
	{
		// Saves the current "atmo" volume, mutes the sound, starts it, then fades it back to the
		// saved level over 0.5 s so it does not start abruptly.
		float vol = SoundFX.getVolume("atmo", "SFX");
		SoundFX.setVolume (0f, "atmo", "SFX");
		SoundFX.playSound ("atmo", "SFX");
		SoundFX.fadeToVolume (vol, 0.5f, "atmo", "SFX");

		// The hand rises for 0.6 s after a 1.2 s delay, so startTutorial runs about 1.8 s after
		// init.
		LeanTween.moveLocal(hand, handPos, 0.6f).setEase(LeanTweenType.easeOutQuad).setDelay(1.2f).setOnComplete(startTutorial);
	}

	void startTutorial()
	{
		if(!isStopped)
		{
			// These three games share the tap-race loop and differ only in the running and losing
			// animation names.
			if(gameBase.gameName == "Dash" || gameBase.gameName == "Swim" || gameBase.gameName == "Bike")
			{	
				if(gameBase.gameName == "Dash"){
					moveAnim = "dash_03_running";
					idleAnim = "dash_05_losing";
				}
				
				if(gameBase.gameName == "Swim"){
					moveAnim = "swim_04_swimming";
					idleAnim = "swim_05_losing";
				}
				
				if(gameBase.gameName == "Bike"){
					moveAnim = "bike_01_spinning";
					idleAnim = "bike_05_losing";
				}
				
				startTabRaceTutorial();
			}
		
			// Hurdle and Ride share the hurdle loop. Ride uses its ride animation for the idle
			// name and plays no start animation.
			if(gameBase.gameName == "Hurdle")
			{
				startAnim = "dash_02_start";
				moveAnim = "dash_03_running";
				idleAnim = "dash_05_losing";
				hurdleJump = "hurdle_03_jump";
				startHurdleTutorial();
			}
		
			if(gameBase.gameName == "Ride")
			{
				startAnim = "horse_00_idle";
				moveAnim = "horse_01_ride";
				idleAnim = "horse_01_ride";
				hurdleJump = "horse_02_jump";
				startHurdleTutorial();
			}
		
			if(gameBase.gameName == "ShotPut" || gameBase.gameName == "Archery" || gameBase.gameName == "Basketball")
				startThrowTutorial();
		
			if(gameBase.gameName == "Fencing")
			{
				moveAnim = "fencing_01_attack";
				idleAnim = "fencing_00_idle";
				startFencingTutorial();
			}
		
			if(gameBase.gameName == "Karate")
			{
				moveAnim = "karate_01_attack_chop";
				idleAnim = "karate_00_idle";
				startFencingTutorial();
			}

			if(gameBase.gameName == "Kayak" || gameBase.gameName == "PingPong")
				startSwipeVerticalTutorial();


			if(gameBase.gameName == "Tennis" || gameBase.gameName == "Volleyball")
				startSwipeTutorial();


			if(gameBase.gameName == "HighDiving")
				startHighDivingTutorial();


			if(gameBase.gameName == "Longjump")
				startLongjumpTutoarial();


			// The get-set pose plays once; the rowing loop begins 1.2 s later.
			if(gameBase.gameName == "Kanu")
			{
				skeletonAnimation.state.SetAnimation(0, "kanu_01_get_set", false);	
				Invoke("startKanuTutorial", 1.2f);
			}


			if(gameBase.gameName == "Diskus")
			{
				// Requires a child named "CyraliaDiskus" with the disc as its first child. The
				// disc's world position is stored before the first spin.
				cyraliaDiskus = transform.Find("CyraliaDiskus").gameObject;
				cyraliaDiskusDiskus = cyraliaDiskus.transform.GetChild(0).gameObject;
				cyraliaDiskusStartPos = cyraliaDiskusDiskus.transform.position;

				startDiskusTutorial();
			}

			// Only the hand moves here, tracing a closed loop through the four band methods.
			if(gameBase.gameName == "Sportgymnastik")
				bandMoveLeft();


			if(gameBase.gameName == "Trampolin")
				startTrampolinTutorial();


			if(gameBase.gameName == "BMX")
				startBmxTutorial();
		}
	}

	/// <summary>
	/// One BMX cycle: a tap starts, and the hand freezes at 0.35 s. At 0.2 s the rider tilts to
	/// -45° over 0.6 s, then to +45° over 1 s, then back to 0° over 0.5 s before this method runs
	/// again, about 2.3 s per cycle.
	/// </summary>
	void startBmxTutorial()
	{
		
		anim.enabled = true;
		anim.Play("slowTab", 0, 0f);		
		
		LeanTween.delayedCall(0.35f, stopHandAnim);		
		LeanTween.delayedCall(0.2f, startMovingDown);
	}

	void startMovingDown()
	{
		LeanTween.rotateZ(skeletonAnimation.gameObject, -45f, 0.6f).setOnComplete(startMovingUp);
		skeletonAnimation.state.SetAnimation(0, "mountainbike_01_spinning", true);
	}


	void startMovingUp()
	{
		// Re-enabling the Animator lets the frozen hand move for 0.15 s, showing a second quick
		// tap.
		anim.enabled = true;
		LeanTween.delayedCall(0.15f, stopHandAnim);	
		LeanTween.rotateZ(skeletonAnimation.gameObject, 45f, 1f).setOnComplete(resetBmx);
	}

	void resetBmx()
	{
		LeanTween.rotateZ(skeletonAnimation.gameObject, 0f, 0.5f).setOnComplete(startBmxTutorial);
	}

	/// <summary>
	/// One trampoline cycle: tap, then at 0.35 s freeze the hand and shrink. Expand follows 1.2 s
	/// later with a brief tap, and the cycle restarts 1.2 s after that, about 2.75 s in total.
	/// </summary>
	void startTrampolinTutorial()
	{
		anim.enabled = true;
		anim.Play("slowTab", 0, 0f);		
		
		LeanTween.delayedCall(0.35f, stopHandAnim);		
		LeanTween.delayedCall(0.35f, shrink);
	}

	void shrink()
	{
		skeletonAnimation.state.SetAnimation(0, "trampoline_01_shrink", false);	
		LeanTween.delayedCall(1.2f, expand);
	}

	void expand()
	{
		anim.enabled = true;

		LeanTween.delayedCall(0.15f, stopHandAnim);
		skeletonAnimation.state.SetAnimation(0, "trampoline_02_expand", false);	
		LeanTween.delayedCall(1.2f, startTrampolinTutorial);
	}

	/// <summary>
	/// Each leg's target is computed from the hand's current world position. The offsets (-6.5,
	/// -1.15/-0.6, +6.5, +1.15/+0.6) sum to zero over one loop.
	/// </summary>
	void bandMoveLeft()
	{
		LeanTween.moveX(hand, hand.transform.position.x - 6.5f, 0.75f).setOnComplete(bandMoveDown);
	}

	void bandMoveDown()
	{
		LeanTween.moveY(hand, hand.transform.position.y - 1.15f, 0.35f).setOnComplete(bandMoveright);
		// Runs alongside the vertical tween; only the vertical tween's completion advances the
		// loop.
		LeanTween.moveX(hand, hand.transform.position.x - 0.6f, 0.35f).setEase(animCurve01);
	}

	void bandMoveright()
	{
		LeanTween.moveX(hand, hand.transform.position.x + 6.5f, 0.75f).setOnComplete(bandMoveUp);
	}

	void bandMoveUp()
	{
		LeanTween.moveY(hand, hand.transform.position.y + 1.15f, 0.35f).setOnComplete(bandMoveLeft);
		LeanTween.moveX(hand, hand.transform.position.x + 0.6f, 0.35f).setEase(animCurve01);
	}

	/// <summary>
	/// The hand taps and freezes after 0.15 s, and the tap state is reset at 0.5 s. Meanwhile the
	/// thrower makes three full turns (-1080°) over 6 s before the throw.
	/// </summary>
	void startDiskusTutorial()
	{		
		anim.Play("slowTab");
		Invoke("stopTab", 0.5f);

		LeanTween.delayedCall(0.15f, stopHandAnim);
		LeanTween.rotateAround(cyraliaDiskus, Vector3.forward, -1080f, 6f).setEase(animCurve01).setOnComplete(throwDiskusAnim);
	}

	void stopHandAnim()
	{
		if(anim)
			anim.enabled = false;
	}

	/// <summary>
	/// The disc is reparented to this object so it leaves the spinning thrower. The thrower then
	/// adds one more turn over 2 s while the disc flies 13 units right in 0.6 s and scales to 1,
	/// then to 0.75, in two back-to-back 0.3 s tweens.
	/// </summary>
	void throwDiskusAnim()
	{
		anim.enabled = true;
		Invoke("stopTab", 0.25f);

		cyraliaDiskus.transform.GetChild(0).transform.parent = transform;
		LeanTween.rotateAround(cyraliaDiskus, Vector3.forward, 360f, 2f).setEase(animCurve02).setOnComplete(resetDiskus);
		LeanTween.moveX(cyraliaDiskusDiskus, cyraliaDiskusDiskus.transform.position.x + 13f, 0.6f);
		LeanTween.scale(cyraliaDiskusDiskus, new Vector3 (1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeOutCubic);
		LeanTween.scale(cyraliaDiskusDiskus, new Vector3 (0.75f, 0.75f, 0.75f), 0.3f).setEase(LeanTweenType.easeInCubic).setDelay(0.3f);
	}

	/// <summary>
	/// The disc's world position is restored before it is reparented under the thrower again, so
	/// the next spin carries it from the same spot.
	/// </summary>
	void resetDiskus()
	{
		cyraliaDiskus.transform.parent = transform;
		cyraliaDiskusDiskus.transform.position = cyraliaDiskusStartPos;
		cyraliaDiskusDiskus.transform.parent = cyraliaDiskus.transform;


		startDiskusTutorial();
	}

	/// <summary>
	/// Kanu cycle: tap at 0, a row stroke at 0.1 s, tap reset at 0.5 s, and this method again 1 s
	/// after the stroke, so a stroke starts every 1.1 s.
	/// </summary>
	void startKanuTutorial()
	{
		anim.Play("slowTab");
		Invoke("stopTab", 0.5f);
		Invoke("kanuRow", 0.1f);
	}

	void kanuRow()
	{
		skeletonAnimation.state.SetAnimation(0, "kanu_02_row", false);	
		Invoke("startKanuTutorial", 1f);
	}

	/// <summary>
	/// Long jump cycle: tap, start running after 0.25 s, jump 1.6 s later with a second tap, return
	/// to idle 2.8 s after that, and restart 0.5 s later, about 5.15 s per cycle.
	/// </summary>
	void startLongjumpTutoarial()
	{
		anim.Play("slowTab");
		Invoke("stopTab", 0.5f);
		Invoke("longJumpStartRunning", 0.25f);
	}

	void longJumpStartRunning()
	{
		skeletonAnimation.state.SetAnimation(0, "longjump_02_running", true);	
		Invoke("longjumpJump", 1.6f);
	}

	void longjumpJump()
	{
		anim.Play("slowTab");
		Invoke("stopTab", 0.5f);

		skeletonAnimation.state.SetAnimation(0, "longjump_03_jump_right", false);	
		Invoke("longjumpResetIdle", 2.8f);
	}

	void longjumpResetIdle()
	{
		skeletonAnimation.state.SetAnimation(0, "basketball_00_idle_unten_ganz", false);	
		Invoke("startLongjumpTutoarial", 0.5f);
	}

	/// <summary>
	/// The first jump fires after 0.5 s; counter is reset before that call runs.
	/// </summary>
	void startHighDivingTutorial()
	{
		InvokeRepeating("highDivingJump", 0.5f, 0f);
		counter = 0;
	}

	/// <summary>
	/// Picks a start pose, a matching swipe gesture and a board-sound delay from counter. For
	/// example, counter 2 gives the backward start, "swipeUp" and a board sound at 0.4 s, and
	/// counter then becomes 3. A trick swipe follows 2 s later.
	/// </summary>
	void highDivingJump()
	{
		string diveAnim = string.Empty;
		string swipeAnim = string.Empty;

		if(counter == 0){
			diveAnim = "dive_01_start_auerbach";
			swipeAnim = "swipeLeft";
			LeanTween.delayedCall (gameObject, 0.45f, playBoardSound);
		}
		else if(counter == 1){
			diveAnim = "dive_01_start";
			swipeAnim = "swipeRight";
			LeanTween.delayedCall (gameObject, 0.2f, playBoardSound);
		}
		else if(counter == 2){
			diveAnim = "dive_01_start_hand_backward";
			swipeAnim = "swipeUp";
			LeanTween.delayedCall (gameObject, 0.4f, playBoardSound);
		}
		else if(counter == 3){
			diveAnim = "dive_01_start_hand_feet";
			swipeAnim = "swipeDown";
			LeanTween.delayedCall (gameObject, 0.8f, playBoardSound);
		}

		playTapSound ();
		SoundFX.playSound ("swoosh", "SFX");
		counter += 1;

		// Wraps after the fourth pose so the four starts repeat in order.
		if(counter == 4)
			counter = 0;

		anim.Play(swipeAnim);
		skeletonAnimation.state.SetAnimation(0, diveAnim, false);
		InvokeRepeating("setHighDivingTrick", 2f, 0f);
	}

	/// <summary>
	/// Returns to "swipeDefault" first, then shows a random swipe; Random.Range with int bounds
	/// excludes 4, so trick is 0 to 3. The trick plays at 0.5 s, the pose resets at 2.5 s, and the
	/// next jump comes at 3.5 s, about 5.5 s per jump.
	/// </summary>
	void setHighDivingTrick()
	{
		anim.Play("swipeDefault");
		trick = Random.Range(0, 4);

		if(trick == 0)
			anim.Play("swipeLeft");
		else if(trick == 1)
			anim.Play("swipeRight");
		else if(trick == 2)
			anim.Play("swipeUp");
		else if(trick == 3)
			anim.Play("swipeDown");

		SoundFX.playSound ("swoosh", "SFX");
		playTapSound ();
		LeanTween.delayedCall (gameObject, 0.5f, playHighDivingTrick);
		LeanTween.delayedCall (gameObject, 2.5f, resetHighDivingIdle);
		LeanTween.delayedCall (gameObject, 3.5f, highDivingJump);
	}

	void resetHighDivingIdle()
	{
		anim.Play("swipeDefault");
		skeletonAnimation.state.SetAnimation(0, "dive_00_prepare", true);
	}

	/// <summary>
	/// Tricks 0 and 1 queue their idle loop after the trick animation's own duration; tricks 2 and
	/// 3 loop a single animation.
	/// </summary>
	void playHighDivingTrick()
	{
		if(trick == 0)
		{
			skeletonAnimation.state.SetAnimation(0, "dive_03_bomb_front", false);
			float duration = skeletonAnimation.skeleton.data.FindAnimation("dive_03_bomb_front").duration;
			skeletonAnimation.state.AddAnimation(0, "dive_03_bomb_idle", true, duration);
		}

		else if(trick == 1)
		{
			skeletonAnimation.state.SetAnimation(0, "dive_03_fun_back", false);
			float duration = skeletonAnimation.skeleton.data.FindAnimation("dive_03_fun_back").duration;
			skeletonAnimation.state.AddAnimation(0, "dive_03_fun_idle", true, duration);
		}

		else if(trick == 2)
			skeletonAnimation.state.SetAnimation(0, "dive_03_L_idle", true);

		else if(trick == 3)
			skeletonAnimation.state.SetAnimation(0, "dive_04_straight_bauchplatsch", true);
	}

	void playBoardSound()
	{
		SoundFX.playSound ("board", "SFX");
	}

	/// <summary>
	/// Swipes come every 2.2 s. Tennis cycles left, right, up, down (8.8 s); Volleyball alternates
	/// left and right (4.4 s).
	/// </summary>
	void startSwipeTutorial()
	{
		InvokeRepeating("swipeToLeft", 0.5f, 0f);
		SoundFX.playSound ("moving", "SFX");
	}

	void swipeToLeft()
	{
		anim.Play("swipeLeft");
		InvokeRepeating("swipeToRight", 2.2f, 0f);
		setTennisAnim(new Vector3(-3f, 0f, 0f));
		playTapSound ();
	}

	void swipeToRight()
	{
		anim.Play("swipeRight");

		if(gameBase.gameName == "Tennis")
			InvokeRepeating("swipeToUp", 2.2f, 0f);
		else if(gameBase.gameName == "Volleyball")
			InvokeRepeating("swipeToLeft", 2.2f, 0f);

		playTapSound ();
		setTennisAnim(new Vector3(0f, 0f, 0f));
	}

	void swipeToUp()
	{
		anim.Play("swipeUp");
		InvokeRepeating("swipeToDown", 2.2f, 0f);
		setTennisAnim(new Vector3(0f, 3f, 0f));
		playTapSound ();
	}

	void swipeToDown()
	{
		anim.Play("swipeDown");
		InvokeRepeating("swipeToLeft", 2.2f, 0f);
		setTennisAnim(new Vector3(0f, 0f, 0f));
		playTapSound ();
	}

	/// <summary>
	/// Looks up "CyraliaHolder" by name on every call and moves it to pos in local space over 1.1
	/// s, so left goes to (-3, 0, 0) and right goes back to the origin. It loops the move
	/// animation, queues the hit 0.25 s in, and plays the return sound at 0.8 s.
	/// </summary>
	void setTennisAnim(Vector3 pos)
	{
		GameObject cyraliaHolder = GameObject.Find("CyraliaHolder").gameObject;
		LeanTween.moveLocal (cyraliaHolder, pos, 1.1f).setEase(LeanTweenType.easeInOutQuint);

		if(gameBase.gameName == "Tennis")
		{
			skeletonAnimation.state.SetAnimation (0, "tennis_01_move", true);
			skeletonAnimation.state.AddAnimation(0, "tennis_03_return", false, 0.25f);

			LeanTween.delayedCall (gameObject, 0.8f, playReturnSound);
		}
		else if(gameBase.gameName == "Volleyball")
		{
			skeletonAnimation.state.SetAnimation (0, "beachvolleyball_move", true);
			skeletonAnimation.state.AddAnimation(0, "beachvolleyball_hit_dredge", false, 0.25f);

			LeanTween.delayedCall (gameObject, 0.8f, playReturnSound);
		}
	}

	void playReturnSound()
	{
		if(gameBase.gameName == "Tennis")
			SoundFX.playSound ("returnPlayer", "SFX");
		else if(gameBase.gameName == "Volleyball")
			SoundFX.playSound ("service", "SFX");
	}

	/// <summary>
	/// The first stroke moves +1.6 and later strokes move ±3.2 from wherever the holder is when
	/// they begin, so the strokes swing around the starting height.
	/// </summary>
	void startSwipeVerticalTutorial()
	{
		InvokeRepeating("startSwipeUp", 0.5f, 0f);
		SoundFX.playSound ("moving", "SFX");
	}

	void playPingPongSound()
	{
		SoundFX.playSound ("service", "SFX");
	}

	void startSwipeUp()
	{
		playTapSound ();

		anim.Play("swipeUp");

		if(gameBase.gameName == "Kayak")
		{
			LeanTween.moveLocalY(skeletonHolder, skeletonHolder.transform.localPosition.y + 1.6f, 1.5f).setEase(LeanTweenType.easeInOutSine).setDelay (0.4f);
			// Kayak tilts 25° while rising; resetVerticalSwipe levels the holder once the tilt
			// finishes.
			LeanTween.rotateZ(skeletonHolder, 25f, 0.7f).setEase(LeanTweenType.easeInOutSine).setDelay (0.4f).setOnComplete(resetVerticalSwipe);
			LeanTween.delayedCall (gameObject, 2.5f, swipeDown);
		}

		if(gameBase.gameName == "PingPong")
		{
			LeanTween.delayedCall (gameObject, 1.3f, playPingPongSound);
			LeanTween.moveLocalY(skeletonHolder, skeletonHolder.transform.localPosition.y + 1.6f, 1f).setEase(LeanTweenType.easeInOutSine).setDelay (0.1f);
			skeletonAnimation.state.AddAnimation(0, "tabletennis_01_move", true, 0.8f);
			LeanTween.delayedCall (gameObject, 1.1f, resetVerticalSwipe);
			LeanTween.delayedCall (gameObject, 2.2f, swipeDown);
		}
	}

	void swipeUp()
	{
		playTapSound ();

		anim.Play("swipeUp");

		if(gameBase.gameName == "Kayak")
		{
			LeanTween.moveLocalY(skeletonHolder, skeletonHolder.transform.localPosition.y + 3.2f, 1.5f).setEase(LeanTweenType.easeInOutSine).setDelay (0.5f);
			LeanTween.rotateZ(skeletonHolder, 25f, 0.8f).setEase(LeanTweenType.easeInOutSine).setDelay (0.4f).setOnComplete (resetVerticalSwipe);
			LeanTween.delayedCall (gameObject, 2.45f, swipeDown);
		}
	
		if(gameBase.gameName == "PingPong")
		{
			LeanTween.delayedCall (gameObject, 1.3f, playPingPongSound);
			LeanTween.moveLocalY(skeletonHolder, skeletonHolder.transform.localPosition.y + 3.2f, 1.1f).setEase(LeanTweenType.easeInOutSine).setDelay (0.3f);
			skeletonAnimation.state.AddAnimation(0, "tabletennis_01_move", true, 0.9f);
			LeanTween.delayedCall (gameObject, 1.2f, resetVerticalSwipe);
			LeanTween.delayedCall (gameObject, 2.35f, swipeDown);
		}
		playTapSound ();
	}

	void swipeDown()
	{
		playTapSound ();

		anim.Play("swipeDown");
		if(gameBase.gameName == "Kayak")
		{
			LeanTween.moveLocalY(skeletonHolder, skeletonHolder.transform.localPosition.y - 3.2f, 1.5f).setEase(LeanTweenType.easeInOutSine).setDelay (0.4f);
			LeanTween.rotateZ(skeletonHolder, -25f, 0.8f).setEase(LeanTweenType.easeInOutSine).setDelay (0.4f).setOnComplete (resetVerticalSwipe);
			LeanTween.delayedCall (gameObject, 1.8f, swipeUp);
		}
	
		if(gameBase.gameName == "PingPong")
		{
			LeanTween.delayedCall (gameObject, 1.3f, playPingPongSound);
			LeanTween.moveLocalY(skeletonHolder, skeletonHolder.transform.localPosition.y - 3.2f, 0.9f).setEase(LeanTweenType.easeInOutSine).setDelay (0.5f);
			skeletonAnimation.state.AddAnimation(0, "tabletennis_01_move", true, 1.2f);
			LeanTween.delayedCall (gameObject, 1.2f, resetVerticalSwipe);
			LeanTween.delayedCall (gameObject, 2.1f, swipeUp);
		}
		playTapSound ();
	}

	/// <summary>
	/// For Kayak this levels the tilt. For PingPong it plays the hit and switches to idle 0.35 s
	/// before the hit ends; for example, a 1 s hit returns to idle at 0.65 s.
	/// </summary>
	void resetVerticalSwipe()
	{
		if(gameBase.gameName == "Kayak")
			LeanTween.rotateZ(skeletonHolder, 0f, 0.5f).setEase(LeanTweenType.easeInOutSine);

		if(gameBase.gameName == "PingPong")
		{
			skeletonAnimation.state.SetAnimation(0, "tabletennis_02_hit", false);
			float duration = skeletonAnimation.skeleton.data.FindAnimation("tabletennis_02_hit").duration;
			LeanTween.delayedCall (gameObject, duration - 0.35f, resetVerticalSwipeIdle);
		}
	}

	void resetVerticalSwipeIdle()
	{
		if(gameBase.gameName == "PingPong")
			skeletonAnimation.state.SetAnimation(0, "tabletennis_00_idle", true);
	}

	/// <summary>
	/// Fencing and Karate loop: idle, then attack at 0.5 s. 1.8 s later the hand slides 9 units
	/// left and triggers defense; 1.5 s after that comes the jump-back tap, then the jump 0.65 s
	/// later. 0.8 s after the jump the hand returns, which triggers the next attack.
	/// </summary>
	void startFencingTutorial()
	{
		skeletonAnimation.state.SetAnimation(0, idleAnim, false);
		Invoke("setFencingAttack", 0.5f);	
		SoundFX.playSound ("moving", "SFX");
	}

	void setFencingAttack()
	{
		anim.Play("slowTab");

		skeletonAnimation.state.SetAnimation(0, moveAnim, false);	

		SoundFX.playSound ("attack", "SFX");

		// Slides the holder and shadow back to their rest x, undoing the 2-unit jump back. The
		// shadow must be assigned, because this line reads it without a check.
		LeanTween.moveLocalX(skeletonHolder, skeletonPos.x, 0.5f).setEase(LeanTweenType.easeOutSine);
		LeanTween.moveLocalX(shadow.gameObject, shadowPos.x, 0.5f).setEase(LeanTweenType.easeOutSine);

		Invoke ("stopTab", 0.5f);

		LeanTween.moveLocalX (hand, handPos.x - 9f, 0.6f).setEase(LeanTweenType.easeOutQuad).setDelay(1.2f).setOnComplete(setFencingDefense);
		playTapSound ();
	}

	void setFencingDefense()
	{
		anim.Play("slowTab");

		if(gameBase.gameName == "Fencing"){
			skeletonAnimation.state.SetAnimation(0, "fencing_02_defense", false);
			skeletonAnimation.state.AddAnimation(0, "fencing_00_idle", false, 0.6f);
		}
		else if(gameBase.gameName == "Karate"){
			skeletonAnimation.state.SetAnimation(0, "karate_02_defense", false);
			skeletonAnimation.state.AddAnimation(0, "karate_00_idle", false, 0.6f);
		}
		
		SoundFX.playSound ("defense", "SFX");

		Invoke("stopTab", 0.5f);
		Invoke ("startFencingJumpBack", 1.5f);
		playTapSound ();
	}

	void startFencingJumpBack()
	{
		anim.Play("slowTab");

		Invoke("stopTab", 1f);
		Invoke ("setFencingJumpBack", 0.65f);
		playTapSound ();
	}

	void setFencingJumpBack()
	{
		if(gameBase.gameName == "Fencing")
			skeletonAnimation.state.SetAnimation(0, "fencing_03_jump-back", false);	
		else  if(gameBase.gameName == "Karate")
			skeletonAnimation.state.SetAnimation(0, "karate_03_jump-back", false);	

		// Each call moves 2 units left from the current x; the next attack restores the rest x.
		LeanTween.moveLocalX(skeletonHolder, skeletonHolder.transform.localPosition.x - 2f, 0.5f).setEase(LeanTweenType.easeOutSine);
		LeanTween.moveLocalX(shadow.gameObject, shadow.transform.localPosition.x - 2f, 0.5f).setEase(LeanTweenType.easeOutSine);

		Invoke ("resetHand", 0.8f);
		SoundFX.playSound ("step", "SFX");

		playTapSound ();
	}

	void resetHand()
	{
		LeanTween.moveLocalX (hand, handPos.x, 0.6f).setEase(LeanTweenType.easeOutQuad).setOnComplete(setFencingAttack);
	}

	/// <summary>
	/// Throw loop: the "swipe" gesture, aim after 0.25 s, release 1.15 s later. ShotPut restarts
	/// 3.1 s after release, Archery 1.5 s after, and Basketball 3.5 s after (idle at 1.5 s, then 2
	/// s more).
	/// </summary>
	void startThrowTutorial()
	{
		anim.Play("swipe");

		InvokeRepeating("prepareShotPut", 0.25f, 0f);
	}

	void prepareShotPut()
	{
		if(gameBase.gameName == "ShotPut")
		{
			skeletonAnimation.state.SetAnimation(0, "shot_put_aim", false);	
			indicator.Play("shotPutIndicator");
		}
		else if(gameBase.gameName == "Archery")
		{
			indicator.Play("archeryIndicator");
			skeletonAnimation.state.SetAnimation(0, "archery_aim_body", false);	
			skeletonAnimation02.state.SetAnimation(0, "archery_aim_legs", false);	

			// Found by name on each call; tilted 40° and moved to local x 0.2 while aiming.
			// shotPut snaps it back with zero-length tweens.
			GameObject body = GameObject.Find("CyraliaBodyHolder").gameObject;
			LeanTween.rotateZ(body, 40f, 0.25f);
			LeanTween.moveLocalX(body, 0.2f, 0.25f);
		}
		else if(gameBase.gameName == "Basketball")
		{
			indicator.Play("archeryIndicator");
			skeletonAnimation.state.SetAnimation(0, "basketball_00_idle_oben_ganz", false);	
			// The ball is raised 0.4 while aiming. In shotPut every target is computed from the
			// ball's height h at release, so it dips to h-0.4, rises to h+0.4, and then arcs
			// toward h+3 while moving 8.5 right.
			basketball = transform.Find("Basketball").gameObject;
			LeanTween.moveY(basketball, basketball.transform.position.y + 0.4f, 0.2f);
		}

		playTapSound ();
		InvokeRepeating("shotPut", 1.15f, 0f);
	}

	void shotPut()
	{
		if(gameBase.gameName == "ShotPut")
		{
			skeletonAnimation.state.SetAnimation(0, "shot_put_throw", false);	
			indicator.Play("defaultIndicator");
			InvokeRepeating("startThrowTutorial", 3.1f, 0f);
			InvokeRepeating("playThrow", 1.1f, 0f);
		}
		else if(gameBase.gameName == "Archery")
		{
			skeletonAnimation.state.SetAnimation(0, "archery_shoot_body", false);	
			skeletonAnimation02.state.SetAnimation(0, "archery_shoot_legs", false);	

			GameObject body = GameObject.Find("CyraliaBodyHolder").gameObject;
			LeanTween.rotateZ(body, 0f, 0f);
			LeanTween.moveLocalX(body, 0.67f, 0f);

			indicator.Play("defaultIndicator");

			playThrow();
			InvokeRepeating("startThrowTutorial", 1.5f, 0f);
		}
		else  if(gameBase.gameName == "Basketball")
		{
			
			skeletonAnimation.state.SetAnimation(0, "basketball_02_throw_ganz", false);	
			indicator.Play("defaultIndicator");
			LeanTween.moveY(basketball, basketball.transform.position.y - 0.4f, 0.2f);
			LeanTween.moveY(basketball, basketball.transform.position.y + 0.4f, 0.2f).setDelay(0.2f);
			LeanTween.moveX(basketball, basketball.transform.position.x + 8.5f, 1f).setDelay(0.4f).setEase(animCurve01);
			LeanTween.moveY(basketball, basketball.transform.position.y + 3f, 1f).setDelay(0.4f).setEase(animCurve02);
			// After the flight the ball is put back at a fixed local spot, so every cycle starts
			// from the same place.
			LeanTween.moveLocal(basketball, new Vector3 (1.13f, -2.91f, 0f), 0f).setDelay(1.8f);

			skeletonAnimation.state.AddAnimation(0, "basketball_00_idle_unten_ganz", false, 0f);
			InvokeRepeating("setBasketballIdle", 1.5f, 0f);
		}
	}

	void setBasketballIdle()
	{
		skeletonAnimation.state.SetAnimation(0, "basketball_00_idle_unten_ganz", false);
		InvokeRepeating("startThrowTutorial", 2f, 0f);
	}

	/// <summary>
	/// Stops the tap sound so it does not overlap the throw sound.
	/// </summary>
	void playThrow()
	{
		SoundFX.playSound ("throw", "SFX");
		SoundFX.stopSound ("tap", "GUISounds");
	}

	/// <summary>
	/// The runner loops while the tap sound repeats every 0.25 s from 0.1 s, giving 12 taps before
	/// pauseTabRace at 3 s. CancelInvoke there stops the repeating sound and every other invoke on
	/// this component before the 1.57 s restart is scheduled.
	/// </summary>
	void startTabRaceTutorial()
	{
		skeletonAnimation.state.SetAnimation(0, moveAnim, true);

		anim.Play("tab");

		InvokeRepeating("pauseTabRace", 3f, 0f);
		InvokeRepeating("playTapSound", 0.1f, 0.25f);

		SoundFX.playSound ("moving", "SFX");
	}

	void pauseTabRace()
	{
		CancelInvoke();
		anim.Play("tabDefault");
		skeletonAnimation.state.SetAnimation(0, idleAnim, false);
		InvokeRepeating("startTabRaceTutorial", 1.57f, 0f);

		SoundFX.stopSound ("moving", "SFX");
		SoundFX.playSound ("stopMoving", "SFX");
	}

	/// <summary>
	/// On its first cycle the hurdle running loop waits for the start animation's full length;
	/// later cycles switch to it immediately. The jump comes at 1 s, and the next cycle starts once
	/// the jump animation has run its length.
	/// </summary>
	void startHurdleTutorial()
	{
		float startAnimDuration = 0f;
		if(gameBase.gameName == "Ride")
		{
			skeletonAnimation.state.SetAnimation(0, moveAnim, false);	
		}
		else if(firstStart)
		{
			skeletonAnimation.state.SetAnimation(0, startAnim, false);
			startAnimDuration = skeletonAnimation.skeleton.data.FindAnimation(startAnim).duration;
			firstStart = false;
		}

		InvokeRepeating("resetHurdleMove", startAnimDuration, 0f);
		InvokeRepeating("jumpOverHurde", 1f, 0f);
		SoundFX.playSound ("moving", "SFX");
	}

	void resetHurdleMove()
	{
		skeletonAnimation.state.SetAnimation(0, moveAnim, true);
		SoundFX.playSound ("moving", "SFX");
	}

	void playTapSound()
	{
		SoundFX.playSound ("tap", "GUISounds");
	}

	/// <summary>
	/// Replaces the running sound with the jump sound; the tap gesture resets 0.5 s later.
	/// </summary>
	void jumpOverHurde()
	{
		anim.Play("slowTab");
		skeletonAnimation.state.SetAnimation(0, hurdleJump, false);	
		SoundFX.stopSound ("moving", "SFX");
		SoundFX.playSound ("jump", "SFX");
		float duration = skeletonAnimation.skeleton.data.FindAnimation(hurdleJump).duration;
		InvokeRepeating("startHurdleTutorial", duration, 0f);
		InvokeRepeating("stopTab", 0.5f, 0f);
		playTapSound ();
	}

	void stopTab()
	{
		anim.Play("tabDefault");
	}

	/// <summary>
	/// CancelInvoke ends the name-based chains, and LeanTween.cancelAll ends the tween-driven ones
	/// (BMX, band, disc and the delayedCall loops), which have no other stop. cancelAll also
	/// cancels tweens started outside this component.
	/// </summary>
	public void stopTutorial()
	{
		CancelInvoke();
		isStopped = true;
		SoundFX.stopSound ("tap", "GUISounds");
		SoundFX.stopSound ("moving", "SFX");
		SoundFX.stopSound ("stopMoving", "SFX");
		SoundFX.stopSound ("jump", "SFX");
		anim.Play("tabDefault");

		if(skeletonAnimation)
			skeletonAnimation.state.ClearTracks();

		LeanTween.cancelAll();
	}
}
