/*
 * Shows a score: setScore writes it in dark green over a shown background and tweens the object to
 * its Start scale over 0.25 s. When that tween completes, reset restores white text and hides the
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

public class PongLabel : MonoBehaviour {

	public Text label;
	public Image bg;
	Vector3 scale;
	float yPos;

	void Start () {

		scale = transform.localScale;
		yPos = transform.localPosition.y;

	}
	
	public void setScore(int score){

		label.color = new Color32(38, 62, 27, 255);
		label.text = score.ToString();

		bg.gameObject.SetActive(true);

		LeanTween.scale(this.gameObject, scale, 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(reset);

	}

	public void reset(){

		label.color = new Color32(255, 255, 255, 255);
		bg.gameObject.SetActive(false);

	}

}
