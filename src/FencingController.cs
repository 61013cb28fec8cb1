/*
 * Touch input for the player fencer. A press in the left third of the screen defends, and a second
 * press within 0.4 s turns it into a jump-back; a press anywhere else attacks. With integer
 * division, a 1920-pixel screen gives 960 - 320 = 640 as the left limit. Every release calls
 * resetIdle.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FencingController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	public Fencing fencing;
	public Fencer fencer;
	
	public string direction;
	
	// Bezeig zue nach rechts oder links
	
	private bool doubleClick;
	private float startClickTime;

	private bool mouseClicksStarted;
	private int mouseClicks;
	private int clickCounter;
	
	/// <summary>
	/// Runs 0.4 s after the first left press; two or more presses in that window count as a double
	/// tap. The counters reset in all cases.
	/// </summary>
	private void checkMouseDoubleClick(){
		if(fencing.fightEnable){
			if(mouseClicks > 1){
				doubleClick = true;
				fencer.jumpBack();
			}else{
				doubleClick = false;
				clickCounter = 0;
			}
		}
		mouseClicksStarted = false;
		mouseClicks = 0;
	}
	
	
	public void OnPointerDown(PointerEventData eventData){
		
		// Cancels a checkDoubleClick still pending from an earlier release.
		LeanTween.cancel(gameObject);
		
		if(fencing.fightEnable){
			//left
					if(eventData.position.x < Screen.width/2 - Screen.width/6){
						
						
					// CHECK DOUBLE CLICK
						mouseClicks ++;
						// Later presses within the window are only counted; the first press
						// defends and starts the timer.
						if(mouseClicksStarted){
							return;
						}else{
							fencer.setDefense();
						}
						
						mouseClicksStarted = true;
						Invoke("checkMouseDoubleClick",0.4f);
						
					}else{
					// Right
						fencer.setAttack();
					}
			
			
			}
		
		
		
	}
	
	public void OnPointerUp(PointerEventData eventData){
		
		if(fencing.fightEnable){
			if(eventData.position.x < Screen.width/2 - Screen.width/6){
				
			// CHECK DOUBLE CLICK
					
					LeanTween.delayedCall(gameObject, 0.42f, checkDoubleClick);
			}
		}
		fencer.resetIdle();
		
	}
	private void checkDoubleClick(){
		if(fencing.fightEnable){
		clickCounter ++;
					// && binds tighter than ||, so this resets at once after a single tap, or on
					// the second check after a double tap.
					if(doubleClick && clickCounter==2 || !doubleClick){
						clickCounter = 0;
							fencer.resetIdle();
					}
		}
	}
	
}
