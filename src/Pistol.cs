/*
 * Slides the pistol in, then runs the race start: the game is prepared, an idle loop plays, and
 * the start animation and shot sound follow one second later.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Pistol : MonoBehaviour
{
	public GameBase gameBase;
	SkeletonAnimation skeletonAnimation;
	
	void Start () 
	{
		skeletonAnimation = transform.GetComponent<SkeletonAnimation>();
	}

	public void moveIn()
	{
		float posY = transform.localPosition.y + 11f;
		// Rises 11 units over 0.5 s after a 0.5 s delay, then startIdle runs.
		LeanTween.moveLocalY(gameObject, posY, 0.5f).setEase(LeanTweenType.easeOutQuad).setDelay(0.5f).setOnComplete(startIdle);
	}

	void startIdle()
	{
		gameBase.prepareGame();
		skeletonAnimation.state.SetAnimation(0, "02_idle_pistol", true);
		
		float animTime = 1f;
		skeletonAnimation.state.AddAnimation(0, "03_start", false, animTime);
		
		// The game starts at 1 s plus half the start animation. A 2 s animation gives 2 s.
		animTime += skeletonAnimation.skeleton.data.FindAnimation("03_start").duration / 2f;
		
		InvokeRepeating("startGame", animTime, 0f);
		InvokeRepeating("setShot", 1f, 0f);

		if(gameBase.bmx)
		{
			// For BMX, the pistol hides 0.5 s after the game starts.
			InvokeRepeating("disableHand", animTime + 0.5f, 0f);
		}
	}

	void setShot()
	{
		Debug.Log("StartShot");
		SoundFX.playSound("startShot", "SFX");
	}

	void startGame()
	{
		gameBase.startGame();
	}

	void disableHand()
	{
		gameObject.SetActive(false);
	}
}
