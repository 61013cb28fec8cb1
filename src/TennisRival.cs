/*
 * Computer opponent that follows the ball's height while followBall is set and switches between
 * the run and idle animations based on its own vertical motion.
 */
using UnityEngine;

public class TennisRival : TennisPlayerBase
{

    void Start()
    {
        // Rolls the first tracking values and keeps the racket off until a player return arms it.
        setTwist();
        setRacketCollider(false);
        setRacketTrigger(false);
    }

    void Update()
    {
        if (followBall)
        {
            Vector3 movePos = new Vector3(defaultPos.x + xDiv, ball.transform.localPosition.y + twist, transform.localPosition.z);
         
            // A target beyond the top or bottom border skips the move for that frame instead of
            // clamping it.
            if (movePos.y <= topBorder.transform.localPosition.y)
            {
                if (movePos.y >= bottomBorder.transform.localPosition.y)
                {
                    transform.localPosition = Vector3.SmoothDamp(transform.localPosition, movePos, ref velocity, delay * Time.smoothDeltaTime);
                }
            }            
        }

        // Run detection pauses while moveToDefault is set, but lastYPos still updates each frame.
        if (!moveToDefault)
        {
            //test auf movement der geteam Figur (Spinetagging)
            if (transform.localPosition.y != lastYPos)
            {
                if (startMoveTime < 0)
                {
                    startMoveTime = Time.time;
                }
                startRunning();
            }
            else
            {
                if (Mathf.Abs(Time.time - startMoveTime) > 0.25f)
                {
                    startMoveTime = -1000;
                    resetIdle();
                }
            }
        }
        lastYPos = transform.localPosition.y;
    }
}
