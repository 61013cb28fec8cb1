/*
 * Runs the long-jump round of three attempts. A tap starts the run-up tween, and a second tap
 * inside the jump zone launches a jump whose length and air time were set by the last zone trigger
 * entered. Leaving the zone without tapping plays a random foul. Update watches air time to freeze
 * and resume the jump animation. Once air time exceeds jumpTime, it records the best legal
 * distance from the mark and either resets for another try or calls finish. prepare must run
 * before the run starts, because the camera follow in Update uses the offset it captures.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Com.LuisPedroFonseca.ProCamera2D;
using System;

public class Weitsprung : MonoBehaviour
{
    public GameObject heinDistancePrefab;
    public GameObject hinnerkDistancePrefab;
    public GameObject jumpPoint;
    public GameObject shadow;

    public AnimationCurve runCurve;
    public AnimationCurve jumpCurveX;
    public AnimationCurve jumpCurveY;
    public AnimationCurve jumpCurveWrong01;
    public AnimationCurve jumpCurveWrong02;
    public AnimationCurve jumpCurveWrong03;

    public GameBase gameBase;

    private bool started;
    /// <summary>
    /// Also set on a foul, so the tap-to-jump and zone checks stop once either a jump or a foul
    /// happens.
    /// </summary>
    private bool jumped;
    private bool canJump;
    private bool finished;
    /// <summary>
    /// Set on a foul; that attempt then counts for no distance.
    /// </summary>
    private bool toofar;

    private GameObject mark;
    private int jumpZone;

    private float jumpTime;
    private float currentJumpDistance;
    /// <summary>
    /// Best legal distance from the mark over all attempts. It stays 0 if every attempt is a foul.
    /// </summary>
    private float jumpDist;

    private float[] times;
    private float[] jumpLengths;
    private float airTime;
    private float hinnerkDist;
    private float heinDist;

    /// <summary>
    /// Lets the landing block run once per attempt; resetParameters sets it again.
    /// </summary>
    private bool startNextJump = true;

    private SkeletonAnimation anim;
    private Vector3 camOffset;
    private Vector3 camStartPos;
    private Vector3 cyraliaStartPos;
    private int jumpCount = 0;
    private int jumpNumber = 0;
    private string currentAnimation;

    private GameObject hinnerk;
    private GameObject hein;

    // Use this for initialization
    void Start()
    {
        started = false;
        jumped = false;
        canJump = false;
        toofar = false;
        finished = false;

        mark = GameObject.Find("Mark");
        jumpZone = 0;

        jumpTime = 0;
        // Zones pair with these arrays by index. Entry 0 (zone01 and the jump zone itself) gives
        // the longest jump, 15 units over 1.6 seconds; entry 2 (zone03) gives the shortest, 11
        // over 1.2.
        times = new float[] { 1.6f, 1.4f, 1.2f };
        jumpLengths = new float[] { 15f, 13f, 11f };
        airTime = 0;

        hinnerkDist = UnityEngine.Random.Range(8.5f, 14f);
        heinDist = UnityEngine.Random.Range(8.5f, 14f);
        // Keeps the rival marks at least two units apart. For example, Hein 10 and Hinnerk 11
        // gives Hinnerk 8.
        if (Mathf.Abs(hinnerkDist - heinDist) < 2)
        {
            hinnerkDist = heinDist - 2;
        }

        hinnerk = Instantiate(hinnerkDistancePrefab);
        hinnerk.transform.position = new Vector3(mark.transform.position.x + hinnerkDist, hinnerk.transform.position.y, 0);
        hinnerk.transform.parent = transform.parent;

        hein = Instantiate(heinDistancePrefab);
        hein.transform.position = new Vector3(mark.transform.position.x + heinDist, hein.transform.position.y, 0);
        hein.transform.parent = transform.parent;

        anim = transform.GetChild(0).GetComponent<SkeletonAnimation>();
        // Spine events from the clips play the matching landing sounds through OnEvent.
        anim.state.Event += OnEvent;

    }

    public void prepare()
    {
        camOffset = Camera.main.transform.position - transform.position;
        camStartPos = Camera.main.transform.position;
        cyraliaStartPos = transform.position;
        // ProCamera2D is disabled because Update and resetGame move the camera themselves.
        Camera.main.GetComponent<ProCamera2D>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        shadow.transform.position = new Vector3(transform.position.x, shadow.transform.position.y, shadow.transform.position.z);

        if (Input.GetMouseButtonDown(0) && !started)
        {
            // Taps in the top fifth of the screen are ignored, since mouse y runs up from the
            // bottom.
            if (Input.mousePosition.y < Screen.height * 0.8f)
            {
                started = true;

                anim.state.SetAnimation(0, "longjump_02_running", true);

                SoundFX.playSound("cyraliaStartRunning", "SFX");
                // The run-up aims three units past jumpPoint over 3 seconds; the triggers it
                // passes set the jump values.
                LeanTween.moveX(gameObject, jumpPoint.transform.position.x + 3, 3).setEase(runCurve);
            }
        }

        if (Input.GetMouseButtonDown(0) && canJump && !jumped && !toofar)
        {
            if (Input.mousePosition.y < Screen.height * 0.8f)
            {
                // Cancelling the run-up tween hands x over to the jump tweens. x and y use
                // separate curves, jumpCurveX and jumpCurveY, to shape the arc.
                LeanTween.cancel(gameObject);
                LeanTween.moveX(gameObject, transform.position.x + currentJumpDistance, jumpTime).setEase(jumpCurveX);
                LeanTween.moveY(gameObject, transform.position.y + 1.5f, jumpTime).setEase(jumpCurveY);
                airTime = 0;

                anim.timeScale = 1f;

                anim.state.SetAnimation(0, "longjump_03_jump_right", false);
                currentAnimation = "longjump_03_jump_right";

                SoundFX.stopSound("cyraliaStartRunning", "SFX");
                SoundFX.playSound("cyraliaStartJump", "SFX");
                SoundFX.playSound("applauseAfterJump", "SFX");
                jumped = true;
            }
        }

        if (jumped && !finished)
        {
            airTime += Time.deltaTime;
            if (!toofar)
            {
                // The jump clip holds its pose after 0.4 s in the air and resumes for the last 0.9
                // s. With a 1.6 s jump, for example, it is frozen from 0.4 s to 0.7 s.
                if (airTime > 0.4f)
                {
                    anim.timeScale = 0;
                }

                if (jumpTime - airTime < 0.9f)
                {
                    anim.timeScale = 1;
                }
            }
        }

        if (jumped && airTime > jumpTime && !finished && startNextJump)
        {
            jumpCount += 1;
            startNextJump = false;

            // finished stops the air-time and camera-follow blocks until resetParameters clears
            // it.
            finished = true;
            if (transform.position.x - mark.transform.position.x > jumpDist && !toofar)
            {
                jumpDist = transform.position.x - mark.transform.position.x;
            }
            else if (jumpCount >= 3 && !toofar)
            {
                if(transform.position.x - mark.transform.position.x > 0)
                {
                    SoundFX.setVolume(0, "finalApplaus", "SFX");
                    SoundFX.playSound("finalApplaus", "SFX");
                    SoundFX.fadeToVolume(0.38f, 2f, "finalApplaus", "SFX");
                }
            }

            if (jumpCount < 3)
            {
                resetGame();
            }
            else
            {
                finish();
            }
        }

        if (started && !finished)
        {
            Camera.main.transform.position = new Vector3(transform.position.x + camOffset.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        }
    }

    void resetGame()
    {
        // The camera starts back after 0.75 s and takes 1.5 s. The flags are cleared only when it
        // arrives, so no new run can start during the return.
        LeanTween.move(Camera.main.gameObject, camStartPos, 1.5f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(resetParameters).setDelay(0.75f);
        // A zero-length move with a delay teleports Cyralia back once the camera has started its
        // return.
        LeanTween.move(gameObject, cyraliaStartPos, 0).setDelay(1.75f);
        LeanTween.delayedCall(1.5f, resetAnimation);
    }

    void resetParameters()
    {
        started = false;
        jumped = false;
        canJump = false;
        toofar = false;
        finished = false;
        startNextJump = true;
        jumpZone = 0;

        jumpTime = 0;
        airTime = 0;
    }

    void resetAnimation()
    {
        anim.state.SetAnimation(0, "longjump_00_idle", false);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "jumpZone")
        {
            canJump = true;
            jumpTime = times[0];
            currentJumpDistance = jumpLengths[0];
        }

        // The zone checks run in order 03, 02, 01, and each overwrites the values before it, so
        // the zone entered most recently before the tap decides the jump.
        if (coll.gameObject.name == "zone03" && !jumped)
        {
            jumpTime = times[2];
            currentJumpDistance = jumpLengths[2];
        }
        if (coll.gameObject.name == "zone02" && !jumped)
        {
            jumpTime = times[1];
            currentJumpDistance = jumpLengths[1];
        }
        if (coll.gameObject.name == "zone01" && !jumped)
        {
            jumpTime = times[0];
            currentJumpDistance = jumpLengths[0];
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.name == "jumpZone" && !jumped)
        {
            toofar = true;
            jumped = true;
            // Integer Random.Range excludes 5, so one of four foul clips is picked. Each has its
            // own air time, distance and x curve.
            int rand = UnityEngine.Random.Range(1, 5);
            LeanTween.cancel(gameObject);

            SoundFX.playSound("cyraliaTooFar", "SFX");
            anim.state.SetAnimation(0, "longjump_04_jump_wrong" + rand.ToString(), false);
            currentAnimation = "longjump_04_jump_wrong" + rand.ToString();
            airTime = 0;

            if (rand == 1)
            {
                jumpTime = 1.1f;
                currentJumpDistance = jumpLengths[2];
                LeanTween.moveX(gameObject, transform.position.x + currentJumpDistance, jumpTime).setEase(jumpCurveX);
            }
            else if (rand == 2)
            {
                jumpTime = 1.8f;
                currentJumpDistance = jumpLengths[2];
                LeanTween.moveX(gameObject, transform.position.x + currentJumpDistance, jumpTime).setEase(jumpCurveWrong01);
            }
            else if (rand == 3)
            {
                jumpTime = 2f;
                currentJumpDistance = jumpLengths[0];
                LeanTween.moveX(gameObject, transform.position.x + currentJumpDistance, jumpTime).setEase(jumpCurveWrong02);
            }
            else if (rand == 4)
            {
                jumpTime = 2f;
                currentJumpDistance = jumpLengths[1];
                LeanTween.moveX(gameObject, transform.position.x + currentJumpDistance, jumpTime).setEase(jumpCurveWrong03);
            }

            SoundFX.stopSound("cyraliaStartRunning", "SFX");
            SoundFX.playSound("cyraliaStartJump", "SFX");
        }
    }

    void OnEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.name == "hit")
        {
            SoundFX.playSound("cyraliaHitGround", "SFX");
        }
        else if (e.Data.name == "hit_50")
        {
            SoundFX.playSound("cyraliaHitGround_50", "SFX");
        }
        else if (e.Data.name == "hit_25")
        {
            SoundFX.playSound("cyraliaHitGround_25", "SFX");
        }
        else if (e.Data.name == "slide")
        {
            SoundFX.playSound("cyraliaHitGround_Slide", "SFX");
        }
    }

    void finish()
    {
        finished = true;
        Debug.Log("Finish");
        finished = true;

        int position = 1;
        // Place is one plus the number of rivals who jumped farther. With jumpDist 0 after three
        // fouls, both rivals beat it, giving bronze.
        if (jumpDist < hinnerkDist) { position += 1; }
        if (jumpDist < heinDist) { position += 1; }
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

        float cyraliaDist = jumpDist;

        // Builds the finishing order, best first. For example, Hein 12, Hinnerk 9 and Cyralia 10
        // give Hein, Cyralia, Hinnerk.
        gameBase.runningInList.Add("Cyralia");
        if (heinDist > cyraliaDist)
        {
            gameBase.runningInList.Insert(0, "Hein");
        }
        else
        {
            gameBase.runningInList.Add("Hein");
        }
        if (hinnerkDist > cyraliaDist && hinnerkDist > heinDist)
        {
            gameBase.runningInList.Insert(0, "Hinnerk");
        }
        else if (hinnerkDist > cyraliaDist && hinnerkDist < heinDist
            || hinnerkDist < cyraliaDist && hinnerkDist > heinDist)
        {
            gameBase.runningInList.Insert(1, "Hinnerk");
        }
        else if (hinnerkDist < cyraliaDist && hinnerkDist < heinDist)
        {
            gameBase.runningInList.Add("Hinnerk");
        }

        gameBase.cyraliaPosition = position;

        Main main = GameObject.Find("Main").GetComponent<Main>();
        main.registerMedal("Longjump", medal);
        // Invoke finds preparePodium by name and calls it after 1.5 seconds.
        Invoke("preparePodium", 1.5f);
    }

    private void preparePodium()
    {
        gameBase.preparePodium();
    }
}
