/*
 * The player's fencer turns taps into forward steps, attacks and jump-backs on an integer grid,
 * tweening the camera to two cells ahead of its new cell. setAttack steps forward while the rival
 * is far away, and otherwise attacks and picks the rival's reaction at random. jumpBack steps back
 * and makes the rival follow. Both need fencing.fightEnable and are blocked by isAttacking or
 * isJumpingBack, which delayed callbacks clear once the move or animation has finished.
 */
using UnityEngine;

public class Fencer : FencerBase {
	

	public RivalFencer rival;
	
	private float nextCamPosition;
	
	public void setAttack(){
		
		
		
		if(fencing.fightEnable && !isAttacking){
			isAttacking = true;
			
			// Steps forward only at cell 10 or below and with a gap of at least 5 cells. For
			// example, cells 3 and 9 give a gap of 6, so the fencer moves to cell 4; at a gap of 4
			// it attacks instead.
			if(currentGridPos <= 10 && Mathf.Abs(currentGridPos - rival.currentGridPos) >= 5){
				// Move forward
				
					currentGridPos ++;
					
					float moveTo = currentGridPos * fencing.gridWidth;
					// The camera target is two cells past the new position, so the player sits to
					// the left of screen centre.
					nextCamPosition = moveTo + fencing.gridWidth * 2;
					
					
					
					skeletonAnimation.state.SetAnimation(0, "fencing_03_jump", false);
					
					LeanTween.moveLocalX(gameObject, moveTo, 0.2f);
					
					// Fires just after the 0.2 s move tween so that isAttacking clears once the
					// step is done.
					LeanTween.delayedCall(gameObject, 0.21f, resetIdle);
					
					syncCamera();
			
					SoundFX.playSound ("step02", "SFX");
			}else{
		
				SoundFX.playSound ("attack", "SFX");
				skeletonAnimation.state.SetAnimation(0, "fencing_01_attack", false);
				
				float duration = skeletonAnimation.skeleton.data.FindAnimation("fencing_01_attack").duration;
				LeanTween.delayedCall(gameObject, duration, resetIdleFromAttack);
				
				// Rival can defense or jump back or got hit
				int whichReaction = UnityEngine.Random.Range(0,3);
				
				// The integer Random.Range excludes 3, so defense, jump back and hit each have a
				// one-in-three chance.
				if(whichReaction == 0){
					// Defense
					rival.setDefense();
					LeanTween.delayedCall(gameObject, 0.15f, setParadeAnim);
				}else if(whichReaction == 1){
					// Jump back
					rival.jumpBack();
				}else if(whichReaction >=  2){
					// Got Hit
					score ++;
					// Fencing ends the set when this score reaches 5.
					fencing.setCyraliaScore();
					LeanTween.delayedCall(gameObject, 0.5f, rival.jumpBack);
					LeanTween.delayedCall(gameObject, 0.15f, rival.setAttackAnim);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Runs when the jump-back clip ends and allows the next jump only while the fight is on.
	/// </summary>
	public void enableJumpingBack(){
		if(fencing.fightEnable){
			isJumpingBack = false;
		}
		skeletonAnimation.state.SetAnimation(0, "fencing_02_defense", false);
	}
	
	public void jumpBack(){
		
		
		// Stops at cell -15: a fencer at -14 may still jump once more.
		if(fencing.fightEnable && !isJumpingBack && currentGridPos >= -14){
			
			currentGridPos --;
			
			float moveTo = currentGridPos * fencing.gridWidth;
			nextCamPosition = moveTo + fencing.gridWidth * 2;
			
			isJumpingBack = true;
			
			SoundFX.playSound ("step", "SFX");
			skeletonAnimation.state.SetAnimation(0, "fencing_03_jump-back", false);
			
			float duration = skeletonAnimation.skeleton.data.FindAnimation("fencing_03_jump-back").duration;
			
			LeanTween.moveLocalX(gameObject, moveTo, 0.2f);
			LeanTween.delayedCall(gameObject, duration, enableJumpingBack);
			
			syncCamera();
			
			// Start Follow Rival
			rival.startFollow();
		}
	}
	
	/// <summary>
	/// Moves only X, keeping the camera's Y and Z, and only during a fight.
	/// </summary>
	private void syncCamera(){
		if(fencing.fightEnable){
			Vector3 camPosition = Camera.main.transform.localPosition;
			Vector3 nextPosition = new Vector3(nextCamPosition, camPosition.y, camPosition.z);
			LeanTween.move(Camera.main.gameObject, nextPosition, 0.2f).setEase(LeanTweenType.easeOutQuad);
		}
	}
	
}
