/*
 * Drives the tennis ball through the serve, the re-serve after a point, speed-ups on returns and a
 * faked height on a flat 2D court. The ball moves only by Rigidbody2D velocity. Update derives a
 * pseudo-height, posDiff, from the x position and uses it to offset the shadow, scale the ball and
 * shadow, and trigger a bounce sound. When the ball leaves through an outside trigger, the point
 * is scored through Tennis. While play continues, the ball re-serves 1.5 s later.
 */
using UnityEngine;

public class TennisBall : MonoBehaviour
{
    public Collider2D ballCollider;
    public Tennis tennis;
    public TennisPlayer player;       
    public Rigidbody2D body;
    public Transform shadow;
    public Transform ballImage;
    public SpriteRenderer ballRenderer;
    [HideInInspector]
    public bool isStarted;
    [HideInInspector]
    public bool isService = true;
    [HideInInspector]
    public string direction = "right";
    private Vector3 startPosition;
    private float sx;
    private float sy;
    private float shadowScale;
    private Vector3 shadowPos;
    private float ballScale;
    private float nullPos;
    /// <summary>
    /// This is the lowest horizontal speed a returned ball leaves with.
    /// </summary>
    private float minVelocity = 15;

    public bool tableSoundEnable = true;
    
    void Start()
    {
        startPosition = transform.localPosition;
        // nullPos is half the start distance from x = 0, and the pseudo-height drops to zero where
        // |x| equals it. For example, a start x of -8 gives a nullPos of 4.
        nullPos = Mathf.Abs(startPosition.x / 2);
        shadowScale = shadow.transform.localScale.x;
        shadowPos = shadow.transform.localPosition;
        ballScale = ballImage.localScale.x;
    }

    public void setToDefaultPosition()
    {
        isService = true;
        isStarted = false;
        body.velocity = new Vector2(0, 0);
        tennis.currentRival.followBall = false;
        transform.localPosition = startPosition;
        transform.localScale = new Vector3(ballScale, ballScale, ballScale);
        shadow.localScale = new Vector3(shadowScale, shadowScale, shadowScale);
        shadow.transform.localPosition = shadowPos;
        ballImage.localScale = new Vector3(ballScale, ballScale, ballScale);
        // Sorting order 400 holds while the ball waits; hit raises it to 600.
        ballRenderer.sortingOrder = 400;
    }

    void setBallOutside()
    {
        tennis.currentRival.moveToDefaultPosition();
        LeanTween.delayedCall(gameObject, 1.0f, resetBall);
    }

    void resetBall()
    {
        setToDefaultPosition();
        LeanTween.delayedCall(gameObject, 0.5f, service);
    }

    public void service()
    {
        isService = true;
        isStarted = false;
        tennis.currentRival.isRunning = false;
        tennis.currentRival.setRacketCollider(false);
        tennis.currentRival.setRacketTrigger(false);
        tennis.currentRival.setService();
        ballCollider.enabled = true;
        // The ball rises 2 units over 0.85 s and is struck at 0.9 s, just after the rise ends.
        // Only the player's racket is armed for the serve.
        LeanTween.delayedCall(gameObject, 0.9f, hit);
        LeanTween.moveLocalY(gameObject, startPosition.y + 2, 0.85f).setEase(LeanTweenType.easeOutCubic);

        player.setRacketCollider(true);
        player.setRacketTrigger(true);
    }

    public void hit()
    {
        ballRenderer.sortingOrder = 600;
        SoundFX.playSound("service", "SFX");
        direction = "right";
        isStarted = true;
        tableSoundEnable = true;
        // With int bounds, velocityX is 5 or 6, which gives a horizontal speed of 10 or 12 after
        // sx. The vertical speed is a float from 1.5 to 5.
        float velocityX = Random.Range(5, 7);
        float velocityY = Random.Range(1.5f, 5);

        sx = 2;
        sy = 1;

        body.velocity = new Vector2(velocityX * sx, velocityY * sy);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.name == "OutsideCyralia")
        {
            // The point goes to whichever rival cyralia is currently facing.
            player.rival.score++;
            tennis.setRivalScore();
        } else if (coll.name == "OutsideRival")
        {
            player.score++;
            tennis.setCyraliaScore();
        } 
        
