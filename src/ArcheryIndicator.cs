/*
 * Shows a drag-strength gauge for the archery aim and starts hidden. setIndicator stretches the
 * line and pushes the arrow out by 1.5 per unit of distance. Both move instantly because the
 * tweens have zero duration.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcheryIndicator : MonoBehaviour {

	public Image arrow;
	public Image line;
	Vector3 defaultArrowPos;
	float defaultLineWidth;

	void Start () {
		defaultArrowPos = arrow.transform.position;
		defaultLineWidth = line.rectTransform.rect.width;
		hideIndicator ();
	}

	public void hideIndicator() {
		gameObject.SetActive (false);
	}

	public void showIndicator() {
		gameObject.SetActive (true);
	}
	
	public void setIndicator(Quaternion rota, float distance) {
		float toPosX = defaultArrowPos.x + distance * 1.5f;
		LeanTween.moveLocalX (arrow.gameObject, 50f + toPosX, 0f).setEase (LeanTweenType.easeOutQuad);
		line.rectTransform.sizeDelta = new Vector2 (distance * 1.5f, line.rectTransform.sizeDelta.y);
		LeanTween.moveLocalX (line.gameObject, 50f + toPosX/2f, 0f).setEase (LeanTweenType.easeOutQuad);
	}
}
