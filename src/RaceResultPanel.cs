/*
 * Times a three-racer race and reveals the standings. setStartTime must run first, because it
 * resets the finish counter, creates the times list and records the start. Each setEndTime call
 * stores the named racer's elapsed time and writes it to that racer's label. The third call sorts
 * the times into places 1 to 3, writes the places and slides each display in, ordered by place.
 */
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;

public class RaceResultPanel : MonoBehaviour
{
	public Text resultLabelCyralia;
	public Text resultLabelHein;
	public Text resultLabelHinnerk;
	public Text positionCyralia;
	public Text positionHein;
	public Text positionHinnerk;
	public CanvasGroup displayCyralia;
	public CanvasGroup displayHein;
	public CanvasGroup displayHinnerk;
	float startTime;
	int counter;
	float timeCyralia;
	float timeHein;
	float timeHinnerk;

	bool count = false;
	System.Collections.Generic.List<float> times;

	// Use this for initialization
	void Start ()
	{
		hideDisplays ();
	}

	public void hideDisplays ()
	{
		displayCyralia.alpha = 0;
		displayHein.alpha = 0;
		displayHinnerk.alpha = 0;
	}

	public void setStartTime ()
	{
		counter = 0;
		times = new System.Collections.Generic.List<float> ();
		startTime = Time.time;
	}

	/// <summary>
	/// Names are compared exactly and case-sensitively, and any other name adds no time but still
	/// counts toward the three finishes.
	/// </summary>
	public void setEndTime (string itemName)
	{
		if (itemName == "Cyralia") {
			timeCyralia = Time.time - startTime;
			times.Add (timeCyralia);
			convertTimeToString (timeCyralia.ToString ("F2", CultureInfo.InvariantCulture), resultLabelCyralia);

		} else if (itemName == "Hein") {
			timeHein = Time.time - startTime;
			times.Add (timeHein);
			convertTimeToString (timeHein.ToString ("F2", CultureInfo.InvariantCulture), resultLabelHein);

		} else if (itemName == "Hinnerk") {
			timeHinnerk = Time.time - startTime;
			times.Add (timeHinnerk);
			convertTimeToString (timeHinnerk.ToString ("F2", CultureInfo.InvariantCulture), resultLabelHinnerk);
		}

		counter++;

		if (counter == 3) {
			times.Sort ();		
			float rankCyralia = 0;
			float rankHein = 0;
			float rankHinnerk = 0;
			int j = 0;
			// Matching each racer's own time against the sorted list makes j the 1-based place.
			// With equal times, both racers match twice and keep the later place: with Cyralia
			// 10.00 and Hein and Hinnerk both 12.30, the two tied racers both get 3.
			foreach (float f in times) {		
				j++;
				if (f == timeCyralia) {
					positionCyralia.text = j + ".";
					rankCyralia = j;
				}
				if (f == timeHein) {
					positionHein.text = j + ".";
					rankHein = j;
				}
				if (f == timeHinnerk) {
					positionHinnerk.text = j + ".";
					rankHinnerk = j;
				}
			}

			float speed = 0.3f;
			float beginX;

			// Each display fades in over 0.1 s and, after jumping 250 units left of its x, slides
			// back over 0.3 s. Both motions wait rank / 4 seconds, so first place appears at 0.25
			// s, second at 0.5 s and third at 0.75 s.
			LeanTween.alphaCanvas (displayCyralia, 1, speed / 3f).setDelay (rankCyralia / 4f);
			beginX = displayCyralia.transform.localPosition.x;
			LeanTween.moveLocalX (displayCyralia.gameObject, beginX - 250, 0);
			LeanTween.moveLocalX (displayCyralia.gameObject, beginX, speed).setEase (LeanTweenType.easeInOutQuint).setDelay (rankCyralia / 4f);

			LeanTween.alphaCanvas (displayHein, 1, speed / 3f).setDelay (rankHein / 4f);
			beginX = displayHein.transform.localPosition.x;
			LeanTween.moveLocalX (displayHein.gameObject, beginX - 250, 0);
			LeanTween.moveLocalX (displayHein.gameObject, beginX, speed).setEase (LeanTweenType.easeInOutQuint).setDelay (rankHein / 4f);

			LeanTween.alphaCanvas (displayHinnerk, 1, speed / 3f).setDelay (rankHinnerk / 4f);
			beginX = displayHinnerk.transform.localPosition.x;
			LeanTween.moveLocalX (displayHinnerk.gameObject, beginX - 250, 0);
			LeanTween.moveLocalX (displayHinnerk.gameObject, beginX, speed).setEase (LeanTweenType.easeInOutQuint).setDelay (rankHinnerk / 4f);

		}

	}

	/// <summary>
	/// Expects an invariant "F2" string such as "75.40"; integer division gives min = 1, secs = 15,
	/// label "1:15:40"; under a minute "15:40".
	/// </summary>
	void convertTimeToString (string timeString, Text label)
	{

		string[] parts = timeString.Split (char.Parse ("."));
		int seconds = int.Parse (parts [0]);
		float i = seconds / 60;
		int min = (int)i; 
		string mins = min.ToString ();
		if (min < 10)
			mins = min.ToString ();
		int secs = seconds - (60 * min);
		string sec = secs.ToString ();
		// Seconds are zero-padded only when minutes precede them: "5.07" gives "5:07", while
		// "65.07" gives "1:05:07".
		if (secs < 10)
			sec = secs.ToString ();
		// Whole minutes, if any, go in front of the seconds within the minute.
		label.text = (min > 0 ? mins + ":" + secs.ToString ("00") : sec) + ":" + parts [1];
	}
}
