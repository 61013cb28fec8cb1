/*
 * Plays the trampoline event as a chain of LeanTween callbacks, then compares the player's height
 * with two random opponent heights. After prepare moves the camera, the first tap starts the loop
 * bounce, defaultJump, fall, bounce. Releasing the button during a bounce cancels it and calls
 * jump with a multiplier taken from how deep the player has sunk. Once jumps reaches
 * numberOfJumps, fall hands over to lastBounce, lastJump, lastFall and endBounce. finish then
 * shows three judge scores and fills GameBase the way the canoe race does.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine.UI;
using Spine.Unity;

public class TrampolinBehaviour : MonoBehaviour {

    public GameObject cyralia;
    public MeshRenderer cyraliaSpine;
    public SkeletonAnimation animCyraliaSpine;

    public GameObject tuch;

    public GameObject fahneCyralia;
    public GameObject fahneHinnerk;
    public GameObject fahneHein;

	public AnimationCurve jumpCurve;
	public AnimationCurve fallCurve;
    public AnimationCurve bounceCurve;
	public AnimationCurve endBounceCurve;

	public int numberOfJumps;
	
	[Range(1, 5)]
	public float maxTrampolinStretch;

	[Range(5, 20)]
	public float defaultJumpHeight;
	
	[Range(10, 80)]
	public float maxJumpHeight;
	
	[Range(0, 20)]
	public float unitsPerSecondInJump; 
	
	private bool isInBounce;
	
	private bool waitingForStart;
	private bool started;


    public Text judge01Text;
    public Text judge02Text;
    public Text judge03Text;

	private int jumps;
	private float extentY;
	private float time;
	/// <summary>
	/// Height of the previous jump; the next jump is scaled from it.
	/// </summary>
	private float lastJumpHeight;
    /// <summary>
    /// Best jump height, the only input to the judges' scores.
    /// </summary>
    private float highestJump;
    private float hinnerkJumpHeight;
    private float heinJumpHeight;
	
	private float currentTrampolinStretch;

	private GameObject mainCamera;

    public GameBase gameBase;
    
	// Use this for initialization
    void Awake()
    {
        // These are integer overloads, so Hinnerk gets 25 to 47 and Hein 23 to 42. Both are
        // redrawn until they are at least 5 apart.
        this.hinnerkJumpHeight = Random.Range(25, 48);
        this.heinJumpHeight = Random.Range(23, 43);

        while (Mathf.Abs(hinnerkJumpHeight - heinJumpHeight) < 5)
        {
            this.hinnerkJumpHeight = Random.Range(25, 48);
            this.heinJumpHeight = Random.Range(23, 43);
        }

        fahneHinnerk.transform.position = new Vector3(fahneHinnerk.transform.position.x, this.tuch.transform.position.y + extentY + hinnerkJumpHeight + extentY, 0);

        fahneHein.transform.position = new Vector3(fahneHein.transform.position.x, this.tuch.transform.position.y + extentY + heinJumpHeight + extentY, 0);
    }

	public void prepare ()
	{
        this.mainCamera = Camera.main.gameObject;

        mainCamera.GetComponent<ProCamera2D>().enabled = false;

        LeanTween.moveY(mainCamera.gameObject, cyralia.transform.position.y, 1.5f).setOnComplete(waitForStart).setEase(LeanTweenType.easeInOutCubic);
		
		this.extentY = cyraliaSpine.bounds.extents.y;
		jumps = 0;
		
		// Starting at defaultJumpHeight makes the first bounce and jump behave as if a default
		// jump came before them.
		lastJumpHeight = defaultJumpHeight;
        highestJump = defaultJumpHeight;
	}
	
	void waitForStart ()
	{
		this.waitingForStart = true;
	}
	
	private void bounce ()
	{
		isInBounce = true;
        // Bounce duration comes from Utils.convertRange with lastJumpHeight, the input range 0 to
        // maxJumpHeight and the output range 0.8 to 0.4.
        time = Utils.convertRange(0, maxJumpHeight, 0.8f, 0.4f, lastJumpHeight);

        currentTrampolinStretch = Utils.convertRange(defaultJumpHeight, maxJumpHeight, 1.4f, maxTrampolinStretch, lastJumpHeight);
        float tuchScale = Utils.convertRange(defaultJumpHeight, maxJumpHeight, 0.5f, 1f, lastJumpHeight);

        LeanTween.moveY(cyralia, cyralia.transform.position.y - currentTrampolinStretch, time).setEase(bounceCurve);
        LeanTween.scaleY(tuch, tuchScale, time).setEase(bounceCurve);
        // Only the camera tween carries the callback, so Update's cancel of mainCamera on release
        // stops defaultJump from running.
        LeanTween.moveY(mainCamera, cyralia.transform.position.y - currentTrampolinStretch, time).setEase(bounceCurve).setOnComplete(defaultJump);

        SoundFX.playSound("bounce", "SFX");
	}
	
	private void defaultJump ()
	{
		isInBounce = false;

        // Without a timed release each jump is 75% of the previous one, but never below
        // defaultJumpHeight. With default 10 and max 40, a 20 becomes 15, then 11.25, then 10.
        float jumpUp = Mathf.Clamp(lastJumpHeight * 0.75f, defaultJumpHeight, maxJumpHeight);

        // Duration is the distance divided by unitsPerSecondInJump, times a factor from
        // convertRange with the output range 1 to 0.7 over the jump-height range.
        time = Mathf.Abs(jumpUp - cyralia.transform.position.y)/ unitsPerSecondInJump * Utils.convertRange(defaultJumpHeight, maxJumpHeight, 1f, 0.7f, jumpUp);
		
		jumps++;
		
        lastJumpHeight = jumpUp;

        // The floor of a convertRange result in 0 to 3.9 picks one of the four trick animations in
        // setAnimation.
        setAnimation((int)Mathf.Floor(Utils.convertRange(defaultJumpHeight, maxJumpHeight, 0, 3.9f, jumpUp)));
        LeanTween.moveY(cyralia, cyralia.transform.position.y + jumpUp, time).setEase(jumpCurve);
        LeanTween.moveY(mainCamera, cyralia.transform.position.y + jumpUp, time).setEase(jumpCurve).setOnComplete(fall);

        SoundFX.playSound("swoosh", "SFX");
	}
	
	private void jump (float multiplier)
	{
		isInBounce = false;

        // With default 10, max 40, last jump 20 and multiplier 1.4, this gives 28; a multiplier of
        // 0.5 gives 10 after the clamp.
        float jumpUp = Mathf.Clamp(lastJumpHeight * multiplier, defaultJumpHeight, maxJumpHeight);

        time = Mathf.Abs(jumpUp - cyralia.transform.position.y) / unitsPerSecondInJump * Utils.convertRange(defaultJumpHeight, maxJumpHeight, 1f, 0.7f, jumpUp);
		
		jumps++;
		
        lastJumpHeight = jumpUp;

        if (jumpUp > highestJump)
        {
            highestJump = jumpUp;
            // Tells fall to move the player's flag to this jump's peak.
            this.setHeightIndicator = true;
        }

        setAnimation((int)Mathf.Floor(Utils.convertRange(defaultJumpHeight, maxJumpHeight, 0, 3.9f, jumpUp)));
        LeanTween.moveY(cyralia, tuch.transform.position.y + jumpUp, time).setEase(jumpCurve);
        LeanTween.moveY(mainCamera, tuch.transform.position.y + jumpUp, time).setEase(jumpCurve).setOnComplete(fall);

        SoundFX.playSound("swoosh", "SFX");
	}
	
	private bool setHeightIndicator = true;

	private void fall ()
	{
        if (this.setHeightIndicator)
        {
            fahneCyralia.transform.position = new Vector3(fahneCyralia.transform.position.x, cyralia.transform.position.y + extentY, 0);
            setHeightIndicator = false;
        }

        if (lastJumpHeight >= maxJumpHeight)
        {
            SoundFX.playSound("topOfTheWorld", "SFX");
        }

		// fall runs at the peak of each jump, and the jump count decides whether the loop goes on
		// or the final sequence starts.
		if(jumps < numberOfJumps)
		{
			LeanTween.moveY(cyralia, tuch.transform.position.y + extentY, time).setEase(fallCurve);
			LeanTween.moveY(mainCamera, tuch.transform.position.y + extentY, time).setEase(fallCurve).setOnComplete(bounce);
		}
		else
		{
			LeanTween.moveY(cyralia, tuch.transform.position.y + extentY, time).setEase(fallCurve);
			LeanTween.moveY(mainCamera, tuch.transform.position.y + extentY, time).setEase(fallCurve).setOnComplete(lastBounce);
		}
	}

    /// <summary>
    /// isInBounce stays false here, so releasing the button during this bounce does not call jump;
    /// the last jump always goes to defaultJumpHeight.
    /// </summary>
    private void lastBounce()
    {
        float time = Utils.convertRange(0, maxJumpHeight, 0.8f, 0.4f, lastJumpHeight);

        currentTrampolinStretch = Utils.convertRange(defaultJumpHeight, maxJumpHeight, 1.4f, maxTrampolinStretch, lastJumpHeight);
        float tuchScale = Utils.convertRange(defaultJumpHeight, maxJumpHeight, 0.5f, 1f, lastJumpHeight);

        LeanTween.moveY(cyralia, cyralia.transform.position.y - currentTrampolinStretch, time).setEase(bounceCurve);
        LeanTween.scaleY(tuch, tuchScale, time).setEase(bounceCurve);
        LeanTween.moveY(mainCamera, cyralia.transform.position.y - currentTrampolinStretch, time).setEase(bounceCurve).setOnComplete(lastJump);

        SoundFX.playSound("bounce", "SFX");
    }
	
	private void lastJump ()
	{
        LeanTween.moveY(cyralia, tuch.transform.position.y + defaultJumpHeight, 0.8f).setEase(jumpCurve);
        LeanTween.moveY(mainCamera, tuch.transform.position.y + defaultJumpHeight, 0.8f).setEase(jumpCurve).setOnComplete(lastFall);

        SoundFX.playSound("swoosh", "SFX");
	}
	
	private void lastFall ()
	{
		LeanTween.moveY(cyralia, tuch.transform.position.y + extentY, 0.75f).setEase(fallCurve);
		LeanTween.moveY(mainCamera, tuch.transform.position.y + extentY, 0.75f).setEase(fallCurve).setOnComplete(endBounce);
	}
	
	private void endBounce ()
	{
		LeanTween.moveY(cyralia, cyralia.transform.position.y - 1.4f, 1.0f).setEase(endBounceCurve);
		LeanTween.scaleY(tuch, 0.5f, 1.0f).setEase(endBounceCurve);
		LeanTween.moveY(mainCamera, cyralia.transform.position.y - 1.4f, 1.0f).setEase(endBounceCurve).setOnComplete(endJumping);

        SoundFX.playSound("bounce", "SFX");
	}
	
	private void endJumping ()
	{
		Debug.Log ("End");
        finish();
	}

    private void setAnimation (int animationNumber)
    {
        // Values outside 0 to 3 leave the current animation playing.
        if (animationNumber == 0)
        {
            animCyraliaSpine.state.SetAnimation(0, "trampoline_03_Trick_roll", false);
        }
        else if (animationNumber == 1)
        {
            animCyraliaSpine.state.SetAnimation(0, "trampoline_03_Trick2", false);
        }
        else if (animationNumber == 2)
        {
            animCyraliaSpine.state.SetAnimation(0, "trampoline_03_Trick", false);
        }
        else if (animationNumber == 3)
        {
            animCyraliaSpine.state.SetAnimation(0, "trampoline_03_Trick_kranich", false);
        }
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			// Taps before the camera arrives are ignored; the first tap after it arrives starts
			// the jump loop.
			if(started || waitingForStart)
			{
                this.animCyraliaSpine.state.SetAnimation(0, "trampoline_01_shrink", false);
                if (waitingForStart)
				{
					waitingForStart = false;
					started = true;
					bounce ();
				}
			}
		}
		
		if(Input.GetMouseButtonUp(0) && started)
		{
            this.animCyraliaSpine.state.SetAnimation(0, "trampoline_02_expand", false);
            if (isInBounce)
			{
				LeanTween.cancel(cyralia);
				LeanTween.cancel(mainCamera);
				
				// Depth below the resting point (the top of tuch plus extentY), passed to
				// convertRange with 0 to currentTrampolinStretch and 0.5 to 1.4.
				float multiplier = Mathf.Abs (((tuch.transform.position.y + extentY) - cyralia.transform.position.y));
				
				multiplier = Utils.convertRange(0, currentTrampolinStretch, 0.5f, 1.4f, multiplier);
				jump (multiplier);
			}
		}
        
        // The flag only ever moves up, so it marks the highest point the player has reached.
        if (this.fahneCyralia.transform.position.y < cyralia.transform.position.y + extentY)
        {
            this.fahneCyralia.transform.position = new Vector3(this.fahneCyralia.transform.position.x, this.cyralia.transform.position.y + extentY, this.fahneCyralia.transform.position.z);
        }
	}

    void finish()
    {
        // The applause starts silent and fades up to 0.38 over 2 s.
        SoundFX.setVolume(0f, "finalApplaus", "SFX");
        SoundFX.playSound("finalApplaus", "SFX");

        SoundFX.fadeToVolume(0.38f, 2f, "finalApplaus", "SFX");

        // highestJump goes through convertRange with the output range 1 to 10, then is truncated
        // to an int and clamped to 0 to 10.
        int judgeThePlayer = Mathf.Clamp((int)Utils.convertRange(this.defaultJumpHeight, this.maxJumpHeight, 1f, 10f, this.highestJump), 0, 10);

        // Random.Range with ints excludes its upper bound, so each of the other judges gives the
        // score or one less (7 gives 6 or 7), then clamps to 1..10 or 2..10.
        int judgeA = Mathf.Clamp(Random.Range(judgeThePlayer - 1, judgeThePlayer + 1), 1, 10);
        int judgeB = Mathf.Clamp(Random.Range(judgeThePlayer - 1, judgeThePlayer + 1), 2, 10);

        judge01Text.text = judgeThePlayer.ToString();
        judge02Text.text = judgeA.ToString();
        judge03Text.text = judgeB.ToString();

        judge01Text.transform.parent.parent.gameObject.SetActive(true);
        judge02Text.transform.parent.parent.gameObject.SetActive(true);
        judge03Text.transform.parent.parent.gameObject.SetActive(true);

        LeanTween.moveLocalY(judge01Text.transform.parent.parent.gameObject, judge01Text.transform.parent.parent.localPosition.y + 5.6f, 0.3f);
        LeanTween.moveLocalY(judge02Text.transform.parent.parent.gameObject, judge02Text.transform.parent.parent.localPosition.y + 5.6f, 0.3f).setDelay(0.2f);
        LeanTween.moveLocalY(judge03Text.transform.parent.parent.gameObject, judge03Text.transform.parent.parent.localPosition.y + 5.6f, 0.3f).setDelay(0.2f);

        //SET INDICATORS
        float hCyralia = this.fahneCyralia.transform.position.y;
        float hHein = this.fahneHein.transform.position.y;
        float hHinnerk = this.fahneHinnerk.transform.position.y;

        int position = 1;

        // The ranking uses flag heights, not scores: each opponent flag strictly above the
        // player's costs one place.
        if (hHein > hCyralia)
        {
            position += 1;
        }
        if (hHinnerk > hCyralia)
        {
            position += 1;
        }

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

        this.gameBase.runningInList.Add ("Cyralia");

        if (hHein > hCyralia)
        {
            this.gameBase.runningInList.Insert(0, "Hein");
        }
        else
        {
            this.gameBase.runningInList.Add ("Hein");
        }

        if (hHinnerk > hCyralia && hHinnerk > hHein)
        {
            this.gameBase.runningInList.Insert(0, "Hinnerk");
        }
        else if (hHinnerk > hCyralia && hHinnerk < hHein ||
            hHinnerk < hCyralia && hHinnerk > hHein)
        {
            this.gameBase.runningInList.Insert(1, "Hinnerk");
        }
        else if (hHinnerk < hCyralia && hHinnerk < hHein)
        {
            this.gameBase.runningInList.Add ("Hinnerk");
        }

        this.gameBase.cyraliaPosition = position;

        Main main = GameObject.Find("Main").GetComponent<Main>();

        main.registerMedal("Trampolin", medal);

        // Invoked by name; preparePodium then resets the camera 0.6 s later.
        Invoke("preparePodium", 2.8f);
        Debug.Log(position);

    }

    void preparePodium()
    {
        this.gameBase.preparePodium();
        LeanTween.delayedCall(0.6f, this.resetCamera);
    }

    public void resetCamera()
    {
        // Camera position and field of view are set directly, with no tween.
        Camera.main.transform.position = new Vector3(0, 0f, -10f);
        Camera.main.fieldOfView = 75;
    }
}
