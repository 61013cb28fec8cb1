/*
 * Plays a looping gold, silver or bronze animation for id 0, 1 or 2 at a random speed from 0.6 to
 * 1.0; other ids leave the animation unchanged.
 */
using UnityEngine;
using Spine.Unity;

public class CharacterFrontal : MonoBehaviour {

	public SkeletonAnimation skeletonAnimation;

	public void setAnimation(int id)
	{
		float speedModi = Random.Range(0f, 0.4f);
		skeletonAnimation.timeScale = 1f - speedModi;
		if(id == 0)
		{
			skeletonAnimation.state.SetAnimation(0,"gold", true);
		}
		if(id == 1)
		{
			skeletonAnimation.state.SetAnimation(0,"silver", true);
		}
		if(id == 2)
		{
			skeletonAnimation.state.SetAnimation(0,"bronze", true);
		}
	}
}
