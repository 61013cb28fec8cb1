/*
 * Swaps the idle skeleton for separate body and legs skeletons while aiming. prepareShot hides
 * this object, shows the parts, plays the aim animations, tweens the body to the hip over 0.333 s
 * and lets rotateBody slerp toward the given rotation. setShot plays the shoot animations, snaps
 * the body back unrotated, ends rotation and calls resetIdle after the shoot length, which it
 * reads from the idle skeleton's data.
 */
using UnityEngine;
using Spine.Unity;

public class CyraliaArchery : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;
	public Transform hip;
	public Transform idleHip;
	public Transform bodyTransform;
	public SkeletonAnimation body;
	public SkeletonAnimation legs;
	private bool rotate = false;

	void Start () {

		body.gameObject.SetActive(false);
		legs.gameObject.SetActive(false);

	}

	public void prepareShot()
	{
		gameObject.SetActive(false);
		body.gameObject.SetActive(true);
		legs.gameObject.SetActive(true);

		body.state.SetAnimation(0, "archery_aim_body", false);
		legs.state.SetAnimation(0, "archery_aim_legs", false);
		rotate = true;

		LeanTween.move(bodyTransform.gameObject, hip.position,0.333f);
	}
	public void rotateBody(Quaternion rota, float distance)
	{

		if(rotate)
		{
			// Closes 8 × deltaTime of the remaining angle each call; distance is not read.
			bodyTransform.rotation = Quaternion.Slerp(bodyTransform.rotation, rota, 8f*Time.deltaTime);
		}
	}

	public void resetIdle()
	{
		gameObject.SetActive(true);
		body.gameObject.SetActive(false);
		legs.gameObject.SetActive(false);
		bodyTransform.position = idleHip.position;
	}

	public void setShot()
	{
		body.state.SetAnimation(0, "archery_shoot_body", false);
		legs.state.SetAnimation(0, "archery_shoot_legs", false);

		float t  = skeletonAnimation.skeleton.data.FindAnimation("archery_shoot_body").duration;
		bodyTransform.position = idleHip.position;

		LeanTween.delayedCall(gameObject, t, resetIdle);

		bodyTransform.rotation = Quaternion.Euler(0f, 0f, 0f);
		rotate = false;
	}

}
