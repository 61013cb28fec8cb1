/*
 * After 0.8 s, plays a splash chosen by exact landing points: 3 gives great with a duck sound, 2
 * gives ok, and anything else gives bad; looping idle follows once the splash ends.
 */
using UnityEngine;
using Spine.Unity;

public class Duck : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;
	private float landingPoints;

	public void startAnimation(float points)
	{
		landingPoints = points;
		LeanTween.delayedCall(gameObject, 0.8f, playAnimation);
	}

	public void playAnimation()
	{
		string anim = "01_bad_splash";
		if(landingPoints == 2f)
		{
			anim = "01_ok-splash";
		}
		if(landingPoints == 3f)
		{
			anim = "01_great_splash";
			SoundFX.playSound("duck", "SFX");
		}
		skeletonAnimation.state.SetAnimation(0, anim, false);
		float t = skeletonAnimation.skeleton.data.FindAnimation(anim).duration;
		skeletonAnimation.state.AddAnimation(0, "00_idle", true, t);
	}
}
