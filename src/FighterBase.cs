/*
 * Holds the state and animation helpers shared by both fighters: grid cell, busy flags and score,
 * plus calls that switch the Spine skeleton between idle, defense, win and lose clips. Idle is
 * queued with AddAnimation so the current clip finishes first, while SetAnimation cuts in at once.
 * The resetIdle callbacks act only while karate.fightEnable is set, so a timer that fires after
 * the fight has stopped leaves the end pose in place.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class FighterBase : MonoBehaviour
{
    public Karate karate;
    public SkeletonAnimation skeletonAnimation;
    public Animator hitAnim;
    public Animator defenseAnim;
    public List<SpriteRenderer> animSprite;
    public bool isRival;
    public bool isAttacking;
    public bool isDefending;
    public bool isJumpingBack;
    public bool isKarate;
    public int currentGridPos;
    public int score;
    private Vector3 defaultPos;
    private string animationName;

    void Awake()
    {
        // The grid cell is the x position divided by gridWidth and cast toward zero. For example,
        // x 7.5 with width 2 gives cell 3. reset repeats this after restoring the position.
        currentGridPos = (int)(transform.localPosition.x / karate.gridWidth);
        defaultPos = transform.localPosition;
        animationName = "fencing";
    }

    public void reset()
    {
        transform.localPosition = defaultPos;
        skeletonAnimation.state.SetAnimation(0, "karate_04_lose", true);
        currentGridPos = (int)(transform.localPosition.x / karate.gridWidth);
        score = 0;
        isAttacking = false;
        isDefending = false;
        isJumpingBack = false;
    }

    public void stopFight()
    {
        // Cancels every pending tween and delayed call on this object, so queued moves and resets
        // from the fight no longer fire.
        LeanTween.cancel(gameObject);
        skeletonAnimation.state.AddAnimation(0, "karate_00_idle", true, 0);
    }

    public void setParadeAnim()
    {
        SoundFX.playSound("defense", "SFX");
        defenseAnim.Play("defense");
    }

    public void setAttackAnim()
    {
        hitAnim.Play("hit");
    }

    public void resetProps()
    {
        score = 0;
    }

    public void resetIdle()
    {
        if (karate.fightEnable)
        {
            isAttacking = false;
            isDefending = false;
            skeletonAnimation.state.AddAnimation(0, "karate_00_idle", true, 0);
        }
    }

    public void resetIdleFromAttack()
    {
        // Skipped while defending, so an attack's delayed reset cannot cut off a defense that
        // began in the meantime.
        if (karate.fightEnable && !isDefending)
        {
            isAttacking = false;
            isDefending = false;
            skeletonAnimation.state.AddAnimation(0, "karate_00_idle", true, 0);
        }
    }

    public void setDefense()
    {
        if (!isDefending)
        {
            isDefending = true;
            skeletonAnimation.state.ClearTracks();
            skeletonAnimation.state.SetAnimation(0, "karate_02_defense", false);
            // Only the rival gets a timed return to idle, half a second after the defense clip
            // ends.
            if (isRival)
            {
                float animationDuration = skeletonAnimation.skeleton.data.FindAnimation("karate_02_defense").duration;
                LeanTween.delayedCall(gameObject, animationDuration + 0.5f, resetIdle);
            }
        }
    }

    public void setEndAnim(bool win)
    {
        if (win)
        {
            skeletonAnimation.state.SetAnimation(0, "karate_04_win", true);
        }
        else
        {
            skeletonAnimation.state.SetAnimation(0, "karate_04_lose", true);
        }
    }

    public void setStartPosition()
    {
        skeletonAnimation.state.SetAnimation(0, "karate_04_lose", true);
    }

    public void moveToIdle()
    {
        skeletonAnimation.state.AddAnimation(0, "karate_00_idle", true, 0);
    }
}
