/*
 * Starts the game from the start screen when the button is pressed down. A press closes the start
 * screen, plays the "buttonDown" sound from the "GUISounds" group and clears enable, so later
 * presses are ignored until setEnable(true) is called.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GameStartButton : MonoBehaviour, IPointerDownHandler {
  public GameStartScreen startScreen;
  public bool enable = true;

	// Use this for initialization
	void Start () {
    enable = true;
  }

  public void OnPointerDown(PointerEventData eventData) {

    // A press still goes through while enable is false if no object named "Main" exists in the
    // scene.
    if (enable || GameObject.Find("Main") == null) {
      enable = false;
      startScreen.closePanel();
      SoundFX.playSound("buttonDown", "GUISounds");
    }
  }

  public void setEnable(bool isEnable) {
    enable = isEnable;
  }

}
