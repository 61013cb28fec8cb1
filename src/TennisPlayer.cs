/*
 * Moves cyralia by touch or mouse drag inside four border objects, keeping the pointer's starting
 * offset from the figure. It switches between the run and idle animations by watching vertical
 * motion.
 */
using UnityEngine;

public class TennisPlayer : TennisPlayerBase
{
    /// <summary>
    /// An x of -1000 marks that no drag offset has been captured yet.
    /// </summary>
    private Vector3 offset = new Vector3(-1000, 0, 0);
    [HideInInspector]
    public int inputLength;

    void Update()
    {
        if (moveable)
        {
            // In the editor, a held mouse button counts as one touch; on other platforms, the
            // touch count decides.
            if (Application.isEditor)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    inputLength = 1;
                }
                if (Input.GetMouseButtonUp(0))
                {
                    inputLength = 0;
                }
            } else
            {
                inputLength = Input.touchCount;
            }
            if (inputLength <= 0)
            {
                mouseIsDown = false;
                // Releasing clears the captured offset, so the next press captures a new offset
                // instead of moving the figure to the pointer.
                offset = new Vector3(-1000, 0, 0);
                resetIdle();
            } else
            {
                mouseIsDown = true;
                Vector3 pos = Utils.getTouchPos(Input.mousePosition);
                if (offset.x == -1000)
                {
                    offset = transform.localPosition - pos;
                }
            }

            if (mouseIsDown)
            {
                Vector3 pos = Utils.getTouchPos(Input.mousePosition);

                float xPos = pos.x + offset.x;
                // The target is clamped to the local positions of the left and right borders, and
                // below to the bottom and top borders.
                if (xPos <= leftBorder.transform.localPosition.x)
                {
                    xPos = leftBorder.transform.localPosition.x;
                }
                if (xPos >= rightBorder.transform.localPosition.x)
                {
                    xPos = rightBorder.transform.localPosition.x;
                }

                float yPos = pos.y + offset.y;
                if (yPos >= topBorder.transform.localPosition.y)
                {
                    yPos = topBorder.transform.localPosition.y;
                }
                if (yPos <= bottomBorder.transform.localPosition.y)
                {
                    yPos = bottomBorder.transform.localPosition.y;
                }

                float zPos = transform.localPosition.z;
                Vector3 movePos = new Vector3(xPos, yPos, zPos);             
                // SmoothDamp eases toward the target with a smooth time of three smoothed frame
                // times.
                transform.localPosition = Vector3.SmoothDamp(transform.localPosition, movePos, ref velocity, 3 * Time.smoothDeltaTime);

                //test auf movement der geteam Figur (Spinetagging)
                if (transform.localPosition.y != lastYPos)
                {
                    if (startMoveTime < 0)
                    {
                        startMoveTime = Time.time;
                    }
                    startRunning();
                } else
                {
                    // The figure goes idle once y stops changing and more than 0.25 s have passed
                    // since the current movement began. For example, movement that starts at 9.9
                    // and stops at 10.0 keeps running until just after 10.15.
                    if (Mathf.Abs(Time.time - startMoveTime) > 0.25f)
                    {
                        startMoveTime = -1000;
                        resetIdle();
                    }
                }
            }
            // lastYPos updates every frame while moveable is set, even when no drag is active.
            lastYPos = transform.localPosition.y;
        }
    }
}
