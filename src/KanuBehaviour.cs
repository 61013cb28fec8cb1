/*
 * Runs the player's canoe race against two OpponentKanuBehaviour boats and turns the finishing
 * times into a ranking, a medal and result panels. prepare detaches the camera from ProCamera2D
 * and cues the get-set animations. startGame then sets started here and on both opponents, and
 * from then on each tap adds a forward force that grows with the pause since the previous tap.
 * finishCounter is shared: each boat calls countFinish when its sprite's right edge passes the
 * goal. The third call triggers finishEnd, which ranks the three totalTime values, fills
 * GameBase.runningInList and cyraliaPosition, registers the medal and schedules the podium.
 */
using UnityEngine;
using Spine.Unity;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.UI;

public class KanuBehaviour : MonoBehaviour {
    public GameObject goal;
    public GameObject kanuSprite;

    public OpponentKanuBehaviour Hinnerk;
    public OpponentKanuBehaviour Hein;
    public GameBase gameBase;

    public AnimationCurve rotateCurve;

    public SkeletonAnimation animCyralia;

    [HideInInspector]
    public int finishCounter = 0;

    public RectTransform endPanelCyralia;
    public RectTransform endPanelHinnerk;
    public RectTransform endPanelHein;

    /// <summary>
    /// Seconds since the last stroke; starting at 1 gives the very first tap full force.
    /// </summary>
    private float time = 1f;
    private float startTime = 3f;
    /// <summary>
    /// Race time, counted only between startGame and finish; finishEnd compares it with each
    /// opponent's totalTime.
    /// </summary>
    private float totalTime = 0;

    private float offset;

    private float goalPos;
    private float extentX;

    private bool started = false;
    private bool finished = false;

    private bool playSound;

    private Rigidbody2D body;

    private Vector3 camOffset;

    void Start () {
        body = GetComponent<Rigidbody2D>();
        // Half-width of the sprite, added to its x so the finish test uses the front edge rather
        // than the centre.
        extentX = kanuSprite.GetComponent<SpriteRenderer>().bounds.extents.x;
        goalPos = goal.transform.position.x;
    }

    public void prepare()
    {
        if (ProCamera2D.Instance)
        {
            ProCamera2D.Instance.enabled = false;
        }

        // Keeps the current camera-to-boat offset so FixedUpdate can follow the boat without
        // ProCamera2D.
        camOffset = Camera.main.transform.position - transform.position;
        Camera.main.transform.position = transform.position + camOffset;
        LeanTween.delayedCall(0.6f, startPrepareAnim);
    }

    private void startPrepareAnim()
    {
        animCyralia.state.SetAnimation(0, "kanu_01_get_set", false);
        Hinnerk.startPrepareAnim();
        Hein.startPrepareAnim();
    }

    public void startGame()
    {
        // Should follow prepare, since FixedUpdate places the camera using the camOffset captured
        // there.
        this.started = true;

        Hein.started = true;
        Hinnerk.started = true;
    }

	// Update is called once per frame
	void Update () {
	    if (!this.finished 
            && this.started)
        {
            time += Time.deltaTime;
            totalTime += Time.deltaTime;

            if (Input.GetMouseButtonDown(0))
            {
                // Taps that are both in the left 10% of the screen width and in the top 15% of its
                // height are ignored.
                if (Input.mousePosition.x > Screen.width * 0.1f || Input.mousePosition.y < Screen.height * 0.85f)
                {
                    // Force grows with the square of the pause, capped at one second: a tap 0.5 s
                    // after the previous one gives 0.25 × 150 = 37.5, and a pause of 1 s or more
                    // gives 150.
                    offset = Mathf.Pow(Mathf.Clamp(time, 0f, 1f), 2f);
                    body.AddRelativeForce(new Vector2(offset * 150f, 0f));
                    reset();
                    animCyralia.timeScale = 1.1f;
                    animCyralia.state.SetAnimation(0, "kanu_02_row", false);
                    playSound = true;

                    
                }
            }

            // The hit sound waits until the row animation has run 0.2 s, and playSound limits it
            // to once per stroke.
            if (animCyralia.state.GetCurrent (0).TrackTime > 0.2f && playSound)
            {
                SoundFX.playSound("kanuHit", "SFX");

                playSound = false;
                
            }

            if (kanuSprite.transform.position.x + extentX > goalPos)
            {
                finish();
            }
        }
	}

    void FixedUpdate()
    {
        if (!this.finished 
            && this.started)
        {
            // The camera follows in FixedUpdate, in step with the physics that moves the body.
            Camera.main.transform.position = transform.position + camOffset;
        }
    }

    private void reset()
    {
        time = 0;
    }

    private void finish()
    {
        finished = true;

        // finishCounter is read before this boat counts itself, so 0 means no boat has finished
        // yet and this one won.
        if (finishCounter == 0)
        {
            animCyralia.timeScale = 1f;
            animCyralia.state.SetAnimation(0, "kanu_04_winning", true);
        }
        else
        {
            animCyralia.timeScale = 1f;
            animCyralia.state.SetAnimation(0, "kanu_03_lose", true);
        }

        countFinish();
    }

    /// <summary>
    /// Called once by each of the three boats; only the third call ends the race.
    /// </summary>
    public void countFinish()
    {
        finishCounter++;
        if (finishCounter == 3)
        {
            finishEnd();
        }
    }

