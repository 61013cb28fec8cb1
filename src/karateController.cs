/*
 * Turns pointer presses into the player's karate moves while karate.fightEnable is set. Presses in
 * the left third of the screen defend, and further presses within 0.4 s jump back; other presses
 * attack, with their height choosing kick, punch or chop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class karateController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public Karate karate;
	public Fighter fighter; 

	public string direction;
	
	private bool doubleClick;
	private float startClickTime;
	
	private bool mouseClicksStarted;
	private int mouseClicks;
	
	private int clickCounter;
	
	
	void checkMouseDoubleClick()
	{
		if(karate.fightEnable)
		{	
			if(mouseClicks > 1)
			{
				doubleClick = true;
				
				fighter.jumpBack();
				
				
			}else{
				doubleClick = false;
				clickCounter = 0;
			}
		}
		// Cleared even when the set has ended meanwhile, so the next set's defence taps count.
		mouseClicksStarted = false;
		mouseClicks = 0;

	}
	
	
	
	public void OnPointerDown(PointerEventData eventData)
	{
		
		// Cancels a checkDoubleClick still pending from an earlier release.
		LeanTween.cancel(gameObject);

		if(karate.fightEnable)
		{
			// Screen.width/2 - Screen.width/6 is a third of the width; at 1200 px presses left of
			// x 400 defend.
			if(eventData.position.x < Screen.width/2-(Screen.width/6))
			{
				
				mouseClicks++;
				
				if(mouseClicksStarted)
				{
					// Later taps within the window are only counted.
					return;
				}
				
				fighter.setDefense();
				mouseClicksStarted = true;
				
				Invoke("checkMouseDoubleClick", 0.4f);

			}else{
				
				string animName = "karate_01_attack_chop";

				// Bottom third kicks, middle third punches, top third chops.
				if(eventData.position.y < Screen.height/3*2)
				{
					animName = "karate_01_attack_punch";
				}

				if(eventData.position.y < Screen.height/3)
				{
					animName = "karate_01_attack_kick";
				}
				
				fighter.setAttack(animName);
				
				
				
			}
		}
		
	}
	
	
	public void OnPointerUp(PointerEventData eventData)
	{
			
		
		
		if(karate.fightEnable)
		{
			if(eventData.position.x < Screen.width/2-(Screen.width/6))
			{
				
				LeanTween.delayedCall(gameObject, 0.42f, checkDoubleClick);

			}
		
		}
		
		fighter.resetIdle();
	}
	
	void checkDoubleClick()
	{
		if(karate.fightEnable)
		{
			clickCounter++;
			
			// A release resets to idle unless a double tap was seen, in which case only every
			// second check resets it.
			if(!doubleClick || (doubleClick && clickCounter == 2))
			{
				clickCounter = 0;
				fighter.resetIdle();
			}	
		}
		
		
	}
	

}
