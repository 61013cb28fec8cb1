/*
 * Drives a computer-controlled canoe that strokes at random intervals instead of on taps, using
 * the same force formula and finish test as KanuBehaviour. KanuBehaviour sets started and later
 * reads totalTime, and each boat reports its finish through the shared KanuBehaviour.countFinish.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class OpponentKanuBehaviour : MonoBehaviour {

    public bool started = false;

    public bool finished = false;

    public float totalTime = 0;

    private float time = 0f;

    private float offset;

    private float extentX;

    private float goalPos;

    public Transform goal;

    private GameObject kanuSprite;

    public KanuBehaviour main;

    public RectTransform endPanel;

    public SkeletonAnimation animOpponent;

    private Rigidbody2D body;

    void Start () {
        kanuSprite = this.transform.Find("KanuSprite").gameObject;
        extentX = kanuSprite.GetComponent<SpriteRenderer>().bounds.extents.x;
        goalPos = goal.position.x;
        body = GetComponent<Rigidbody2D>();
        setOffset();
        // Because time starts 0.2 to 0.5 s below offset, the first stroke fires that long after
        // the race starts.
        time = offset - Random.Range (0.2f, 0.5f);

    }

    public void startPrepareAnim()
    {
        animOpponent.state.SetAnimation(0, "kanu_01_get_set", false);
    }
	
	// Update is called once per frame
	void Update () {
        if (!this.finished 
            && this.started)
        {
            time += Time.deltaTime;
            totalTime += Time.deltaTime;

            if (time >= offset)
            {
                // offset is both the wait before a stroke and its strength: 0.8 s gives 0.64 × 150
                // = 96, and anything above 1 s is capped to give 150.
                if (offset > 1)
                {
                    offset = 1f;
                }
                offset = Mathf.Pow(offset , 2f);
                body.AddRelativeForce(new Vector2(offset * 150f, 0f));
                reset();
                animOpponent.timeScale = 1.1f;
                animOpponent.state.SetAnimation(0, "kanu_02_row", false);
            }

            if (kanuSprite.transform.position.x + extentX > goalPos)
            {
                finish();
            }
        }
	}

    private void setOffset ()
    {
        offset = Random.Range (0.6f, 1.3f);
    }

    private void reset()
    {
        time = 0;
        setOffset();
    }

    private void finish()
    {



        // main.finishCounter is checked before countFinish adds this boat, so 0 means it finished
        // first.
        if (main.finishCounter == 0)
        {
            animOpponent.timeScale = 1f;
            animOpponent.state.SetAnimation(0, "kanu_04_winning", true);
        }
        else
        {
            animOpponent.timeScale = 1f;
            animOpponent.state.SetAnimation(0, "kanu_03_lose", true);
        }

        finished = true;
        main.countFinish();
    }
}
