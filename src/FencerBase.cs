/*
 * Shared state and animation helpers for both fencers: grid cell, score, action flags, and Spine
 * animation names built from a "fencing" or "karate" prefix. Awake derives the starting cell from
 * local X and stores that position so reset can restore it. The idle-return helpers clear the
 * flags only while the fight is enabled.
 */
using UnityEngine;

public class FencerBase : MonoBehaviour {
	
	public Fencing fencing;
	public Spine.Unity.SkeletonAnimation skeletonAnimation;
	public Animator hitAnim;
	public Animator defenseAnim;
	
	public bool isRival;
	
	public bool isAttacking;
	public bool isDefending;
	public bool isJumpingBack;
	
	public int currentGridPos;
	public int score;
	
	private Vector3 defaultPos;
	
	private string animationName;
	public bool isKarate;
	
	
	// Use this for initialization
	void Awake () {
		
		// The cast truncates toward zero: X 7.0 at width 2.65 gives 2.64, which is cell 2, and X
		// -7.0 gives cell -2.
		currentGridPos = (int)(transform.localPosition.x / fencing.gridWidth);
		
		defaultPos = transform.localPosition;
		
		if(isKarate){
			animationName = "karate";
		}else{
			animationName = "fencing";
		}
	}
	
	
	/// <summary>
	/// Recomputes the cell from the restored position and shows the lose pose, which also serves as
	/// the starting pose.
	/// </summary>
	public void reset(){
		
		transform.localPosition = defaultPos;
		skeletonAnimation.state.SetAnimation(0, animationName + "_04_lose", true);
		currentGridPos = (int)(transform.localPosition.x / fencing.gridWidth);
		
		score = 0;
		isAttacking = false;
		isDefending = false;
		isJumpingBack = false;
	}
	
	public void stopFight(){
		// Cancels every tween and delayed call on this object, so moves or idle resets still
		// pending from the set cannot fire afterwards.
		LeanTween.cancel(gameObject);
		
		skeletonAnimation.state.AddAnimation(0, animationName + "_00_idle", true, 0f);
	}
	
	public void setParadeAnim(){
		SoundFX.playSound ("defense", "SFX");
		defenseAnim.Play("defense");
	}
	
	public void setAttackAnim(){
		hitAnim.Play("hit");
	}
	
	
	
	public void resetProps(){
		score = 0;
	}
	
	public void resetIdle(){
		if(fencing.fightEnable){ 
			isDefending = false;
			isAttacking = false;
			skeletonAnimation.state.AddAnimation(0, animationName + "_00_idle", true, 0f);
			
		}
		
	}
	
	/// <summary>
	/// Skips while defending so that the end of an attack does not cut a defense short.
	/// </summary>
	public void resetIdleFromAttack(){
		if(fencing.fightEnable && !isDefending){
			isAttacking = false;
			isDefending = false;
			skeletonAnimation.state.AddAnimation(0, animationName + "_00_idle", true, 0f);
			
		}
	}
	
	public void setDefense(){
		
			if(!isDefending){
				isDefending = true;
				skeletonAnimation.state.SetAnimation(0, animationName + "_02_defense", false);
				
				// Only the rival schedules its own return to idle. The player's defense ends
				// through resetIdle calls from the input handler.
				if(isRival){
					float duration = skeletonAnimation.skeleton.data.FindAnimation(animationName + "_02_defense").duration;
					// Holds the guard half a second past the clip before going back to idle.
					LeanTween.delayedCall(gameObject, duration + 0.5f, resetIdle);
				}
			}
	}
	
	public void setEndAnim(bool win){
		if(win){
			skeletonAnimation.state.SetAnimation(0, animationName + "_04_win", true);
			
		}else{
			skeletonAnimation.state.SetAnimation(0, animationName + "_04_lose", true);
		}
	}
	
	public void setStartPosition(){
		skeletonAnimation.state.SetAnimation(0, animationName + "_04_lose", true);
	}
	
	public void moveToIdle(){
		skeletonAnimation.state.AddAnimation(0, animationName + "_00_idle", true, 0f);
	}
	
}
