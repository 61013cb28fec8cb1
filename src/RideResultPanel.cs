/*
 * Shows crash counts for three riders, where only Cyralia's count comes from play. Start hides the
 * displays and draws random counts for Hein and Hinnerk. countCrashes records Cyralia's count with
 * a pulse and works out her place. fadeInResults reveals all three displays together.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RideResultPanel : MonoBehaviour
{
	public Text resultLabelCyralia;
	public Text resultLabelHein;
	public Text resultLabelHinnerk;
	public CanvasGroup displayCyralia;
	public CanvasGroup displayHein;
	public CanvasGroup displayHinnerk;
	float timeCyralia;
	float timeHein;
	float timeHinnerk;

	public int resultCyralia;
	public int resultHein;
	public int resultHinnerk;
	public int cyraliaPosition;

	bool count = false;
	System.Collections.Generic.List<float> times;

	// Use this for initialization
	void Start ()
	{
		hideDisplays ();
		cyraliaPosition = 1;
		// With int arguments, Range excludes the upper bound, giving 1 to 9. A tie raises Hinnerk
		// by one, so his count can reach 10, and the two opponents never share a count.
		resultHein = UnityEngine.Random.Range (1, 10);
		resultHinnerk = UnityEngine.Random.Range (1, 10);
		if (resultHinnerk == resultHein)
			resultHinnerk = resultHein + 1;
		resultLabelHein.text = resultHein.ToString ();
		resultLabelHinnerk.text = resultHinnerk.ToString ();
	}

	public void hideDisplays ()
	{
		displayCyralia.alpha = 0;
		displayHein.alpha = 0;
		displayHinnerk.alpha = 0;
	}

	public void fadeInResults ()
	{
		LeanTween.alphaCanvas (displayCyralia, 1, 0.4f).setDelay (0.4f);
		LeanTween.alphaCanvas (displayHein, 1, 0.4f).setDelay (0.4f);
		LeanTween.alphaCanvas (displayHinnerk, 1, 0.4f).setDelay (0.4f);
	}

	public void countCrashes (int chrashCount)
	{
		resultCyralia = chrashCount;
		resultLabelCyralia.text = resultCyralia.ToString ();


		// Cancelling first stops repeated calls from stacking scale tweens. Each pulse grows for
		// 0.3 s, then shrinks back to 1 for 0.3 s.
		LeanTween.cancel (resultLabelCyralia.transform.parent.gameObject);
		LeanTween.cancel (displayCyralia.gameObject);



		LeanTween.scale (resultLabelCyralia.transform.parent.gameObject, new Vector3 (1.8f, 1.8f, 1.8f), 0.3f).setOnComplete (() =>
		{
			LeanTween.scale (resultLabelCyralia.transform.parent.gameObject, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (() =>
			{
				LeanTween.cancel (resultLabelCyralia.transform.parent.gameObject);
			});
		});
		LeanTween.scale (displayCyralia.gameObject, new Vector3 (1.1f, 1.1f, 1.1f), 0.3f).setOnComplete (() =>
		{
			LeanTween.scale (displayCyralia.gameObject, new Vector3 (1f, 1f, 1f), 0.3f).setOnComplete (() =>
			{
				LeanTween.cancel (displayCyralia.gameObject);
			});
		});




		// Fewer or equal crashes rank higher: with Hein 3 and Hinnerk 6, 4 crashes gives place 2
		// and 7 gives 3. This code only raises the place, and only Start sets it back to 1.
		if (resultCyralia > resultHein && resultCyralia <= resultHinnerk)
			cyraliaPosition = 2;
		if (resultCyralia > resultHinnerk && resultCyralia <= resultHein)
			cyraliaPosition = 2;
		if (resultCyralia > resultHinnerk && resultCyralia > resultHein)
			cyraliaPosition = 3;

	}
}