        // Disabling the collider stops a second outside hit for the same ball until service turns
        // it back on. fightEnable is read after scoring, so a point that ends the set does not
        // re-serve.
        if (coll.name == "OutsideCyralia" || coll.name == "OutsideRival")
        {
            if (tennis.fightEnable)
            {
                setBallOutside();
            }
            ballCollider.enabled = false;
        }
    }

    public void returnBall(string dir)
    {
        tableSoundEnable = true;
        direction = dir;
        float velocityX = body.velocity.x;
        // Enforces at least minVelocity toward dir and keeps any faster speed. For example, an x
        // velocity of 10 returned left becomes -15, while -20 stays -20.
        if (direction == "left")
        {
            if (body.velocity.x > -minVelocity)
            {
                velocityX = -minVelocity;
            }
        } else
        {
            if (body.velocity.x < minVelocity)
            {
                velocityX = minVelocity;
            }
        }
        body.velocity = new Vector2(velocityX, body.velocity.y);
    }

    void Update()
    {
        float posDiff = 0;
        // The serve phase ends once the ball reaches x >= 0, and the bounce sound is re-armed
        // there.
        if (isService)
        {
            if (transform.localPosition.x >= 0)
            {
                isService = false;
                tableSoundEnable = true;
            }
        }
        if (isService && isStarted)
        {
            // While serving, posDiff stays at |start x| / 4, for example 2 for a start x of -8.
            posDiff = Mathf.Abs(nullPos - Mathf.Abs(startPosition.x)) * 0.5f;
        }
        if (direction == "right")
        { 
            if (!isService)
            {
                if (transform.localPosition.x < 0)
                {
                    // Going right, the height holds until x = 0, then falls to zero at x = nullPos
                    // and grows again beyond it. With nullPos 4, x = 4 gives 0 and x = 6 gives 1.
                    posDiff = Mathf.Abs(nullPos - Mathf.Abs(startPosition.x)) * 0.5f;
                } else
                {
                    posDiff = Mathf.Abs(Mathf.Abs(transform.localPosition.x) - nullPos) * 0.5f;
                }
            }
        }
        if (direction == "left")
        {
            // Going left mirrors this: the height stays constant while x > 0 and reaches zero at x
            // = -nullPos.
            if (transform.localPosition.x > 0)
            {
                posDiff = Mathf.Abs(nullPos - Mathf.Abs(startPosition.x)) * 0.5f;
            } else
            {
                posDiff = Mathf.Abs(nullPos - Mathf.Abs(transform.localPosition.x)) * 0.5f;
            }
        }

        ballImage.position = transform.position;

        if (isStarted)
        {
            float posX = transform.localPosition.x;
            float posY = transform.localPosition.y - Mathf.Abs(posDiff);
            shadow.localPosition = new Vector3(posX, posY, shadow.transform.localPosition.z);

            // Height shrinks the shadow and grows the ball image by posDiff / 20, so a posDiff of
            // 2 changes each scale by 0.1.
            float scale = shadowScale - (posDiff / 20);
            shadow.localScale = new Vector3(scale, scale, scale);

            scale = ballScale + (posDiff / 20);
            ballImage.localScale = new Vector3(scale, scale, scale);

            if (isStarted)
            {
                if (tableSoundEnable)
                {
                    // The ground sound plays once per flight, the first time posDiff drops to 0.1
                    // or below, until a hit, return or crossing of x = 0 re-arms it.
                    if (posDiff <= 0.1f)
                    {
                        tableSoundEnable = false;
                        SoundFX.playSound("ground", "SFX");
                    }
                }
            }
        }
    }
}
