/*
 * Volleyball opponent that chases the ball on its own half, hits automatically when the ball is
 * close enough, and switches between the run and idle clips based on horizontal motion.
 */
using UnityEngine;

public class VolleyballRival : VolleyballPlayerBase
{
    public int ballDistance;
    
    void Update()
    {
        if (followBall)
        {
            // The rival tracks only while the ball is at x <= 0, aiming 3.5 units left of it plus
            // twist.
            if (ball.transform.localPosition.x <= 0)
            {
                Vector3 movePos = new Vector3(ball.transform.localPosition.x - 3.5f + twist, transform.localPosition.y, transform.localPosition.z);

                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, movePos, ref velocity, delay * Time.smoothDeltaTime);
            }
        }

        // An automatic hit needs the ball within ballDistance in world x, no swing in progress,
        // active tracking and hitEnable. hitBall clears hitEnable, so this fires once until
        // cyralia's racket touches the ball.
        if (Mathf.Abs(ball.transform.position.x - transform.position.x) <= ballDistance)
        {
            if (!hit)
            {
                if (followBall)
                {
                    if (hitEnable)
                    {
                        hitBall();
                    }
                }
            }
        }

        if (!moveToDefault)
        {
            //test auf movement der geteam Figur (Spinetagging)
            if (transform.localPosition.x != lastXPos)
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
        lastXPos = transform.localPosition.x;
    }
}
