/*
 * Pops the score badge: setScore snaps it to unit scale 30 units lower in the highlight colour,
 * then tweens it back to its stored scale and height over 0.25 s. When the tween completes, reset
 * restores the resting colour and hides the background.
 */
using UnityEngine;
using UnityEngine.UI;

public class FencerLabel : MonoBehaviour {
	
	public Text label;
	public Image bg;
	
	private Vector3 scale;
	private float yPos;
	
	// Use this for initialization
	void Start () {
		// Captured at Start, so setScore needs Start to have run first.
		scale = transform.localScale;
		yPos = transform.localPosition.y;
	}
	
	public void setScore(int score){
		LeanTween.scale(gameObject, new Vector3(1f,1f,1f), 0);
		LeanTween.moveLocalY (gameObject, yPos-30, 0);
		label.color = new Color32(40,49,28,255);
		label.text = score.ToString();
		bg.gameObject.SetActive(true);
		LeanTween.scale(gameObject, scale, 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(reset);
		LeanTween.moveLocalY (gameObject, yPos, 0.25f);
	}
	
	public void reset(){
		label.color = new Color32(252,230,101,255);
		bg.gameObject.SetActive(false);
	}
	
}
