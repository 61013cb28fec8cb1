/*
 * Holds the state and Spine animation control shared by the volleyball player and rival, which
 * move along the horizontal axis. hit and hitEnable gate swings: hitBall sets hit and clears
 * hitEnable, resetHit clears hit after the clip, and a touch on one side re-enables the other
 * side's hitEnable. The collision handler records which side touched the ball last in
 * ball.lastTouch and clears ball.hitNet. On a rival touch, it also sends the rival home after 0.26
 * s with new tracking values.
 */
using UnityEngine;

public class VolleyballPlayerBase : MonoBehaviour
{
    public VolleyballRival rival;
    public VolleyballPlayer player;
    public VolleyballBall ball;
    public Collider2D racketCollider;
    public Collider2D racketTrigger;
    public Volleyball volleyball;
    public Spine.Unity.SkeletonAnimation skeletonAnimation;
    public GameObject rightBorder;
    public GameObject leftBorder;   
    public bool isRival;
    [HideInInspector]
    public bool moveable = true;
    [HideInInspector]
    public bool isRunning;
    [HideInInspector]
    public bool hit;
    [HideInInspector]
    public bool mouseIsDown;
    [HideInInspector]
    public bool followBall;
    [HideInInspector]
    public float startMoveTime = -1000;
    [HideInInspector]
    public float lastXPos;
    [HideInInspector]
    public int score;
    [HideInInspector]
    public Vector3 defaultPos;
    [HideInInspector]
    public int cyraliaDiv;
    [HideInInspector]
    public bool moveToDefault;
    [HideInInspector]
    public Vector3 velocity = Vector3.zero;
    [HideInInspector]
    public float twist;
    [HideInInspector]
    public float delay;
    [HideInInspector]
    public bool hitEnable = true;


    void Awake()
    {
        defaultPos = transform.localPosition;
    }

    public void reset()
    {
        transform.localPosition = defaultPos;
        score = 0;
    }

    public void resetProps()
    {
        score = 0;
    }

    public void setTwist()
    {
        twist = Random.Range(-0.5f, 0.5f);
        // With int bounds, delay is 3 to 17; the rival multiplies its SmoothDamp time by this
        // value.
        delay = Random.Range(3, 18);
    }

    public void moveToDefaultPosition()
    {
        followBall = false;
        isRunning = false;
        moveToDefault = true;
        hit = false;
        // Only x is tweened home, and y keeps its current value.
        LeanTween.moveLocalX(gameObject, defaultPos.x, 0.5f).setOnComplete(onMoveToDefault);
        if (Mathf.Abs(transform.localPosition.y - defaultPos.y) > 0.25f)
        {
            startRunning();
        }
    }

    public void onMoveToDefault()
    {
        moveToDefault = false;
        resetIdle();
    }

    public void setRacketCollider(bool enable)
    {
        racketCollider.enabled = enable;
    }

    public void setRacketTrigger(bool enable)
    {
    }

    public void startIdle()
    {
        skeletonAnimation.state.SetAnimation(0, "beachvolleyball_idle", true);
    }

    public void stopFight()
    {
        LeanTween.cancel(gameObject);
        moveable = false;
        mouseIsDown = false;
        // Stopping the fight cancels this object's tweens and delayed calls and switches straight
        // to the idle clip.
        startIdle();
    }

    public void startRunning()
    {
        if (!isRunning)
        {
            if (!hit)
            {
                isRunning = true;
                // Only the rival gets the move clip; the player only records isRunning.
                if (isRival)
                {
                    skeletonAnimation.state.SetAnimation(0, "beachvolleyball_move", true);
                }
            }
        }
    }

    public void hitBall()
    {
        hit = true;
        hitEnable = false;
        skeletonAnimation.state.SetAnimation(0, "beachvolleyball_hit_dredge", false);
        // resetHit is scheduled after the clip's full length at normal speed, so hit stays set
        // until the clip ends.
        float duration = skeletonAnimation.skeleton.data.FindAnimation("beachvolleyball_hit_dredge").duration;
        LeanTween.delayedCall(gameObject, duration, resetHit);
    }

    public void resetHit()
    {
        hit = false;
        startIdle();
    }

    public void resetIdle()
    {
        if (isRunning)
        {
            if (!isRival)
            {
                if (!hit)
                {
                    isRunning = false;
                    startIdle();
                }
            } else
            {
                if (!hit)
                {
                    isRunning = false;
                    startIdle();
                }
            }
        }
    }

    public void setEndAnim(bool win)
    {  
        if (win)
        {
            skeletonAnimation.state.SetAnimation(0, "beachvolleyball__winning", true);
        } else
        {
            skeletonAnimation.state.SetAnimation(0, "beachvolleyball_losing", true);
        }
    }

    public void moveToIdle()
    {
        skeletonAnimation.state.SetAnimation(0, "beachvolleyball_idle", true);
        transform.localPosition = defaultPos;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name == "Ball")
        {
            // Every racket touch plays the service sound.
            SoundFX.playSound("service", "SFX");
            
            if (!isRival)
            {
                // On a player touch, the rival starts tracking, its racket is armed and its
                // hitEnable is restored, which allows the next automatic hit.
                rival.followBall = true;
                ball.returnBall("left");
                rival.setRacketCollider(true);
                ball.lastTouch = "Cyralia";
                rival.hitEnable = true;
            }
            else
            {
                LeanTween.delayedCall(gameObject, 0.26f, moveToDefaultPosition);
                followBall = false;
                setTwist();

                ball.returnBall("right");
                // On a rival touch, cyralia's racket is armed through volleyball, and the player's
                // hitEnable is restored.
                volleyball.cyralia.setRacketCollider(true);
                ball.lastTouch = "Rival";
                player.hitEnable = true;
            }
            // Any racket touch clears the ball's net flag.
            ball.hitNet = false;
        }
    }
}
