/*
 * Shows a score with a pop: setScore snaps the label 30 units low at unit scale in the score
 * colour, then tweens back to the pose recorded in Start over 0.25 s, and the tween's completion
 * calls reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class FighterLabel : MonoBehaviour
{
	public Text label;
	public Image bg;

	private Vector3 scale;
	private float yPos;

	
	void Start()
	{
		// Start records the rest pose that every setScore tween returns to.
		scale = transform.localScale;
		yPos = transform.localPosition.y;
	}
	
	
	public void setScore(int score)
	{
		LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0f);
		LeanTween.moveLocalY(gameObject, yPos-30, 0f);
		label.color = new Color32(40,49,28,255);
		label.text = score.ToString();
		bg.gameObject.SetActive(true);
		LeanTween.scale(gameObject, scale, 0.25f).setEase(LeanTweenType.easeInBack).setOnComplete(reset);
		LeanTween.moveLocalY(gameObject, yPos, 0.25f);
	}

	public void reset()
	{	
		label.color = new Color32(230,64,103,255);
		bg.gameObject.SetActive(false);
		
	}
	
}
