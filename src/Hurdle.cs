/*
 * Plays the Spine animation named in animName once, without looping, on track 0 when crashHundle
 * is called, using the skeleton that Start cached.
 */
using UnityEngine;
using Spine.Unity;

public class Hurdle : MonoBehaviour {

	public string animName;
	SkeletonAnimation skeletonAnimation;

	void Start () {
	
		skeletonAnimation = transform.GetComponent<SkeletonAnimation>();

	}

	public void crashHundle(){

		skeletonAnimation.state.SetAnimation(0, animName, false);

	}

}
