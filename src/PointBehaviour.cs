/*
 * Runs a timed tracing round: after a three-second countdown it picks a random Sportgym_Form and
 * moves this trigger object to the pointer while the button is held. Sportgym_Form.init sets the
 * first expected segment, OnTriggerEnter2D walks the chain of segments, and leaving the current
 * one makes the form restart. The end segment leads back into finishForm, which counts the form
 * and starts another. When the 30-second timer runs out, finish turns the count into judge scores,
 * a podium order and a medal, then hands over to gameBase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointBehaviour : MonoBehaviour
{
    public List<Sportgym_Form> allForms;
    public CircleCollider2D coll;
    public Text totalTimeText;
    public Text startTimeText;
    public Text numberOfFormsText;
    public Text judgeText01;
    public Text judgeText02;
    public Text judgeText03;
    public GameBase gameBase;
    public GameObject cyralia;
    public AnimationCurve baseMovementY;
    public TrailRenderer trailRenderer;
    public SportGym_ArmMovement armMovement;

    /// <summary>
    /// Starts true so the first Update, still inside the countdown, launches the idle sway exactly
    /// once.
    /// </summary>
    bool inMovement = true;

    /// <summary>
    /// Countdown seconds; Mathf.Ceil shows 3, 2, 1, and the round starts on the frame the value
    /// drops to zero or below.
    /// </summary>
    float startTime = 3f;
    float totalTime = 30f;

    bool started, finished;

    int formCounter = 0;

    float moveArmToYPosition;
    float moveArmToXPosition = 2f;

    Sportgym_Form currentForm;
    SportGym_LineSegment nextSegment, currentSegment;

    public void prepare()
    {
        SoundFX.playSound("startBeep","SFX");
    }

    void Update()
    {
        if (!started)
        {
            startTime -= Time.deltaTime;
            startTimeText.text = Mathf.Ceil(startTime).ToString();
            if(startTime <= 0)
            {   
                started = true;
                startTimeText.gameObject.SetActive(false);

                currentForm = allForms[Random.Range(0,allForms.Count)];
                currentForm.gameObject.SetActive(true);
                currentForm.init(this);
                // Null until the first expected segment is entered, so OnTriggerExit2D does
                // nothing before tracing begins.
                currentSegment = null;

                //start Sound
                SoundFX.setVolume(0.0f, "baseMovement","SFX");
                SoundFX.playSound("baseMovement","SFX");
                SoundFX.setVolume(0.0f, "feet","SFX");
                SoundFX.playSound("feet","SFX");
            }

            if(inMovement)
            {
                inMovement = false;
                moveArmToYPosition = -1f;
                baseArmMovement();
            }
        }

        if (!finished && started)
        {
            totalTime -= Time.deltaTime;
            totalTimeText.text = Mathf.Ceil(totalTime).ToString();
            if(totalTime <= 0)
            {   
                // finish sets finished, so the timer and the input handling below stop from the
                // next frame on.
                finish();
            }


            if(Input.GetMouseButtonDown(0))
            {
                // Presses in the top-left corner are ignored, which needs x at most 10% of the
                // width and y at least 85% of the height. On 1920x1080 a press at (100, 1000) is
                // skipped, since 100 ≤ 192 and 1000 ≥ 918.
                if(Input.mousePosition.x > Screen.width*0.1f || Input.mousePosition.y < Screen.height*0.85f)
                {
                    inMovement = true;
                    // The sway tweens are stopped first so they cannot pull the object back after
                    // it jumps to the pointer.
                    LeanTween.cancel(gameObject);
                    // Clearing before the jump stops the trail from drawing a line from the old
                    // position.
                    trailRenderer.Clear();
                    Vector3 movePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    movePoint.z = 0;
                    transform.position = movePoint;
                }
            }
            if(Input.GetMouseButton(0))
            {
                if(Input.mousePosition.x > Screen.width*0.1f || Input.mousePosition.y < Screen.height*0.85f)
                {
                    LeanTween.cancel(gameObject);
                    Vector3 movePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    movePoint.z = 0;
                    transform.position = movePoint;
                }
            }
            // inMovement is set only by a press outside the corner, so a release without one does
            // not restart the sway.
            if(Input.GetMouseButtonUp(0) && inMovement)
            {
                if(Input.mousePosition.x > Screen.width*0.1f || Input.mousePosition.y < Screen.height*0.85f)
                {
                    inMovement = false;
                    moveArmToYPosition = -1f;
                    moveArmToXPosition = 2f;
                    baseArmMovement();
                }
            }
        }
    }

    public void setNextLineSegment(SportGym_LineSegment segment)
    {
        nextSegment = segment;
    }

    void baseArmMovement()
    {
        // Each tween calls this method again on completion, so the sway runs on until a press
        // cancels it. The y target flips between -1 and +1 around cyralia, and the x offset drifts
        // by 0.8 on each flip. Starting at x offset 2, it goes 1.2, then 2, and so on.
        LeanTween.moveY(gameObject, cyralia.transform.position.y+moveArmToYPosition, 0.5f).setOnComplete(baseArmMovement).setEase(baseMovementY);
        LeanTween.moveX(gameObject, cyralia.transform.position.x-moveArmToXPosition, 0.5f);
        moveArmToYPosition *= -1;
        if(moveArmToYPosition < 0)
        {
            moveArmToXPosition -= 0.8f;
        }
        else
        {
            moveArmToXPosition += 0.8f;
        }

    }

    public void finishForm()
    {
        formCounter++;
        SoundFX.playSound("finishedForm","SFX");
        GameObject lastForm = currentForm.gameObject;
        // Rerolls up to 20 times to avoid repeating the form just finished; with a single form, or
        // bad luck, the same one is used again. The old form was already deactivated by
        // Sportgym_Form.finishForm.
        for (int i = 0; currentForm.gameObject == lastForm && i < 20; i++)
		{
        	currentForm = allForms[Random.Range(0,allForms.Count)];
        }

        currentForm.init(this);
        // Cleared so leaving the last segment of the finished form does not restart the new one.
        currentSegment = null;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Only the collider of the expected next segment counts; segments touched out of order are
        // ignored.
        if(coll.gameObject == nextSegment.gameObject)
        {
            currentSegment = nextSegment;
            // At the last segment the expectation stays on it, since it has no successor.
            if(nextSegment.nextSegment)
            {
                setNextLineSegment(nextSegment.nextSegment);
            }
            // Runs after currentSegment is set; for an end segment it reaches finishForm, which
            // clears currentSegment again.
            currentSegment.segmentDone();
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // Leaving the segment last entered before reaching the next one sends the form back to its
        // start segment.
        if(currentSegment && coll.gameObject == currentSegment.gameObject)
        {
            currentForm.restartForm();
        }
    }

    void finish()
    {
        armMovement.spineAnim.timeScale = 0;

        SoundFX.setVolume(0.0f, "finalApplaus","SFX");
        SoundFX.playSound("finalApplaus","SFX");
        SoundFX.fadeToVolume(0.38f,2f, "finalApplaus","SFX");

        finished = true;

        // The cast truncates and the clamp keeps the score inside 0..10.
        int cyralia = Mathf.Clamp((int)Utils.convertRange(0, 8, 2, 10, formCounter), 0,10);
        // Random.Range on ints excludes the upper bound, so the other judges give cyralia-1 or
        // cyralia. They never give more.
        int hein = Mathf.Clamp(Random.Range(cyralia-1,cyralia+1), 0, 10);
        int hinnerk = Mathf.Clamp(Random.Range(cyralia-1,cyralia+1), 0, 10);

        judgeText01.text = cyralia.ToString();
        judgeText02.text = hein.ToString();
        judgeText03.text = hinnerk.ToString();

        // Each judge panel, two parents above its text, rises 6.2 local units in 0.3 seconds; the
        // second and third start after 0.2 seconds.
        LeanTween.moveLocalY(judgeText01.transform.parent.parent.gameObject, judgeText01.transform.parent.parent.localPosition.y+6.2f, 0.3f);
        LeanTween.moveLocalY(judgeText02.transform.parent.parent.gameObject, judgeText02.transform.parent.parent.localPosition.y+6.2f, 0.3f).setDelay(0.2f);
        LeanTween.moveLocalY(judgeText03.transform.parent.parent.gameObject, judgeText03.transform.parent.parent.localPosition.y+6.2f, 0.3f).setDelay(0.2f);

        // The total ranges from 0 to 30.
        int totalPoints = cyralia+hein+hinnerk;

        // Integer ranges exclude the upper bound, so the rival totals are 15..24 and 13..22.
        int rndHein = Random.Range(15, 25);
        int rndHinnerk = Random.Range(13, 23);

        // Each rival with a strictly higher total pushes the player down one place, and ties stay
        // with the player. A total of 20 against 22 and 18 gives place 2, silver.
        int podiumPosCyralia = 1;
        if(rndHein > totalPoints) podiumPosCyralia++;
        if(rndHinnerk > totalPoints) podiumPosCyralia++;

        string medal = "";
        if(podiumPosCyralia == 1) medal = "GoldMedal";
        else if(podiumPosCyralia == 2) medal = "SilverMedal";
        else  medal = "BronzeMedal";

        // Order is built by inserting ahead of or behind "Cyralia".
        gameBase.runningInList.Add("Cyralia");

        // Continuing the example: Hein at 22 goes ahead, giving [Hein, Cyralia], and Hinnerk at
        // 18, below both, is appended, giving [Hein, Cyralia, Hinnerk].
        if(rndHein > totalPoints) gameBase.runningInList.Insert(0, "Hein");
        else gameBase.runningInList.Add("Hein");
        if(rndHinnerk > totalPoints && rndHinnerk > rndHein)  gameBase.runningInList.Insert(0, "Hinnerk");
        else if(rndHinnerk > totalPoints && rndHinnerk <= rndHein || rndHinnerk <= totalPoints && rndHinnerk > rndHein)  gameBase.runningInList.Insert(1, "Hinnerk");
        else if(rndHinnerk <= totalPoints && rndHinnerk <= rndHein) gameBase.runningInList.Add("Hinnerk");

        gameBase.cyraliaPosition = podiumPosCyralia;

        // Needs an object named Main that carries a Main component in the scene.
        Main main = GameObject.Find("Main").GetComponent<Main>();
        main.registerMedal("Sportgymnastik",medal);

        // Invoke finds the method by its name, so the string must match preparePodium. The judge
        // panel tweens last at most 0.5 seconds, so they have ended by then.
        Invoke("preparePodium", 1.5f);
    }

    void preparePodium()
    {
        gameBase.preparePodium();
    }

}
