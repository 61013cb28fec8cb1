/*
 * Pulses a sprite by repeatedly scaling it toward 1.3 times its current size along scalingCurve,
 * and can tint it. The reset methods cancel every LeanTween on the object and restore the scale or
 * colour captured in Awake.
 */
using UnityEngine;

public class Sportgym_StartSegmentAnimation : MonoBehaviour {

	public AnimationCurve scalingCurve;
	
	private Vector3 startScale;
	private SpriteRenderer spriteRenderer;
	private Color startColor;
	
	void Awake ()
	{
		startScale = transform.localScale;
		spriteRenderer = GetComponent <SpriteRenderer> ();
		startColor = spriteRenderer.color;
	}
	
	public void animate()
	{
		// Each cycle restarts itself from its onComplete callback, so the pulse runs until
		// resetStartPoint or resetColor cancels it.
		LeanTween.scale(gameObject, new Vector3(transform.localScale.x + transform.localScale.x * 0.3f, transform.localScale.y + transform.localScale.y * 0.3f, transform.localScale.z + transform.localScale.z *0.3f), 1f).setEase(scalingCurve).setOnComplete(animate);
		
	}
	
	public void resetStartPoint ()
	{
		LeanTween.cancel(gameObject);
		transform.localScale = startScale;
	}
	
	public void changeColor ()
	{
		LeanTween.color (gameObject, Utils.HexToColor ("1F7F75FF"), 0.2f).setDelay (0.2f);
	}
	
	public void resetColor ()
	{
		LeanTween.cancel(gameObject);
		spriteRenderer.color = startColor;
	}
	
}
