/*
 * Runs the hammer-throw round: a press starts the thrower spinning, with speed building over
 * timeToFinalSpeed, and a later press or release after 2.5 seconds lets the current hammer fly.
 * The flight length comes from charge time and release angle. LeanTween chains then move the
 * hammer, shadow and camera through the flight, the landing (jump), the roll and the camera's
 * return, ending in getNewHammer, which loads the next hammer from the list. The best throw is
 * kept in topDistance. Once the list is empty, finish ranks it against two randomly placed rival
 * marks, registers a medal and hands the order to gameBase.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.SocialPlatforms;

public class HammerwurfBehaviour : MonoBehaviour
{
    public GameObject shadow;
    public SpriteRenderer hinnerkCircle;
    public SpriteRenderer heinCircle;
    public GameObject hinnerkWimpel;
    public GameObject heinWimpel;

    public float radius;
    public float finalSpeed;
    public float timeToFinalSpeed;
    public float maxDistance;

    public float minThrowSpeed;
    public float maxThrowSpeed;
    public float maxShadowOffset;
    [Range(0, 0.3f)]
    public float maxAddToHammerScale;
    [Range(0, 0.9f)]
    public float maxSubToShadowScale;

    public List<GameObject> hammers;
    public GameObject dentHolder;

    public GameBase gameBase;

    public AnimationCurve mainFlyCurve;
    public AnimationCurve scaleCurve;

    private int turnIndex = 4;
    private float time;
    private float timeInThrow;
    private float hinnerkDist;
    private float heinDist;

    private bool playSwoosh;

    private float distance;
    /// <summary>
    /// Longest throw so far, updated in finishThrow and used for ranking in finish.
    /// </summary>
    private float topDistance;
    /// <summary>
    /// maxShadowOffset as set in the Inspector, restored before each new hammer.
    /// </summary>
    private float defaultMaxShadowOffset;
    private float topShadowOffset;

    private bool hasThrown;
    private bool inThrow;
    private bool inAir;
    private bool finished;
    private GameObject hammer;

    private Vector3 camStartPos;
    private Vector3 hammerStartPos;
    private Vector3 direction;
    private Vector3 middleTransform;

    void Awake()
    {
        Vector3 direction = new Vector3(1, 0.2f, 0);
        direction = direction.normalized;
        // Rival marks fall between half and four fifths of maxDistance, for example 10 to 16 when
        // maxDistance is 20.
        hinnerkDist = Random.Range(maxDistance * 0.5f, maxDistance * 0.8f);

        direction = direction * (hinnerkDist + 0.7f);
        hinnerkWimpel.transform.position = transform.position + direction;

        hinnerkCircle.transform.position = new Vector3(hinnerkDist, 0, 0);
        hinnerkCircle.transform.position = transform.position;
        // The circle's scale is the mark's diameter plus 2 percent. Its material receives the
        // radius and the unpadded diameter.
        hinnerkCircle.transform.localScale = new Vector3(hinnerkDist * 2 + 0.02f * hinnerkDist, hinnerkDist * 2 + 0.02f * hinnerkDist, 1);
        hinnerkCircle.material.SetFloat("_radius", hinnerkDist);
        hinnerkCircle.material.SetFloat("_objectScale", hinnerkDist * 2);
        hinnerkCircle.material.SetColor("_Color", new Color32(96, 197, 172, 255));

        heinDist = Random.Range(maxDistance * 0.5f, maxDistance * 0.8f);
        int counter = 0;
        // Redraws the second rival's distance until the two marks are at least one unit apart,
        // giving up after 100 tries so Awake cannot loop forever.
        while (Mathf.Abs(heinDist - hinnerkDist) < 1 && counter < 100)
        {
            heinDist = Random.Range(maxDistance * 0.5f, maxDistance * 0.8f);
            counter++;
        }

        heinCircle.transform.position = new Vector3(heinDist, 0, 0);
        direction = new Vector3(1, 0.1f, 0);
        direction = direction.normalized;
        direction = direction * (heinDist + 0.7f);
        heinWimpel.transform.position = transform.position + direction;

        heinCircle.transform.position = transform.position;
        heinCircle.transform.localScale = new Vector3(heinDist * 2 + 0.02f * heinDist, heinDist * 2 + 0.02f * heinDist, 1);
        heinCircle.material.SetFloat("_radius", heinDist);
        heinCircle.material.SetFloat("_objectScale", heinDist * 2);
        heinCircle.material.SetColor("_Color", new Color32(193, 64, 43, 255));

        hammer = hammers[0];

        camStartPos = Camera.main.transform.position;
        hammerStartPos = hammer.transform.position;
        middleTransform = transform.position;

        defaultMaxShadowOffset = maxShadowOffset;
    }

    void Update()
    {
        if (!hasThrown && !finished)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A press counts unless it lies in the top-left corner: the left tenth of the
                // width and the top 15 percent of the height, since mouse y runs up from the
                // bottom.
                if (Input.mousePosition.x > Screen.width * 0.1f || Input.mousePosition.y < Screen.height * 0.85f)
                {
                    inThrow = true;

                    // The ProCamera2D follow is switched off so the tweens below can move the
                    // camera directly.
                    if (ProCamera2D.Instance)
                        ProCamera2D.Instance.enabled = false;

                    camStartPos = Camera.main.transform.position;
                }
            }

            if (inThrow)
            {
                // time stops growing once it passes timeToFinalSpeed, which caps both the spin
                // speed and the charge fed into throwHammer.
                if (time <= timeToFinalSpeed) { time += Time.deltaTime; }
                rotate();
            }

            // Either a release or a new press throws, but only after 2.5 seconds of charging.
            if ((Input.GetMouseButtonUp(0) && time > 2.5f) || (Input.GetMouseButtonDown(0) && time > 2.5f))
            {
                if (!hasThrown)
                {
                    if (Input.mousePosition.x > Screen.width * 0.1f || Input.mousePosition.y < Screen.height * 0.85f)
                    {
                        LeanTween.cancel(gameObject);
                        throwHammer();
                        hasThrown = true;
                    }
                }
            }
        }

        if (inAir)
        {
            // The shadow drop peaks midway. distanceBetween becomes how far the hammer is from the
            // halfway point, so for a 10-unit throw it is 5 at launch and 0 five units out. That
            // value is passed to Utils.convertRange with range distance/2 to 0 and target 0 to
            // topShadowOffset, then clamped.
            float distanceBetween = Vector3.Distance(hammer.transform.position, middleTransform);
            distanceBetween = Mathf.Abs((distance / 2f) - distanceBetween);
            float currentShadowOffset = Utils.convertRange((distance / 2f), 0, 0, topShadowOffset, distanceBetween);
            currentShadowOffset = Mathf.Clamp(currentShadowOffset, 0, maxShadowOffset);

            shadow.transform.position = new Vector3(hammer.transform.position.x, hammer.transform.position.y - currentShadowOffset, hammer.transform.position.z);
        }
    }

    private void rotate()
    {
        if (playSwoosh)
        {
            // Rotation runs clockwise, so z falls from 360 toward 0. The swoosh plays once per
            // turn, when z drops below 198 after having been above it.
            if (transform.localRotation.eulerAngles.z < 198)
            {
                SoundFX.playSound("cyraliaSwoosh", "SFX");
                playSwoosh = false;
            }
        }

        if (!playSwoosh)
        {
            if (transform.localRotation.eulerAngles.z > 198)
            {
                playSwoosh = true;
            }
        }
        // Spin speed rises with charge time toward finalSpeed. Because it is multiplied by
        // deltaTime, it is in degrees per second.
        float currentSpeed = Utils.convertRange(0, timeToFinalSpeed, 1, finalSpeed, time);
        transform.Rotate(new Vector3(0, 0, -currentSpeed) * Time.deltaTime);
    }

    private void throwHammer()
    {
        // Unparenting stops the hammer from turning with the thrower. Its child 0, which
        // getNewHammer later uses as the shadow, is switched on.
        hammer.transform.parent = null;
        hammer.transform.GetChild(0).gameObject.SetActive(true);

        direction = (hammer.transform.position - transform.position).normalized;
        // Vector3.Angle is unsigned, so a release within 45 degrees above or below the +x axis
        // counts as a valid throw.
        float angleToX = Vector3.Angle(direction, Vector3.right);

        if (angleToX < 45)
        {
            float currentDistance = Utils.convertRange(0, timeToFinalSpeed, 0, maxDistance, time);
            // The charged distance is scaled by a factor passed as 0.5 at 45 degrees and 1 at 0
            // degrees, so a straighter release carries further.
            currentDistance = Utils.convertRange(45, 0, 0.5f, 1, angleToX) * currentDistance;
            direction = direction * (currentDistance);
        }
        else
        {
            // An off-angle release carries the hammer only out to the spin radius.
            direction = direction * radius;
            SoundFX.playSound("diskusFailed", "SFX");
        }

        float currentThrowSpeed = Utils.convertRange(0, timeToFinalSpeed, minThrowSpeed, maxThrowSpeed, time);
        // This ends up as a duration, not a speed: the throw length divided by a speed picked from
        // the charge time, so a longer charge gives a quicker flight.
        currentThrowSpeed = direction.magnitude / currentThrowSpeed;

        distance = direction.magnitude;
        topShadowOffset = Utils.convertRange(0, maxDistance, 0, maxShadowOffset, distance);
        if (angleToX < 45)
        {
            // A valid throw lands via jump, which chains to roll and then resetCamera. A failed
            // throw goes straight to resetCamera.
            LeanTween.move(hammer, transform.position + direction, currentThrowSpeed).setEase(mainFlyCurve).setOnComplete(jump);
            LeanTween.rotateAround(hammer, Vector3.forward, -360, currentThrowSpeed);
        }
        else
        {
            LeanTween.move(hammer, transform.position + direction, currentThrowSpeed).setEase(mainFlyCurve).setOnComplete(resetCamera);
        }

        // The hammer grows and the shadow shrinks with throw length over 0 to 20 units, capped by
        // the two Range fields.
        float hammerScale = hammer.transform.localScale.x + Utils.convertRange(0, 20f, 0, maxAddToHammerScale, distance);
        float shadowScale = shadow.transform.localScale.x - Utils.convertRange(0, 20f, 0, maxSubToShadowScale, distance);
        LeanTween.scale(hammer, new Vector3(hammerScale, hammerScale, 1), currentThrowSpeed).setEase(scaleCurve);
        LeanTween.scale(shadow, new Vector3(shadowScale, shadowScale, 1), currentThrowSpeed).setEase(scaleCurve);
        Vector3 offsetFromCharacterToCamera = Camera.main.transform.position - transform.position;
        // The camera keeps its current offset from the thrower and arrives together with the
        // hammer, on the same ease curve.
        LeanTween.move(Camera.main.gameObject, transform.position + direction + offsetFromCharacterToCamera, currentThrowSpeed).setEase(mainFlyCurve);

        playSwoosh = false;
        SoundFX.stopSound("cyraliaSwoosh", "SFX");
        SoundFX.playSound("cyraliaLetGo", "SFX");

        inAir = true;
    }

    void jump()
    {
        if(distance > heinDist && distance > hinnerkDist)
        {
            SoundFX.playSound("diskusWin", "SFX");
        }

        inAir = false;
        // Each landing uses up a dent. Unparenting child 0 from dentHolder leaves the next dent as
        // child 0 for the following throw.
        GameObject dent = dentHolder.transform.GetChild(0).gameObject;
        dent.transform.position = hammer.transform.position;
        dent.SetActive(true);
        dent.transform.parent = null;
        // Landing strength from 0 to 1, passed over 0 to 20 units of throw length. It sets how far
        // the shadow slides below the hammer and how much it shrinks.
        float currentDistanceToMove = Mathf.Clamp(Utils.convertRange(0, 20, 0, 1f, direction.magnitude), 0, 1);
        float time = 0.5f;
        LeanTween.move(hammer, hammer.transform.position + (direction/4f), time).setOnComplete(roll);
        LeanTween.value(shadow, moveOffsetToHammer, -0.05f, -(currentDistanceToMove * 1.25f), time).setEase(scaleCurve);
        shadow.transform.localScale = new Vector3(1,1,1);
        LeanTween.scale(shadow, new Vector3(1 - (currentDistanceToMove * 0.5f), 1 - (currentDistanceToMove * 0.5f), 1 - (currentDistanceToMove * 0.5f)), time).setEase(scaleCurve);
        SoundFX.setVolume(1f, "diskusHit", "SFX");
        SoundFX.playSound("diskusHit", "SFX");
    }

    void moveOffsetToHammer(float offset)
    {
        shadow.transform.position = new Vector3(hammer.transform.position.x, hammer.transform.position.y + offset, hammer.transform.position.z);
    }

    void roll()
    {
        inAir = false;
        // Rolls a further one ninth of the throw vector, then the camera's return begins.
        LeanTween.move(hammer, hammer.transform.position + (direction / 9f), 0.7f).setEase(LeanTweenType.easeOutCubic).setOnComplete(resetCamera);
        SoundFX.setVolume(0.2f, "diskusHit", "SFX");
        SoundFX.playSound("diskusHit", "SFX");
        SoundFX.playSound("diskusDrag", "SFX");
    }

    private void resetCamera()
    {
        // camStartPos was captured at the press that began this throw. getNewHammer runs only
        // after the camera is back.
        LeanTween.move(Camera.main.gameObject, camStartPos, 2).setEase(LeanTweenType.easeInOutSine).setDelay(0.5f).setOnComplete(getNewHammer);
    }

    private void getNewHammer()
    {
        // Index 0 is the hammer just thrown, so removing it brings the next hammer to the front.
        hammers.RemoveAt(0);
        middleTransform = transform.position;
        maxShadowOffset = defaultMaxShadowOffset;
        if (hammers.Count > 0)
        {
            // The spin restarts from 180 degrees, and the new hammer is reparented at
            // hammerStartPos, where the first one began.
            transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            hammer = hammers[0];
            hammer.transform.position = hammerStartPos;
            hammer.transform.parent = transform;

            shadow = hammer.transform.GetChild(0).gameObject;
            shadow.SetActive(false);
            finishThrow();
        }
        else
        {
            finishThrow();
            finish();
        }
    }

    private void finishThrow()
    {
        inAir = false;
        hasThrown = false;
        inThrow = false;
        time = 0;
        
        shadow.transform.position = new Vector3(hammer.transform.position.x, hammer.transform.position.y, hammer.transform.position.z);
        // direction still holds the last throw vector, so its length is this throw's distance.
        distance = direction.magnitude;
        if(distance > topDistance)
        {
            topDistance = distance;
        }
    }

    void finish()
    {
        Debug.Log("Finish");
        finished = true;
        SoundFX.setVolume(0, "finalApplaus", "SFX");
        SoundFX.playSound("finalApplaus", "SFX");
        SoundFX.fadeToVolume(0.38f, 2f, "finalApplaus", "SFX");

        // Place is one plus the number of rival marks beyond the best throw.
        int position = 1;
        if (topDistance < hinnerkDist) { position += 1; }
        if (topDistance < heinDist) { position += 1; }
        string medal;
        if (position == 1)
        {
            medal = "GoldMedal";
        }
        else if (position == 2)
        {
            medal = "SilverMedal";
        }
        else
        {
            medal = "BronzeMedal";
        }

        float cyraliaDist = topDistance;

        // Builds the finishing order, best first: Cyralia, then Hein before or after her, then
        // Hinnerk at the front, middle or end. For example, Hein 8, Hinnerk 10 and Cyralia 9 give
        // Hinnerk, Cyralia, Hein.
        gameBase.runningInList.Add("Cyralia");
        if (heinDist > cyraliaDist)
        {
            gameBase.runningInList.Insert(0, "Hein");            
        }
        else
        {
            gameBase.runningInList.Add("Hein");
        }
        if (hinnerkDist > cyraliaDist && hinnerkDist > heinDist)
        {
            gameBase.runningInList.Insert(0, "Hinnerk");
        }
        else if (hinnerkDist > cyraliaDist && hinnerkDist < heinDist
            || hinnerkDist < cyraliaDist && hinnerkDist > heinDist)
        {
            gameBase.runningInList.Insert(1, "Hinnerk");
        }
        else if (hinnerkDist < cyraliaDist && hinnerkDist < heinDist)
        {
            gameBase.runningInList.Add("Hinnerk");
        }

        gameBase.cyraliaPosition = position;

        Main main = GameObject.Find("Main").GetComponent<Main>();
        main.registerMedal("Diskus", medal);
        Invoke("preparePodium", 1.5f);
        Debug.Log(position);
    }

    private void preparePodium()
    {
        gameBase.preparePodium();
    }
}
