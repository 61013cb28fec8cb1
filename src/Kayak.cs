/*
 * Steers a kayak down a gate course and sets a medal from its time. startMove starts the stopwatch
 * and the forward speed. move is then fed whether the pointer is down, and it turns the pointer's
 * height into tilt and vertical force. syncCamera keeps the camera at a fixed horizontal distance
 * from the kayak. Trigger exits score each gate once through KayakGate.passed and
 * KayakResultPanel, and exiting the "Finish" trigger stops the clock and schedules setPodium.
 */
using UnityEngine;
using Spine.Unity;
using Com.LuisPedroFonseca.ProCamera2D;

public class Kayak : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public GameBase gameBase;
    public Rigidbody2D body;
    /// <summary>
    /// Forward speed cap; maxYSpeed caps the vertical speed in both directions.
    /// </summary>
    private float maxSpeed = 8.0f;
    private float maxYSpeed = 6.0f;
    public bool finished;
    public TrailRenderer trail;

    public KayakResultPanel resultPanel;


    /// <summary>
    /// Guards the paddling animation and sound so that repeated startMove calls do not restart
    /// them.
    /// </summary>
    private bool startPaddle;
    private float cameraOffset;
    private Vector3 mouseOffset;
    private float lastYPos;
    private float startYPos;
    private float currentYPos;
    private string dir;
    private bool changeDir;
    private bool resetSpeed;
    private float dynamicPos;

    // Use this for initialization
    void Start()
    {
        trail.sortingLayerName = "Game";
        trail.sortingOrder = 50;
        resultPanel.gameObject.SetActive(false);
    }

    public void showResultPanel()
    {
        resultPanel.gameObject.SetActive(true);
    }

    public void startMove()
    {
        resultPanel.startStopWatch();

        // The camera's x distance to the kayak is taken once here and kept by every syncCamera
        // call.
        cameraOffset = Camera.main.transform.position.x - this.transform.position.x;
        body.velocity = new Vector2(maxSpeed, 0);
        if (!startPaddle)
        {
            startPaddle = true;
            skeletonAnimation.state.SetAnimation(0, "paddling", true);
            SoundFX.playSound("paddle", "SFX");
        }
        syncCamera();
    }

    public void setMouseOffset()
    {
        // x is fixed at 0 because only the height matters. A z of minus the camera's z asks for
        // the point that far in front of the camera, which is the z = 0 plane for a camera at
        // negative z looking along +z.
        Vector3 mousePos = new Vector3(0f, Input.mousePosition.y, -Camera.main.transform.position.z);

        Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
        mouseOffset = this.transform.localPosition - worldPos;
        startYPos = worldPos.y;
        lastYPos = worldPos.y;
        dir = "forward";
        changeDir = false;
        dynamicPos = worldPos.y;
        dynamicPos = Mathf.Abs(worldPos.y - this.transform.position.y);
    }

    public void move(bool mouseIsDown)
    {
        if (mouseIsDown)
        {
            Vector3 mousePos = new Vector3(0f, Input.mousePosition.y, -Camera.main.transform.position.z);

            Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);

            float pointerY = worldPos.y;

            // A pointer above the kayak gives a positive offset and one below gives a negative
            // offset; the "left" and "right" labels only carry that sign.
            if (pointerY > this.transform.position.y)
            {
                dir = "left";
            }
            else
            {
                dir = "right";
            }

            dynamicPos = Mathf.Abs(pointerY - this.transform.position.y);

            if (dir == "right")
            {
                dynamicPos = -dynamicPos;
            }

            float newRotation = 40;
            if (dir == "right")
            {
                newRotation = -40;
            }   
            // The target tilt is the signed offset times 8: a pointer 1.5 units above aims for 12
            // degrees, and 1.5 units below aims for -12.
            newRotation = dynamicPos * 8f;  
            Quaternion targetRotation = Quaternion.Euler(0, 0, newRotation);
            // Each call turns 5 percent of the way toward the target, so the tilt eases in over
            // many calls.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, targetRotation, 0.05f);

            // Within 0.05 units of the pointer the vertical speed is zeroed, so the kayak holds
            // that line instead of overshooting.
            if (this.transform.position.y <= (pointerY + 0.05f))
            {
                if (this.transform.position.y >= (pointerY - 0.05f))
                {
                    body.velocity = new Vector3(body.velocity.x, 0);
                }
            }

            // The vertical force grows with the offset: a pointer 1.5 units above pushes up with
            // 6.
            float newAmplitude = dynamicPos * 4f;   

            Vector2 force = new Vector2(0, newAmplitude);
            body.AddForce(force);

            // Forward speed rises by 0.25 per call only while the result stays under maxSpeed, so
            // it recovers toward 8 without passing it.
            if (body.velocity.x + 0.25f < maxSpeed)
            {
                body.velocity = new Vector2(body.velocity.x + 0.25f, body.velocity.y);
            }

            lastYPos = pointerY;
            
        }
        else
        {
            float additionalSpeed = 0.25f;
            if (body.velocity.x + additionalSpeed < maxSpeed)
            {
                body.velocity = new Vector2(body.velocity.x + additionalSpeed, body.velocity.y);
            }

            Quaternion targetRotation = Quaternion.Euler(0, 0, 0);
            // With the pointer up, the kayak levels out more slowly, at 3.5 percent per call.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, targetRotation, 0.035f);

        }

        // The clamp runs after both branches' forces and velocity edits, so the vertical speed
        // ends within plus or minus 6.
        if (Mathf.Abs(body.velocity.y) > maxYSpeed)
        {
            if (body.velocity.y > 0)
            {
                body.velocity = new Vector2(body.velocity.x, maxYSpeed);
            }
            else
            {
                body.velocity = new Vector2(body.velocity.x, -maxYSpeed);
            }
        }

        syncCamera();
        
    }
       
    public void syncCamera()
    {
        Vector3 camPos = Camera.main.transform.position;
        // Only x follows the kayak; the camera's height and depth are left as they are.
        Vector3 newCamPos = new Vector3(this.transform.position.x + cameraOffset, camPos.y, camPos.z);
        Camera.main.transform.position = newCamPos;
    }

    void finishGame()
    {
        finished = true;
        // The kayak keeps drifting past the finish at 2 units per second.
        body.velocity = new Vector2(2f, 0);
        if (skeletonAnimation)
        {
            skeletonAnimation.state.SetAnimation(0, "idle", true);
        }
        resultPanel.stopCount();
        // setPodium runs 2 seconds later, after the stopwatch has stopped, so currentTime is
        // final.
        InvokeRepeating("setPodium", 2, 0.0f);
        SoundFX.playSound("targetApplaus", "SFX");
    }

    public void setPodium()
    {
        string medal = "BronzeMedal";
        // Lower time wins, and a tie with a rival counts for Cyralia. The four blocks cover every
        // outcome of the two comparisons, so exactly one runs and adds all three names. Example:
        // current 70, Hein 60 and Hinnerk 90 give silver, with the order Hein, Cyralia, Hinnerk.
        if ((resultPanel.currentTime <= resultPanel.heinTime) && (resultPanel.currentTime <= resultPanel.hinnerkTime))
        {
            medal = "GoldMedal";
            gameBase.runningInList.Add("Cyralia");

            if (resultPanel.heinTime <= resultPanel.hinnerkTime)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Hinnerk");
            }
            else if (resultPanel.hinnerkTime < resultPanel.heinTime)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Hein");
            }
        }
        if ((resultPanel.currentTime > resultPanel.heinTime) && (resultPanel.currentTime <= resultPanel.hinnerkTime))
        {
            medal = "SilverMedal";
            gameBase.runningInList.Add("Hein");
            gameBase.runningInList.Add("Cyralia");
            gameBase.runningInList.Add("Hinnerk");
        }
        if ((resultPanel.currentTime <= resultPanel.heinTime) && (resultPanel.currentTime > resultPanel.hinnerkTime))
        {
            medal = "SilverMedal";
            gameBase.runningInList.Add("Hinnerk");
            gameBase.runningInList.Add("Cyralia");
            gameBase.runningInList.Add("Hein");
        }
        if ((resultPanel.currentTime > resultPanel.heinTime) && (resultPanel.currentTime > resultPanel.hinnerkTime))
        {
            medal = "BronzeMedal";
            if (resultPanel.heinTime <= resultPanel.hinnerkTime)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Hinnerk");
            }
            else if (resultPanel.hinnerkTime < resultPanel.heinTime)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Hein");
            }
            gameBase.runningInList.Add("Cyralia");
        }
        // Needs a scene object named "Main"; the medal is registered before the podium is built.
        Main main = GameObject.Find("Main").GetComponent<Main>();
        main.registerMedal("Kayak", medal);

        gameBase.preparePodium();
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        // Entering a gate's inner area pauses the paddling animation and sound until the kayak
        // leaves it.
        if (coll.name == "inside")
        {
            skeletonAnimation.state.SetAnimation(0, "waiting", true);
            SoundFX.stopSound("paddle", "SFX");
        }
    }


    void OnTriggerExit2D(Collider2D coll)
    {
        // The gate is looked up from the collider's parents, so any collider under a KayakGate
        // belongs to that gate.
        KayakGate gate = coll.GetComponentInParent<KayakGate>();
        if (gate)
        {
            // Leaving the inner area always resumes paddling; only a gate not yet passed counts.
            if (!gate.passed || coll.name == "inside")
            {
                if (coll.name == "inside")
                {
                    // The gate counts only when the kayak leaves on the far side, with its x past
                    // the collider's x; backing out the way it came scores nothing.
                    if (!gate.passed && this.transform.position.x > coll.transform.position.x)
                    {
                        gate.passed = true;
                        resultPanel.setResult(true);
                    }                    
                    skeletonAnimation.state.SetAnimation(0, "paddling", true);
                    SoundFX.playSound("paddle", "SFX");
                }
            }
        }
        if (gate)
        {
            if (!gate.passed)
            {
                // Only a gate not already scored through its inner area counts here; leaving the
                // outer area past it marks the gate missed, which adds the 30-second penalty.
                if (coll.name == "outside")
                {                    
                    if (this.transform.position.x > coll.transform.position.x)
                    {
                        gate.passed = true;
                        resultPanel.setResult(false);
                    }                    
                    skeletonAnimation.state.SetAnimation(0, "paddling", true);
                }
            }
        }
        if (coll.name == "Finish")
        {
            // finished makes the finish sequence run only once, even if the trigger is left again.
            if (!finished)
            {
                finishGame();
            }            
        }
    }
}
