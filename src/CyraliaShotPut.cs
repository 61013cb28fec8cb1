/*
 * Switches the shot-put character between aim, throw and idle animations on track 0. Only idle
 * loops.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class CyraliaShotPut : MonoBehaviour
{
	public SkeletonAnimation skeletonAnimation;

	public void prepareShot()
	{
		skeletonAnimation.state.SetAnimation(0, "shot_put_aim", false);
	}

	public void resetIdle()
	{
		skeletonAnimation.state.SetAnimation(0, "shot_put_idle", true);
	}

	public void setShot()
	{
		skeletonAnimation.state.SetAnimation(0, "shot_put_throw", false);
	}

	public void setRotation(float angle)
	{
	}
}
