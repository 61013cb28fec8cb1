/*
 * Drives the high-diving character from springboard to pool and scores its start, tricks and
 * landing. Start builds the up and down trick lists from the skeleton's animation names. startDive
 * plays a start animation and then lets the body fall, which enables swipe tricks through
 * setTricks. The WaterSurface trigger scores the landing from the last trick, and the PoolCollider
 * trigger plays the result animation. While falling, LateUpdate keeps the main camera following
 * the diver.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System.Collections.Generic;

public class CyraliaHighDiving : MonoBehaviour
{
	public HighDiving highDiving;
	public SkeletonAnimation skeletonAnimation;
	public SkeletonAnimation splashAnimation;
	public Rigidbody2D body;
	public Transform waterSplashes;
	public Collider2D waterSurface;
	public Collider2D poolCollider;
	public ParticleSystem splashSmall;
	public ParticleSystem splashMedium;
	public ParticleSystem splashLarge;
	public Duck duck;

	[HideInInspector]
	public float startPoints;
	[HideInInspector]
	public float performancePoints;
	[HideInInspector]
	public float landingPoints;

	float defaultScale;

	/// <summary>
	/// Trick names are cycled in order by their counts, which wrap to 0 after the last entry.
	/// </summary>
	List<string> downActions;
	int downActionsCount;
	
	List<string> upActions;
	int upActionsCount;

	string lastAction;
	string lastAnimation;
	string actionSetNum;

	bool syncCamera;
	bool trickEnable;

	float offset;

	string action;
	string headDirection;

	Vector3 defaultPosition;

	bool win;

	void Start()
	{
		defaultPosition = transform.localPosition;
		defaultScale = transform.localScale.x;
		upActionsCount = 0;
		downActionsCount = 0;
		downActions = new List<string>();
		upActions = new List<string>();
		foreach (Spine.Animation animation in skeletonAnimation.skeleton.data.animations)
		{
			string animName = animation.name.ToString();
			// Names are split on '_'. For example, "dive_03_bomb_idle" adds "bomb" to the up
			// tricks, and "dive_04_straight_feet" adds "feet" to the down tricks.
			string[] splitted = animName.Split(char.Parse("_"));

			if (splitted[0] == "dive" && splitted.Length > 1)
			{
				if (splitted[1] == "03" && splitted[3] == "idle")
				{
					upActions.Add(splitted[2]);
				}
				if (splitted[1] == "04")
				{
					downActions.Add(splitted[3]);
				}
			}
		}
	}

	public void init()
	{
		actionSetNum = "01";
		// "start" counts as a clean entry, so a dive with no tricks that lands while tricks are
		// enabled scores 3 landing points.
		lastAction = "start";
		trickEnable = false;
		performancePoints = 0f;
		landingPoints = 0f;
	}

	public void setToStartPosition()
	{
		init();

		// Both triggers disable themselves when hit, so they must be re-enabled for each new dive.
		waterSurface.enabled = true;
		poolCollider.enabled = true;

		LeanTween.cancel(gameObject);
		transform.localPosition = defaultPosition;

		skeletonAnimation.state.SetAnimation(0, "dive_00_prepare", true);
		splashAnimation.state.SetAnimation(0, "idle", true);
	}

	/// <summary>
	/// The swipe picks the start animation, the start points (1 to 3) and the delay before the
	/// board sound. The fall begins only after the start animation's full duration.
	/// </summary>
	public void startDive(string swipDirection)
	{
		switch (swipDirection)
		{
			case "left":
				action = "dive_01_start_auerbach";
				headDirection = "down";
				startPoints = 2f;
				LeanTween.delayedCall(gameObject, 0.45f, playBoardSound);
				break;

			case "right":
				action = "dive_01_start";
				headDirection = "down";
				startPoints = 1f;
				LeanTween.delayedCall(gameObject, 0.2f, playBoardSound);
				break;

			case "up":
				action = "dive_01_start_hand_backward";
				headDirection = "down";
				startPoints = 2f;
				LeanTween.delayedCall(gameObject, 0.4f, playBoardSound);
				break;

			case "down":
				action = "dive_01_start_hand_feet";
				headDirection = "up";
				startPoints = 3f;
				LeanTween.delayedCall(gameObject, 0.8f, playBoardSound);
				break;
		}

		SoundFX.playSound("swoosh", "SFX");

		skeletonAnimation.state.ClearTracks();
		skeletonAnimation.state.SetAnimation(0, action, false);

		float animDur = skeletonAnimation.skeleton.data.FindAnimation(action).duration;
		Invoke("activateRigidBody", animDur);
		highDiving.swipeEnable = true;
	}
	
	void playBoardSound()
	{
		SoundFX.playSound("board", "SFX");
		SoundFX.fadeToVolume(0.25f, 1.5f, "wind", "SFX");
		SoundFX.playSound("wind", "SFX");
	}

	public void setTricks(string swipDirection)
	{
		if (trickEnable)
		{
			switch (swipDirection)
			{
				case "left":
					setHorizontalActions("back");
					break;

				case "right":
					setHorizontalActions("front");
					break;

				case "up":
					setUpActions();
					break;

				case "down":
					setDownActions();
					break;
			}

			SoundFX.playSound("swoosh", "SFX");
		}
	}

	/// <summary>
	/// Each call queues the next down trick as a loop after a 0.25 s blend, and marks the set as
	/// "04" so horizontal swipes pick matching spins.
	/// </summary>
	void setDownActions()
	{
		lastAction = downActions[downActionsCount];
		actionSetNum = "04";

		lastAnimation = "dive_" + actionSetNum + "_straight_" + lastAction;

		downActionsCount++;
		if (downActionsCount > downActions.Count - 1)
		{
			downActionsCount = 0;
		}
		

		skeletonAnimation.state.AddAnimation(0, lastAnimation, true, 0.25f);
		performancePoints += 1f;
	}

	void setUpActions()
	{
		lastAction = upActions[upActionsCount];
		actionSetNum = "03";
		lastAnimation = "dive_" + actionSetNum + "_" + lastAction + "_idle";

		upActionsCount++;
		if (upActionsCount > upActions.Count - 1)
		{
			upActionsCount = 0;
		}

		skeletonAnimation.state.AddAnimation(0, lastAnimation, true, 0.25f);
		performancePoints += 1f;
	}

	/// <summary>
	/// A spin disables tricks until its one-shot animation ends. resetIdle then re-queues
	/// lastAnimation and enables tricks again. From the start pose ("01") or after "head", the pose
	/// returned to is forced to the feet-first loop.
	/// </summary>
	void setHorizontalActions(string dir)
	{
		if (actionSetNum == "01")
		{
			trickEnable = false;
			string animName = "dive_03_straight_" + dir;
			lastAnimation = "dive_04_straight_feet";
			skeletonAnimation.state.SetAnimation(0, animName, false);

			float animDur = skeletonAnimation.skeleton.data.FindAnimation(animName).duration;
			LeanTween.delayedCall(gameObject, animDur, resetIdle);
		}
		else if (actionSetNum == "03")
		{
			trickEnable = false;
			string animName = "dive_" + actionSetNum + "_" + lastAction + "_" + dir;
			skeletonAnimation.state.SetAnimation(0, animName, false);

			float animDur = skeletonAnimation.skeleton.data.FindAnimation(animName).duration;
			LeanTween.delayedCall(gameObject, animDur, resetIdle);
		}
		else if (actionSetNum == "04")
		{
			string animName = string.Empty;

			if (lastAction == "bauchplatsch")
			{
				trickEnable = false;
				animName = "dive_03_bomb_" + dir;
			}

			if (lastAction == "feet")
			{
				trickEnable = false;
				animName = "dive_03_straight_" + dir;
			}

			if (lastAction == "head")
			{
				trickEnable = false;
				animName = "dive_03_straight_" + dir;
				lastAnimation = "dive_04_straight_feet";
			}

			skeletonAnimation.state.SetAnimation(0, animName, false);

			float animDur = skeletonAnimation.skeleton.data.FindAnimation(animName).duration;
			LeanTween.delayedCall(gameObject, animDur, resetIdle);
		}
		// One performance point is added per call, whichever branch ran.
		performancePoints += 1f;
	}

	void resetIdle()
	{
		skeletonAnimation.state.AddAnimation(0, lastAnimation, true, 0.25f);
		trickEnable = true;
	}

	void setTrickEnable()
	{
		trickEnable = true;
	}

	/// <summary>
	/// offset is the diver's height relative to the camera when the fall starts. LateUpdate closes
	/// it gradually so the camera catches up without a jump.
	/// </summary>
	void activateRigidBody()
	{
		offset = transform.position.y - Camera.main.transform.position.y;
		body.velocity = new Vector2(0f, -15f);
		syncCamera = true;
		setTrickEnable();
		highDiving.swipeEnable = true;
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.name == "PoolCollider")
		{
			coll.enabled = false;
			highDiving.setStatus("landed");
			body.velocity = new Vector2(0f, 0f);
			LeanTween.cancel(gameObject);
			transform.localScale = new Vector3(defaultScale, defaultScale, defaultScale);
			Quaternion desiredRotation = Quaternion.Euler(0f, 0f, 0f);
			transform.rotation = desiredRotation;

			// A landing score of 1 plays the losing animation, and any higher score plays the
			// winning one.
			if (landingPoints == 1f)
			{
				skeletonAnimation.state.SetAnimation(0, "dive_05_losing", true);
			}
			else
			{
				skeletonAnimation.state.SetAnimation(0, "dive_05_winning", true);
			}

			LeanTween.moveLocalY(gameObject, -1.9f, 0.6f).setEase(LeanTweenType.easeOutBack).setDelay(1.2f);
		}

		// The landing score comes from the last trick: a belly flop scores 1 with a large splash,
		// L, bomb or fun score 2, and start, feet or head score 3. If a spin is still running
		// (tricks disabled), the splash is large, the score is 1, and the duck is not animated.
		if (coll.name == "WaterSurface")
		{
			coll.enabled = false;
			waterSplashes.transform.localPosition = new Vector3(transform.localPosition.x, waterSplashes.transform.localPosition.y, waterSplashes.transform.localPosition.z);
			splashAnimation.gameObject.SetActive(true);
			splashAnimation.state.SetAnimation(0, "splash", false);

			SoundFX.stopSound("wind", "SFX");

			if (!trickEnable)
			{
				splashLarge.Play();
				landingPoints = 1f;
			}
			else
			{
				if (lastAction == "bauchplatsch")
				{
					splashLarge.Play();
					landingPoints = 1f;
					SoundFX.playSound("splash2", "SFX");
				}

				if (lastAction == "L" || lastAction == "bomb" || lastAction == "fun")
				{
					splashMedium.Play();
					landingPoints = 2f;
					SoundFX.playSound("splash", "SFX");
				}

				if (lastAction == "start" || lastAction == "feet" || lastAction == "head")
				{
					splashSmall.Play();
					landingPoints = 3f;
					SoundFX.playSound("splash", "SFX");
				}

				duck.startAnimation(landingPoints);
			}

			syncCamera = false;
			highDiving.setPoints();
		}
	}

	void LateUpdate()
	{
		if (syncCamera)
		{
			// Only a negative offset (diver below camera) is closed, by 0.15 per frame. From −0.5
			// the steps are −0.35, −0.2, −0.05, then 0. A positive offset snaps to 0 at once.
			if (offset + 0.15f < 0f)
			{
				offset += 0.15f;
			}
			else
			{
				offset = 0f;
			}

			Vector3 targetPos = new Vector3(Camera.main.transform.position.x, transform.position.y - offset, Camera.main.transform.position.z);

			// The camera never goes below y = 0.
			if (targetPos.y <= 0)
			{
				targetPos = new Vector3(Camera.main.transform.position.x, 0, Camera.main.transform.position.z);
			}

			Camera.main.transform.position = targetPos;
		}
	}
}
