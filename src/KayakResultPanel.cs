/*
 * Runs the kayak stopwatch, penalties and gate lights, and draws two random rival times to race
 * against. The kayak starts and stops the count and reports each gate. While counting, Update
 * refreshes currentTime every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class KayakResultPanel : MonoBehaviour
{
    public Text resultLabel;
    public Text resultLabelHein;
    public Text resultLabelHinnerk;
    public Text positionHein;
    public Text positionHinnerk;
    public Image green;
    public Image red;

    private int currentMinutes;
    private int currentSeconds;
    /// <summary>
    /// Seconds added to the elapsed time, 30 for each missed gate.
    /// </summary>
    private int penalty;
    float startTime;
    public int currentTime;
    public int heinTime;
    public int hinnerkTime;
    bool count;

    // Use this for initialization
    void Start()
    {
        resultLabel.text = "00:00";
        // Integer Range excludes its top value, so rival times run from 40 to 149 seconds.
        heinTime = Random.Range(40, 150);
        resultLabelHein.text = heinTime.ToString();
        hinnerkTime = Random.Range(40, 150);
        while (hinnerkTime == heinTime) {
            // Rivals never tie; a clash draws Hinnerk's time again.
            hinnerkTime = Random.Range(40, 150);
        }
        convertTimeToString(heinTime, resultLabelHein);
        convertTimeToString(hinnerkTime, resultLabelHinnerk);
        // The faster rival gets position 1.
        if (heinTime <= hinnerkTime)
        {
            positionHein.text = "1";
            positionHinnerk.text = "2";
        }
        else {
            positionHein.text = "2";
            positionHinnerk.text = "1";
        }
    }

    public void startStopWatch()
    {
        startTime = Time.time;
        count = true;
    }

    public void setResult(bool success)
    {
        if (success)
        {
            green.color = new Color32(0, 255, 0, 255);
            SoundFX.playSound("beep", "SFX");
        }
        else
        {
            // The lights go to full alpha as feedback and return to a faint alpha after a second.
            penalty = penalty + 30;
            red.color = new Color32(255, 0, 0, 255);
            SoundFX.playSound("error", "SFX");
        }
        LeanTween.delayedCall(this.gameObject, 1.0f, resetLights);
    }

    public void stopCount()
    {
        count = false;
    }

    public void resetLights()
    {
        green.color = new Color32(0, 255, 0, 30);
        red.color = new Color32(255, 0, 0, 30);
    }

    public void updateStopWatch()
    {
        float time = Time.time - startTime;
        string seconds = (time).ToString("F0");
        // "F0" rounds the elapsed seconds before parsing: 12.6 seconds becomes 13, and one missed
        // gate makes it 43.
        currentTime = int.Parse(seconds) + penalty;
        convertTimeToString(currentTime, resultLabel);
    }

    void convertTimeToString(int time, Text label)
    {
        // time / 60 is integer division before it becomes a float, so it already holds whole
        // minutes: 95 gives 1 minute and 35 seconds, shown as "01:35".
        float timeF = time / 60;
        int wholeMinutes = (int)timeF;
        string minutes = wholeMinutes.ToString();
        if (wholeMinutes < 10)
        {
            minutes = "0" + wholeMinutes.ToString();
        }
        int restSeconds = time - (60 * wholeMinutes);
        string seconds = restSeconds.ToString();
        if (restSeconds < 10)
        {
            seconds = "0" + restSeconds.ToString();
        }
        label.text = minutes + ":" + seconds;
    }

    void Update()
    {
        if (count)
        {
            updateStopWatch();
        }
        
    }
}
