/*
 * Holds the state and Spine animation control shared by the tennis player and rival, plus the
 * racket collision that sends the ball back. The hit flag marks a swing in progress and keeps
 * startRunning and resetIdle from replacing the swing clip until resetHit clears it. When the ball
 * strikes one side's racket collider, that side disarms its own racket and arms the other side's,
 * so the sides must alternate. On a player hit the rival starts following the ball; on a rival hit
 * the rival rerolls its tracking values and heads back to its start position.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class TennisPlayerBase : MonoBehaviour
{
    public TennisPlayer player;
    public TennisRival rival;
    public TennisBall ball;
    public Collider2D racketCollider;
    public Collider2D topTrigger;
    public Tennis tennis;
    public Spine.Unity.SkeletonAnimation skeletonAnimation;
    public GameObject topBorder;
    public GameObject bottomBorder;
    public GameObject leftBorder;   
    public GameObject rightBorder;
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
    public float lastYPos;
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
    public float xDiv;

    void Awake()
    {
        // defaultPos is captured in Awake as the position that reset, moveToIdle and
        // moveToDefaultPosition return to.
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
        // With int bounds, delay is 4 to 15 and xDiv is 0 to 6, while twist is a float from -0.5
        // to 0.5. The rival adds twist to the ball's y and xDiv to its start x, and multiplies its
        // SmoothDamp time by delay, so a larger delay tracks more slowly.
        twist = Random.Range(-0.5f, 0.5f);
        delay = Random.Range(4, 16);
        xDiv = Random.Range(0, 7);
    }

    public void moveToDefaultPosition()
    {
        followBall = false;
        isRunning = false;
        // moveToDefault pauses the rival's run detection until the 0.5 s tween completes.
        // isRunning and hit are cleared first so that startRunning can play the run clip when the
        // trip is longer than 0.25 in y.
        moveToDefault = true;
        hit = false;
        LeanTween.moveLocal(gameObject, defaultPos, 0.5f).setOnComplete(onMoveToDefault);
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
        topTrigger.enabled = enable;
    }

    public void stopFight()
    {
        // Cancelling also drops the delayed calls queued on this object, such as resetHit or a
        // pending return to the default position.
        LeanTween.cancel(gameObject);
        moveable = false;
        mouseIsDown = false;
        skeletonAnimation.state.TimeScale = 1f;
        // The idle clip is queued behind the current track entry with a 0.5 delay instead of
        // replacing it.
        skeletonAnimation.state.AddAnimation(0, "tennis_00_idle", true, 0.5f);
    }
    public void startRunning()
    {
        if (!isRunning)
        {
            if (!hit)
            {
                isRunning = true;
                skeletonAnimation.state.TimeScale = 1;
                skeletonAnimation.state.SetAnimation(0, "tennis_01_move", true);

                // Each run start plays one of two step sounds with equal odds.
                int ran = UnityEngine.Random.Range(0, 2);
                if (ran == 0)
                {
                    SoundFX.playSound("step", "SFX");
                } else
                {
                    SoundFX.playSound("step02", "SFX");
                }
            }
        }
    }

    public void setService()
    {
        hit = true;
        skeletonAnimation.state.TimeScale = 1;
        skeletonAnimation.state.SetAnimation(0, "tennis_02_aufschlag", false);
    }

    public void returnBall() 
    {
        hit = true;
        string lastAnim = string.Empty;
        // The return swing plays at 1.5x, so resetHit waits the clip's duration at that speed.
        skeletonAnimation.state.TimeScale = 1.5f;
        lastAnim = "tennis_03_return";
        skeletonAnimation.state.SetAnimation(0, lastAnim, false);
        // For example, a 0.6 s clip at 1.5x schedules resetHit after 0.4 s.
        float duration = skeletonAnimation.skeleton.data.FindAnimation(lastAnim).duration;
        LeanTween.delayedCall(gameObject, duration / skeletonAnimation.state.TimeScale, resetHit);
    }
    
    public void resetHit()
    {
        hit = false;
        skeletonAnimation.state.TimeScale = 1;
        skeletonAnimation.state.SetAnimation(0, "tennis_00_idle", true);
    }

    public void resetIdle()
    {
        // The figure returns to idle only from running and never during a swing.
        if (isRunning)
        {
            if (!isRival)
            {
                if (!hit)
                {
                    isRunning = false;
                    skeletonAnimation.state.TimeScale = 1;
                    skeletonAnimation.state.SetAnimation(0, "tennis_00_idle", true);
                }
            } else
            {
                if (!hit)
                {
                    isRunning = false;
                    skeletonAnimation.state.TimeScale = 1;
                    skeletonAnimation.state.SetAnimation(0, "tennis_00_idle", true);
                }
            }
        }
    }

    public void setEndAnim(bool win)
    {
        skeletonAnimation.state.TimeScale = 1;  
        if (win)
        {
            skeletonAnimation.state.SetAnimation(0, "tennis_05_winning", true);
        } else
        {
            skeletonAnimation.state.SetAnimation(0, "tennis_05_losing", true);
        }
    }

    public void moveToIdle()
    {
        skeletonAnimation.state.TimeScale = 1;
        skeletonAnimation.state.SetAnimation(0, "tennis_00_idle", true);
        transform.localPosition = defaultPos;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name == "Ball")
        {
            if (!isRival)
            {
                // On a player hit, the rival starts tracking and its racket is armed for the
                // return.
                rival.followBall = true;
                ball.returnBall("left");
                rival.setRacketCollider(true);
                rival.setRacketTrigger(true);
                SoundFX.playSound("returnPlayer", "SFX");
            } else
            {
                // On a rival hit, the rival heads back to its start spot after 0.26 s with fresh
                // random tracking values, and the player's racket is armed.
                LeanTween.delayedCall(gameObject, 0.26f, moveToDefaultPosition);
                followBall = false;
                setTwist();
                ball.returnBall("right");
                player.setRacketCollider(true);
                player.setRacketTrigger(true);
                SoundFX.playSound("returnRival", "SFX");
            }
            // Disarming the striking side's racket keeps that side from hitting twice in a row.
            setRacketCollider(false);
            setRacketTrigger(false);
        }
    }
}
