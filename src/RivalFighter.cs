/*
 * Computer opponent on a grid shared with the player's fighter, where x is the grid step times
 * karate.gridWidth. An attack is tried after a random 0.25 to 1 s: at a gap of exactly 4 steps it
 * chops and checks the player's defence 0.15 s later, at a gap of 5 it steps closer. Each action
 * reschedules the next through finishAction, and every step checks karate.fightEnable, so the loop
 * stops once a set ends.
 */
using UnityEngine;

public class RivalFighter : FighterBase 
{
	
	public Fighter rival;
	public int cyraliaDiv;

	
	public void finishAction(float delay)
	{
		
		if(karate.fightEnable){
			
			LeanTween.delayedCall(gameObject, delay, resetIdle);
			LeanTween.delayedCall(gameObject, delay, startAttack);
			
		}
	}
	
	
	public void startAttack()
	{
		
		if(karate.fightEnable)
		{
			
			if(!isAttacking)
			{
				
				float time = Random.Range(0.25f, 1f); 
				LeanTween.delayedCall(gameObject,time , setAttack);
				
			}
		}
		
	}
	
	
	public void startFollow()
	{
		
		if(karate.fightEnable){
			
			// Cancelling drops any queued attack or idle reset on this object before the follow
			// step.
			LeanTween.cancel(gameObject);
			LeanTween.delayedCall(gameObject,0.2f , follow);
			
		}
		
	}
	
	
	void follow()
	{
		
		if(karate.fightEnable )
		{	
			
			
			// follow steps only from -10 upward, so the lowest reachable position is -11; jumpBack
			// likewise stops at 15.
			if(currentGridPos >= -10)
			{
				
				// Moves one step only while at least 5 steps apart; at exactly 4 the attack range
				// is kept.
				if(Mathf.Abs(currentGridPos - rival.currentGridPos) >= 5){
					
					
					
					currentGridPos--;
					
					float newXpos = currentGridPos *karate.gridWidth;
					
					skeletonAnimation.state.SetAnimation(0, "karate_03_jump",false);
					float duration  = skeletonAnimation.skeleton.data.FindAnimation("karate_03_jump").duration;
					
					LeanTween.moveLocalX(gameObject, newXpos, 0.2f);
					
					finishAction(duration);
					
					SoundFX.playSound("step", "SFX");
					
				}
			}
			
		}
		
	}
	
	
	public void jumpBack()
	{
		if(karate.fightEnable)
		{
			
			if(currentGridPos <= 14)
			{
				currentGridPos++;
				
				float newXpos = currentGridPos *karate.gridWidth;
				
				
				skeletonAnimation.state.SetAnimation(0, "karate_03_jump",false);
				float duration  = skeletonAnimation.skeleton.data.FindAnimation("karate_03_jump").duration;
				
				LeanTween.moveLocalX(gameObject, newXpos, 0.2f);
				
				SoundFX.playSound("step02", "SFX");
				
				finishAction(duration);
			}
			
		}
	}
	
	
	
	public void setAttack()
	{
		if(karate.fightEnable && currentGridPos >=-10)
		{
			
			if(Mathf.Abs(currentGridPos - rival.currentGridPos) == 4)
			{
				
				float duration  = skeletonAnimation.skeleton.data.FindAnimation("karate_01_attack_chop").duration;
				
				if(!isAttacking)
				{
					
					isAttacking = true;
					
					SoundFX.playSound("attack", "SFX");
					
					skeletonAnimation.state.SetAnimation(0, "karate_01_attack_chop",false);
					
					// Idle reset and the next attack wait for the chop animation, while the hit
					// check fires 0.15 s in.
					LeanTween.delayedCall(gameObject, duration, resetIdle);
					LeanTween.delayedCall(gameObject,0.15f , checkRivalDefense);
					LeanTween.delayedCall(gameObject, duration, startAttack);
				}
				
			}
			
			if(Mathf.Abs(currentGridPos - rival.currentGridPos) == 5)
			{
				
				follow();
			}
			
		}
	}
	
	
	void checkRivalDefense()
	{
		
		if(karate.fightEnable)
		{
			
			if(!rival.isDefending)
			{
				
				// A hit scores only when the player is not defending; otherwise the parry
				// animation plays.
				score++;
				
				karate.setRivalScore(); 
				rival.setAttackAnim();
				
			}else{
				setParadeAnim();
			}
		}
		
	}
	
}