    private void finishEnd()
    {
        // Times are negated, so a larger result means a faster boat.
        float  resultCyralia = (-this.totalTime);
        float resultHinnerk = (-this.Hinnerk.totalTime);
        float resultHein = (-this.Hein.totalTime);

        tweenInEndPanels(resultCyralia, resultHinnerk, resultHein);

        // Position is 1 plus the number of opponents with a strictly faster time, so ties go to
        // the player. Example: player 20 s, Hinnerk 18 s, Hein 22 s gives -20 < -18 only, so
        // position 2 and a silver medal.
        int position = 1;

        if (resultCyralia < resultHinnerk)
        {
            position += 1;
        }
        if (resultCyralia < resultHein)
        {
            position += 1;
        }
        string medal;

        if (position == 1)
        {
            medal = "GoldMedal";
        }
        else if (position == 2)
        {
            medal = "SilverMedal";
        }
        else
        {
            medal = "BronzeMedal";
        }

        // The list is built fastest first. Hein goes before or after the player, and Hinnerk is
        // then inserted at 0, 1 or the end, behind any boat with an equal time.
        gameBase.runningInList.Add ("Cyralia");

        if (resultHein > resultCyralia)
        {
            gameBase.runningInList.Insert(0, "Hein");
        }
        else
        {
            gameBase.runningInList.Add ("Hein");
        }

        if (resultHinnerk > resultCyralia && resultHinnerk > resultHein)
        {
            gameBase.runningInList.Insert(0, "Hinnerk");
        }
        else if (resultHinnerk > resultCyralia && resultHinnerk <= resultHein ||
           resultHinnerk <= resultCyralia && resultHinnerk > resultHein)
        {
            gameBase.runningInList.Insert(1, "Hinnerk");
        }
        else if (resultHinnerk <= resultCyralia && resultHinnerk <= resultHein)
        {
            gameBase.runningInList.Add("Hinnerk");
        }

        this.gameBase.cyraliaPosition = position;

        // Needs an active object named exactly Main that carries a Main component.
        Main main = GameObject.Find("Main").GetComponent<Main>();

        main.registerMedal("Kanu", medal);

        // Invoke finds the method by its name string, so renaming preparePodium would silently
        // skip the podium step.
        Invoke("preparePodium", 3f);
    }

    public void tweenInEndPanels(float result, float resultHinnerk, float resultHein)
    {
        // Equal results rank as the list does: the player first, then Hein, then Hinnerk.
        if (result >= resultHinnerk && result >= resultHein)
        {
            tweenEndPanel(endPanelCyralia, 1, this.totalTime);
            if (resultHinnerk > resultHein)
            {
                tweenEndPanel(endPanelHinnerk, 2, this.Hinnerk.totalTime);
                tweenEndPanel(endPanelHein, 3, this.Hein.totalTime);
            }
            else
            {
                tweenEndPanel(endPanelHinnerk, 3, this.Hinnerk.totalTime);
                tweenEndPanel(endPanelHein, 2, this.Hein.totalTime);
            }
        }
        else if (resultHinnerk > result && resultHinnerk > resultHein)
        {
            tweenEndPanel(endPanelHinnerk, 1, this.Hinnerk.totalTime);
            if (result >= resultHein)
            {
                tweenEndPanel(endPanelCyralia, 2, this.totalTime);
                tweenEndPanel(endPanelHein, 3, this.Hein.totalTime);

            }
            else
            {
                tweenEndPanel(endPanelCyralia, 3, this.totalTime);
                tweenEndPanel(endPanelHein, 2, this.Hein.totalTime);
            }
        }
        else if (resultHein > result && resultHein >= resultHinnerk)
        {
            tweenEndPanel(endPanelHein, 1, this.Hein.totalTime);
            if (result >= resultHinnerk)
            {
                tweenEndPanel(endPanelCyralia, 2, this.totalTime);
                tweenEndPanel(endPanelHinnerk, 3, this.Hinnerk.totalTime);
            }
            else
            {
                tweenEndPanel(endPanelCyralia, 3, this.totalTime);
                tweenEndPanel(endPanelHinnerk, 2, this.Hinnerk.totalTime);
            }
        }
    }

    private void tweenEndPanel(RectTransform endPanel, int position, float _time)
    {
        endPanel.transform.Find("position").GetComponent<Text> ().text = position + ".";

        // Shown as seconds and hundredths: 12.34 becomes 12 and 34, displayed as 12:34.
        endPanel.transform.Find("result").GetComponent<Text> ().text = Mathf.Floor(_time).ToString("00") + ":" + ((_time % 1) * 100).ToString("00");

        // Each panel starts at a fixed offset left of the camera and slides in. Its delay is 0.2 s
        // per place, so first place arrives first.
        endPanel.gameObject.transform.position = new Vector3(Camera.main.transform.position.x - 14.47f, endPanel.gameObject.transform.position.y, endPanel.gameObject.transform.position.z);

        LeanTween.moveX(endPanel.gameObject, Camera.main.transform.position.x - 4.5f, 0.3f).setDelay(position * 0.2f).setEase(LeanTweenType.easeOutCubic);
    }

    private void preparePodium()
    {
        this.gameBase.preparePodium();

    }
}
