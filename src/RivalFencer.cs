/*
 * Computer-controlled fencer that approaches, attacks and scores against the player's Fencer on a
 * grid of positions, and every action first checks fencing.fightEnable. Moves and attacks schedule
 * the next step with LeanTween delayed calls on this object. finishAction resets to idle and calls
 * startAttack, which calls setAttack after a random pause. setAttack attacks at four cells apart
 * and steps closer at five.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class RivalFencer : FencerBase
{
    public Fencer rival;

    public int cyraliaDiv;

    public void finishAction(float delay)
    {
        if (fencing.fightEnable)
        {
            LeanTween.delayedCall(this.gameObject, delay, resetIdle);
            LeanTween.delayedCall(this.gameObject, delay, startAttack);
        }
    }

    /// <summary>
    /// A new attack is queued only while not already attacking; the 0.25 to 1 second pause varies
    /// the rhythm.
    /// </summary>
    public void startAttack()
    {
        if (fencing.fightEnable)
        {
            if (!isAttacking)
            {
                float delay = Random.Range(0.25f, 1.0f);
                LeanTween.delayedCall(this.gameObject, delay, setAttack);
            }
        }
    }

    public void startFollow()
    {
        if (fencing.fightEnable)
        {
            // Cancelling every tween on this object also drops any pending attack or idle reset,
            // so following replaces the current plan.
            LeanTween.cancel(this.gameObject);
            LeanTween.delayedCall(this.gameObject, 0.2f, follow);
        }
    }

    void follow()
    {
        if (fencing.fightEnable)
        {
            // The fencer never steps below cell -10. A step decreases the grid index and happens
            // only while the rival is at least five cells away.
            if (this.currentGridPos >= -10)
            {
                if (Mathf.Abs(this.currentGridPos - rival.currentGridPos) >= 5)
                {
                    this.currentGridPos--;
                    // Grid index times gridWidth gives the local x: cell 6 with a width of 2.65
                    // lands at 15.9.
                    float newPos = currentGridPos * fencing.gridWidth;
                    skeletonAnimation.state.SetAnimation(0, "fencing_03_jump", false);
                    float animationDuration = skeletonAnimation.skeleton.data.FindAnimation("fencing_03_jump").duration;
                    LeanTween.moveLocalX(this.gameObject, newPos, 0.2f);
                    finishAction(animationDuration);
                    SoundFX.playSound("step", "SFX");
                }
            }
        }
    }

    public void jumpBack()
    {
        if (fencing.fightEnable)
        {
            // Backing off increases the index, up to 15 at most.
            if (this.currentGridPos <= 14)
            {
                this.currentGridPos++;
                float newPos = currentGridPos * fencing.gridWidth;
                skeletonAnimation.state.SetAnimation(0, "fencing_03_jump", false);
                float animationDuration = skeletonAnimation.skeleton.data.FindAnimation("fencing_03_jump").duration;
                LeanTween.moveLocalX(this.gameObject, newPos, 0.2f);
                SoundFX.playSound("step02", "SFX");
                finishAction(animationDuration);
            }
        }
    }

    public void setAttack()
    {
        if (fencing.fightEnable)
        {
            if (this.currentGridPos >= -10)
            {
                // Example: this fencer at cell 6 and the rival at 2 are four apart, so it attacks;
                // at 7 they are five apart, so it follows to 6. At any other distance nothing
                // further is scheduled from here.
                if (Mathf.Abs(this.currentGridPos - rival.currentGridPos) == 4)
                {
                    float animationDuration = skeletonAnimation.skeleton.data.FindAnimation("fencing_01_attack").duration;
                    if (!isAttacking)
                    {
                        isAttacking = true;
                        SoundFX.playSound("attack", "SFX");
                        skeletonAnimation.state.SetAnimation(0, "fencing_01_attack", false);
                        LeanTween.delayedCall(this.gameObject, animationDuration, resetIdle);
                        // The hit is judged 0.15 seconds into the attack, by whether the rival is
                        // defending at that moment.
                        LeanTween.delayedCall(this.gameObject, 0.15f, checkRivalDefense);
                        LeanTween.delayedCall(this.gameObject, animationDuration, startAttack);
                    }
                }
                if (Mathf.Abs(this.currentGridPos - rival.currentGridPos) == 5)
                {
                    follow();
                }
            }
        }
    }

    void checkRivalDefense()
    {
        if (fencing.fightEnable)
        {
            if (!rival.isDefending)
            {
                // An undefended hit scores a point, reports it to fencing and triggers the rival's
                // setAttackAnim; a defended one calls setParadeAnim instead.
                this.score++;
                fencing.setRivalScore();
                this.rival.setAttackAnim();
            }
            else {
                setParadeAnim();
            }
        }
    }
}
