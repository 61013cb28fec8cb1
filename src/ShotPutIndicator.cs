/*
 * Draws the aiming indicator. Start records the arrow position and hides the indicator, and
 * setIndicator rotates it to the aim. It also stretches the line to the distance times 1.5 and
 * moves the arrow to the tip and the line to its middle.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShotPutIndicator : MonoBehaviour {

	public Image arrow;
	public Image line;
	Vector3 defaultArrowPos;
	float defaultLineWidth;

	void Start () {
		
		defaultArrowPos = arrow.transform.position;
		defaultLineWidth = line.rectTransform.rect.width;
		hideIndicator();
		
	}

	public void hideIndicator(){

		gameObject.SetActive(false);

	}

	public void showIndicator(){

		gameObject.SetActive(true);

	}

	public void setIndicator(Quaternion rota, float distance){

		transform.rotation = rota;

		float xPos = defaultArrowPos.x + (distance * 1.5f);

		// With zero duration the tweens place the items at once. Example: distance 100 gives a
		// line width of 150 and an arrow x of the default plus 200.
		LeanTween.moveLocalX(arrow.gameObject, 50f + xPos, 0).setEase(LeanTweenType.easeOutQuad);
		line.rectTransform.sizeDelta = new Vector2(distance * 1.5f, line.rectTransform.sizeDelta.y);
		LeanTween.moveLocalX(line.gameObject, 50f + (xPos / 2f), 0).setEase(LeanTweenType.easeOutQuad);

	}

}
