/*
 * Runs a timed tracing round in which one of three child forms, shown at a random rotation, is
 * traced from one endpoint to the other. Update moves this trigger object to the pointer while the
 * button is held, and the trigger callbacks follow the trace. Touching an object named Start or
 * End begins it, touching the other endpoint counts a form and swaps in a new one, and leaving any
 * other collider drops it. When the 30-second timer expires, finish turns the count into scores, a
 * podium order and a medal for gameBase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointBehaviour1 : MonoBehaviour
{
    public List<GameObject> forms;
    public CircleCollider2D coll;
    public Text totalTimeText;
    public Text startTimeText;
    public Text numberOfFormsText;
	public Text judgeText01;
    public Text judgeText02;
    public Text judgeText03;
    public GameBase gameBase;

    /// <summary>
    /// True while a trace is under way, begun at startPoint.
    /// </summary>
    bool inForm;

    float startTime = 3f;
    float totalTime = 30f;

    bool started, finished;

    int activeForm = 0;

    int counter;

    Vector3 offset;
    Vector3 posWhenLift;

    GameObject startPoint;

    // Use this for initialization
    void Start ()
    {
        // The index is 0..2, so forms needs at least three entries.
        activeForm = Random.Range(0,3);
        inForm = false;
        counter = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!started)
        {
            startTime -= Time.deltaTime;
            startTimeText.text = Mathf.Ceil(startTime).ToString();
            if(startTime <= 0)
            {   
                started = true;
                startTimeText.gameObject.SetActive(false);
                forms[activeForm].SetActive(true);
                // A random whole-degree rotation from 0 to 359 around z.
                forms[activeForm].transform.rotation = Quaternion.Euler(0,0,Random.Range(0,360));


                SoundFX.setVolume(0.0f, "baseMovement","SFX");
                SoundFX.playSound("baseMovement","SFX");
                SoundFX.setVolume(0.0f, "feet","SFX");
                SoundFX.playSound("feet","SFX");
            }
        }

        if (!finished && started)
        {
            totalTime -= Time.deltaTime;
            totalTimeText.text = Mathf.Ceil(totalTime).ToString();

            if(totalTime <= 0)
            {   
                finish();
            }

            if(Input.GetMouseButtonDown(0))
            {
               Vector3 movePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                movePoint.z = 0;
                transform.position = movePoint;

                // Pressing more than 0.5 units from where the pointer was lifted drops the trace,
                // while touching down near that spot keeps it. Before the first release
                // posWhenLift is the origin.
                if(Vector3.Distance(transform.position, posWhenLift) > 0.5f)
                {
                    inForm = false;
                }
            }
            if(Input.GetMouseButton(0))
            {
                Vector3 movePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                movePoint.z = 0;
                transform.position = movePoint;
            }
            if(Input.GetMouseButtonUp(0))
            {
                posWhenLift = transform.position;
            }
        }
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Start and End are treated alike, so a form may be traced in either direction.
        if(coll.gameObject.name == "Start" || coll.gameObject.name == "End")
        {
            if(!inForm)
            {
                inForm = true;
                startPoint = coll.gameObject;
            }
        }

        // On the same trigger that began the trace, coll equals startPoint, so no form is counted
        // yet.
        if(inForm)
        {
            if(coll.gameObject.name == "Start" || coll.gameObject.name == "End")
            {
                if(coll.gameObject != startPoint)
                {
                    forms[activeForm].SetActive(false);
                    counter++;
                    numberOfFormsText.text = counter.ToString();
                    // May pick the same index again; that form is then shown again with a new
                    // rotation.
                    activeForm = Random.Range(0,3);
                    forms[activeForm].SetActive(true);
                    forms[activeForm].transform.rotation = Quaternion.Euler(0,0,Random.Range(0,360));
                    inForm = false;

                }
            }
        }
        
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // Leaving any collider other than Start or End ends the trace, while moving off an
        // endpoint does not.
        if(inForm && coll.gameObject.name != "Start" && coll.gameObject.name != "End")
        {
            inForm = false;
        }
    }

    void finish()
    {
        SoundFX.setVolume(0.0f, "finalApplaus","SFX");
        SoundFX.playSound("finalApplaus","SFX");
        SoundFX.fadeToVolume(0.38f,2f, "finalApplaus","SFX");

        finished = true;

        // The count passes through Utils.convertRange with the ranges 0..17 and 0..10; the cast
        // truncates and the clamp holds the score within 0..10.
        int cyralia = Mathf.Clamp((int)Utils.convertRange(0, 17, 0, 10, counter), 0,10);
        // Integer Random.Range excludes its upper bound, so each other judge gives cyralia-1 or
        // cyralia, clamped at 0.
        int hein = Mathf.Clamp(Random.Range(cyralia-1,cyralia+1), 0, 10);
        int hinnerk = Mathf.Clamp(Random.Range(cyralia-1,cyralia+1), 0, 10);

        judgeText01.text = cyralia.ToString();
        judgeText02.text = hein.ToString();
        judgeText03.text = hinnerk.ToString();

        LeanTween.moveLocalY(judgeText01.transform.parent.parent.gameObject, judgeText01.transform.parent.parent.localPosition.y+6.2f, 0.3f);
        LeanTween.moveLocalY(judgeText02.transform.parent.parent.gameObject, judgeText02.transform.parent.parent.localPosition.y+6.2f, 0.3f).setDelay(0.2f);
        LeanTween.moveLocalY(judgeText03.transform.parent.parent.gameObject, judgeText03.transform.parent.parent.localPosition.y+6.2f, 0.3f).setDelay(0.2f);

        int totalPoints = cyralia+hein+hinnerk;

        // The rival totals fall in 15..24 and 13..22.
        int rndHein = Random.Range(15, 25);
        int rndHinnerk = Random.Range(13, 23);

        // Each strictly higher rival total moves the player down a place. A total of 12 or less
        // always gives bronze, and 25 or more always gives gold.
        int podiumPosCyralia = 1;
        if(rndHein > totalPoints) podiumPosCyralia++;
        if(rndHinnerk > totalPoints) podiumPosCyralia++;

        string medal = "";
        if(podiumPosCyralia == 1) medal = "GoldMedal";
        else if(podiumPosCyralia == 2) medal = "SilverMedal";
        else  medal = "BronzeMedal";

        gameBase.runningInList.Add("Cyralia");

        if(rndHein > totalPoints) gameBase.runningInList.Insert(0, "Hein");
        else gameBase.runningInList.Add("Hein");
        // Hinnerk is placed relative to Hein and the player.
        if(rndHinnerk > totalPoints && rndHinnerk > rndHein)  gameBase.runningInList.Insert(0, "Hinnerk");
        else if(rndHinnerk > totalPoints && rndHinnerk <= rndHein || rndHinnerk <= totalPoints && rndHinnerk > rndHein)  gameBase.runningInList.Insert(1, "Hinnerk");
        else if(rndHinnerk <= totalPoints && rndHinnerk <= rndHein) gameBase.runningInList.Add("Hinnerk");

        gameBase.cyraliaPosition = podiumPosCyralia;

        Main main = GameObject.Find("Main").GetComponent<Main>();
        main.registerMedal("Sportgymnastik",medal);

        // Invoke looks the method up by name; after 1.5 seconds the judge tweens, which last at
        // most 0.5 seconds, have ended.
        Invoke("preparePodium", 1.5f);
    }

    void preparePodium()
    {
        gameBase.preparePodium();
    }

}
