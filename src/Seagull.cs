/*
 * Loops the seagull forever. It picks clap or bow, plays it once, returns to the looping idle
 * after its duration, waits a random 1 to 2.5 s, and repeats. The first wait is a fixed 1 s.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Seagull : MonoBehaviour
{
	string nextAnim;

	public SkeletonAnimation skeletonAnimation;
	
	void Start () 
	{
		setAnimation();
		LeanTween.delayedCall(gameObject, 1f, playAnimation);
	}

	void startAnimation()
	{
		setAnimation();
		float delay = Random.Range(1f, 2.5f);
		LeanTween.delayedCall(gameObject, delay, playAnimation);
	}

	void playAnimation()
	{
		skeletonAnimation.state.SetAnimation(0, nextAnim, false);
		float animDur = skeletonAnimation.skeleton.data.FindAnimation(nextAnim).duration;
		LeanTween.delayedCall(gameObject, animDur, resetIdle);
	}

	void resetIdle()
	{
		skeletonAnimation.state.SetAnimation(0, "00_idle", true);
		startAnimation();
	}

	void setAnimation()
	{
		// The integer Random.Range excludes its maximum, so rnd is 0 or 1, each about half the
		// time.
		int rnd = Random.Range(0, 2);
		
		if (rnd == 0)
		{
			nextAnim = "01_tap_1_clap";
		}
		else
		{
			nextAnim = "01_tap_2_bow";
		}
	}
}
