/*
 * Forms one piece of a traced form: it registers with its form in Awake, flashes when completed,
 * and resets its color on restart.
 */
using UnityEngine;

public class SportGym_LineSegment : MonoBehaviour
{
	public bool isStartSegment;
	public bool isEndSegment;
	public SportGym_LineSegment nextSegment;
	public Sportgym_Form form;

	SpriteRenderer spriteRenderer;
	Color startColor, disabledColor;

	Sportgym_StartSegmentAnimation startSegmentAnimation;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();

		startColor = spriteRenderer.color;
		disabledColor = Utils.HexToColor("21887EFF");

		form.addLineSegment(this);

		if (isStartSegment)
		{
			// Start segments expect a Sportgym_StartSegmentAnimation on their first child.
			startSegmentAnimation = transform.GetChild(0).GetComponent<Sportgym_StartSegmentAnimation>();
		}

	}

	/// <summary>
	/// Unlike resetLineSegment, this also replays the start animation, and it runs when a form
	/// begins or is retried.
	/// </summary>
	public void restartLineSegment()
	{
		LeanTween.cancel(gameObject);
		spriteRenderer.color = startColor;
		if (isStartSegment)
		{
			startSegmentAnimation.resetStartPoint();
			startSegmentAnimation.resetColor();
			startSegmentAnimation.animate();
		}
	}

	public void resetLineSegment()
	{	
		LeanTween.cancel(gameObject);
		spriteRenderer.color = startColor;
		if (isStartSegment)
		{
			startSegmentAnimation.resetStartPoint();
			startSegmentAnimation.resetColor();
		}
	}

	public void segmentDone()
	{
		// The segment just before the end segment does not flash.
		if(nextSegment != null && !nextSegment.isEndSegment)
		{
			animateColor();
		}

		if (isStartSegment)
		{
			startSegmentAnimation.resetStartPoint();
			startSegmentAnimation.changeColor();
		}
		else if (isEndSegment)
		{
			// Reaching the end segment completes the form.
			form.finishForm();
		}
	}

	void animateColor()
	{
		LeanTween.color(gameObject, Color.white, 0.2f);
		LeanTween.color(gameObject, Utils.HexToColor("21887EFF"), 0.2f).setDelay(0.2f);
	}
}
