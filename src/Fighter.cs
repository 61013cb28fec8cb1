/*
 * Drives the player's karate fighter: a tap either steps it one grid cell toward the rival or
 * plays an attack whose outcome is rolled at random, and jumping back steps it one cell away. Grid
 * cell, busy flags and score live in FighterBase. Movement and delayed resets are scheduled with
 * LeanTween on this object, and each step also glides the main camera after the fighter. The flags
 * set here (isAttacking, isJumpingBack) are cleared only by delayed callbacks, so a new action is
 * ignored until the previous animation has run out.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class Fighter : FighterBase
{
    public RivalFighter rival;
    /// <summary>
    /// Camera target x, two grid cells ahead of the fighter's new position, set just before each
    /// syncCamera call.
    /// </summary>
    private float nextCamPosition;

    public void setAttack(string attackName)
    {
        if(karate.fightEnable && !isAttacking)
        {
            isAttacking = true;
            // Closes the distance instead of attacking while the gap is five cells or more. For
            // example, at cell 3 with the rival at 9 the gap is 6, so the fighter steps to cell 4.
            if (currentGridPos <= 10 && Mathf.Abs(currentGridPos - rival.currentGridPos) >= 5)
            {
                currentGridPos += 1;
                float nextPos = currentGridPos * karate.gridWidth;
                nextCamPosition = nextPos + karate.gridWidth * 2;
                skeletonAnimation.state.SetAnimation(0, "karate_03_jump", false);
                LeanTween.moveLocalX(gameObject, nextPos, 0.2f);
                LeanTween.delayedCall(gameObject, 0.21f, resetIdle);
                syncCamera();
                SoundFX.playSound("step02", "SFX");
            }
            else
            {
                if(attackName == "karate_01_attack_chop")
                {
                    SoundFX.playSound("attackChop", "SFX");
                }
                else if(attackName == "karate_01_attack_punch")
                {
                    SoundFX.playSound("attackHit", "SFX");
                }
                else
                {
                    SoundFX.playSound("attackKick", "SFX");
                }
                
                skeletonAnimation.state.SetAnimation(0, attackName, false);

                float animationDuration = skeletonAnimation.skeleton.data.FindAnimation(attackName).duration;
                LeanTween.delayedCall(gameObject, animationDuration, resetIdleFromAttack);

                // Integer Random.Range excludes 4. So 0 (rival parries) and 1 (rival dodges) each
                // have a 1-in-4 chance, and 2 or 3, a scoring hit, together have 1-in-2.
                int random = Random.Range(0, 4);
                
                if (random == 0)
                {
                    rival.setDefense();
                    LeanTween.delayedCall(gameObject, 0.15f, setParadeAnim);
                }
                else if (random == 1)
                {
                    rival.jumpBack();
                }
                else if (random >= 2)
                {
                    score += 1;
                    karate.setCyraliaScore();
                    LeanTween.delayedCall(gameObject, 0.5f, rival.jumpBack);
                    LeanTween.delayedCall(gameObject, 0.15f, rival.setAttackAnim);
                }
            }
        }
    }

    public void enableJumpingBack()
    {
        if (karate.fightEnable)
        {
            // Outside a fight the flag stays set, so jumpBack stays blocked until
            // FighterBase.reset clears it.
            isJumpingBack = false;
        }
        skeletonAnimation.state.SetAnimation(0, "karate_02_defense", false);
    }

    public void jumpBack()
    {
        // -15 is the leftmost grid cell the fighter can step back to.
        if (karate.fightEnable && !isJumpingBack && currentGridPos >= -14)
        {
            currentGridPos -= 1;
            float nextPos = currentGridPos * karate.gridWidth;
            nextCamPosition = nextPos + karate.gridWidth * 2;
            isJumpingBack = true;
            SoundFX.playSound("step", "SFX");
            skeletonAnimation.state.SetAnimation(0, "karate_03_jump-back", false);
            float duration = skeletonAnimation.skeleton.data.FindAnimation("karate_03_jump-back").duration;
            LeanTween.moveLocalX(gameObject, nextPos, 0.2f);
            LeanTween.delayedCall(gameObject, duration, enableJumpingBack);
            syncCamera();
            rival.startFollow();
        }
    }

    private void syncCamera()
    {
        if (karate.fightEnable)
        {
            Vector3 camPos = Camera.main.transform.localPosition;            
            Vector3 movePos = new Vector3(nextCamPosition, camPos.y, camPos.z);
            LeanTween.move(Camera.main.gameObject, movePos, 0.2f).setEase(LeanTweenType.easeOutQuad);
        }
    }
}
