/*
 * Runs a three-dive high-diving round and turns the dive scores into a medal. startDive pans the
 * camera above the diver. moveInPistol then shows the starting pistol, and enableSwipe unlocks
 * swipe input. Update routes each swipe to the diver by the status string: the first swipe starts
 * the dive and later ones set tricks. setPoints adds each dive's rank (1 best, 3 worst) into
 * result and shows it on the panels. setStatus("landed") then loops back through setNextDive,
 * resetLevel and openBlend to moveInPistol, or calls setPodium after the third landing; diveCount
 * and result carry across dives.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine.UI;
using Com.LuisPedroFonseca.ProCamera2D;

public class HighDiving : MonoBehaviour
{
    public GameBase gameBase;
    public CyraliaHighDiving cyralia;
    public Pistol pistol;

    public bool swipeEnable;
    public List<HighDivingResultPanel> resultPanels;
    public HighDivingResultPanel hand;

    /// <summary>
    /// Screen-space pointer position and time at mouse-down; Update compares them with the release
    /// to classify a swipe.
    /// </summary>
    Vector2 fingerStartPos = Vector2.zero;
    /// <summary>
    /// Phase of the current dive: "start" takes the takeoff swipe, "flying" takes trick swipes, and
    /// any other value makes Update ignore swipes.
    /// </summary>
    string status;
    float fingerStartTime;
    /// <summary>
    /// Swipe thresholds: the release must be more than 50 screen pixels from the press and less
    /// than 1.5 seconds after it, otherwise no direction is set.
    /// </summary>
    float minSwipeDist = 50.0f;
    float maxSwipeTime = 1.5f;
    string swipDirection;
    int diveCount;
    Vector3 pistolPos;
    /// <summary>
    /// Sum of the per-dive ranks; after three dives it ranges from 3 to 9, and setPodium divides it
    /// by 3.
    /// </summary>
    float result;

    // Use this for initialization
    void Start()
    {
        Camera.main.orthographic = true;
        // The pistol's scene position is kept so moveInPistol can put it back before each dive's
        // intro.
        pistolPos = pistol.transform.position;
        pistol.gameObject.SetActive(false);
    }

    public void startDive()
    {
        cyralia.init();
        // ProCamera2D is turned off so it does not fight the tween that moves the camera; the
        // camera changes only its height, to 3.8 units above the diver.
        ProCamera2D p = Camera.main.GetComponent<ProCamera2D>();
        if (p)
        {
            p.enabled = false;
        }
        Vector3 destination = new Vector3(Camera.main.transform.position.x, cyralia.transform.position.y + 3.8f, Camera.main.transform.position.z);
        // moveInPistol runs only when the 2-second pan ends, so the start sequence cannot begin
        // mid-move.
        LeanTween.move(Camera.main.gameObject, destination, 2.0f).setEase(LeanTweenType.easeInOutQuart).setOnComplete(moveInPistol);
    }

    public void closeGame()
    {
        // Only the camera tween is stopped here; the delayed calls scheduled on this object are
        // left as they are.
        LeanTween.cancel(Camera.main.gameObject);
    }

    void moveInPistol()
    {
        pistol.transform.position = pistolPos;
        pistol.gameObject.SetActive(true);
        pistol.moveIn();
        SoundFX.playSound("startBeep", "SFX");
        // Swiping unlocks 2.5 seconds after the beep.
        LeanTween.delayedCall(this.gameObject, 2.5f, enableSwipe);
    }

    void enableSwipe()
    {
        // Status is rearmed to "start" so that the next swipe is read as the takeoff.
        pistol.gameObject.SetActive(false);
        setStatus("start");
        swipeEnable = true;
    }

    public void setStatus(string stat)
    {
        status = stat;
        if (status == "landed")
        {
            // diveCount is checked before it is incremented: landings one and two (count 0 and 1)
            // schedule another dive, and the third (count 2) schedules the podium, each after 3
            // seconds.
            if (diveCount < 2)
            {
                InvokeRepeating("setNextDive", 3.0f, 0f);
            }
            else {
                InvokeRepeating("setPodium", 3.0f, 0.0f);
            }
            diveCount++;
        }
    }

    public void setPodium()
    {
        string medal = "BronzeMedal";
        // Example: ranks 1, 2 and 1 sum to 4, an average of 1.33, which gives gold; 2, 2 and 3 sum
        // to 7, an average of 2.33, silver; 3, 3 and 2 sum to 8, an average of 2.67, bronze.
        float averageRank = result / 3f;
        print(result + " * " + averageRank);
        if (averageRank < 1.5f)
        {
            medal = "GoldMedal";
            // The three names go in finishing order, with Cyralia first for gold, second for
            // silver and last for bronze.
            gameBase.runningInList.Add("Cyralia");
            gameBase.runningInList.Add("Hein");
            gameBase.runningInList.Add("Hinnerk");
        }
        else if ((averageRank >= 1.5f) && (averageRank <= 2.5f))
        {
            medal = "SilverMedal";
            gameBase.runningInList.Add("Hinnerk");
            gameBase.runningInList.Add("Cyralia");
            gameBase.runningInList.Add("Hein");
        }
        else if (averageRank > 2.5f)
        {
            medal = "BronzeMedal";
            gameBase.runningInList.Add("Hein");
            gameBase.runningInList.Add("Hinnerk");
            gameBase.runningInList.Add("Cyralia");
        }
        // Needs a scene object named "Main" with a Main component; the medal is registered before
        // the podium is prepared.
        Main m = GameObject.Find("Main").GetComponent<Main>();
        m.registerMedal("HighDiving", medal);

        gameBase.preparePodium();
    }

    public void setPoints()
    {
        float weightForPerformance = 0.2f;
        float timeSum = cyralia.performancePoints * weightForPerformance;
        float points = (cyralia.startPoints + cyralia.landingPoints) / 2.0f;
        // Example: start 2, landing 3 and performance 5 give points 2.5, timeSum 1 and totalRank
        // 1.75, so rank 2. A higher totalRank means a better dive, the opposite of the rank scale.
        float totalRank = (points + timeSum) / 2.0f;
        float newResult = 1f;
        if (totalRank <= 1.5f)
        {
            newResult = 3;
            SoundFX.playSound("failed", "SFX");
        }
        else if ((totalRank > 1.5f) && (totalRank <= 2.0f))
        {
            newResult = 2;
            SoundFX.playSound("applaus", "SFX");
        }
        else if (totalRank > 2.0f)
        {
            newResult = 1;
            SoundFX.playSound("applaus", "SFX");
        }
        result += newResult;
        foreach (HighDivingResultPanel h in resultPanels)
        {
            h.setLabel(newResult);
        }
        if (newResult == 1)
        {
            // The hand appears only for a top-ranked dive.
            hand.moveIn();
        }        
    }

    public void setNextDive()
    {
        // Pinhole.close gets resetLevel as its callback, so the scene is rebuilt while it is
        // covered.
        Pinhole.close(resetLevel);
    }

    public void resetLevel()
    {
        cyralia.setToStartPosition();
        foreach (HighDivingResultPanel h in resultPanels)
        {
            h.setToStartPosition();
        }
        hand.setToStartPosition();
        Vector3 destination = new Vector3(Camera.main.transform.position.x, cyralia.transform.position.y + 3.8f, Camera.main.transform.position.z);
        // The camera jumps, without a tween, to the same offset that startDive pans to.
        Camera.main.transform.position = destination;
        // openBlend reopens the pinhole half a second later and hands on to moveInPistol, which
        // restarts the intro for the next dive.
        InvokeRepeating("openBlend", 0.5f, 0.0f);
        UI.showPanel();
    }

    public void openBlend()
    {
        Pinhole.open(moveInPistol); 
    }

    void Update()
    {
        if (swipeEnable)
        {
            if (Input.GetMouseButtonDown(0))
            {
                fingerStartTime = Time.time;
                fingerStartPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }

            if (Input.GetMouseButtonUp(0))
            {
                Vector2 fingerEndPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                float gestureTime = Time.time - fingerStartTime;
                float gestureDist = (fingerEndPos - fingerStartPos).magnitude;
                bool directionIdentified = false;
                swipDirection = null;
                
                if ((gestureTime < maxSwipeTime) && (gestureDist > minSwipeDist))
                {
                    Vector2 direction = fingerEndPos - fingerStartPos;
                    Vector2 swipeType = Vector2.zero;

                    // The larger axis wins; equal x and y magnitudes count as vertical because the
                    // test is strict.
                    if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                    {
                        swipeType = Vector2.right * Mathf.Sign(direction.x);
                    }
                    else {
                        swipeType = Vector2.up * Mathf.Sign(direction.y);
                    }
                    if (swipeType.x != 0.0f)
                    {
                        if (swipeType.x > 0.0f)
                        {
                            swipDirection = "right";
                        }
                        else
                        {
                            swipDirection = "left";
                        }
                    }
                    if (swipeType.y != 0.0f)
                    {
                        if (swipeType.y > 0.0f)
                        {
                            swipDirection = "up";
                        }
                        else
                        {
                            swipDirection = "down";
                        }
                    }                       
                }
                // Only a recognised swipe does anything; a short or slow gesture leaves
                // swipDirection null.
                if (swipDirection != null)
                {
                    if (status != "landed")
                    {
                        switch (status)
                        {
                            // The first swipe launches the dive and moves status to "flying", so
                            // every later swipe is a trick until status changes again.
                            case "start":
                                cyralia.startDive(swipDirection);
                                status = "flying";
                                break;
                            case "flying":
                                cyralia.setTricks(swipDirection);
                                break;
                        }
                    }
                }
            }
        }
    }
}
