/*
 * Drives the score cards and the waving hand that drop into view after a dive. Each one starts at
 * a height set at start-up and moves to its scene height when shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class HighDivingResultPanel : MonoBehaviour
{
    public Text label;
    public SkeletonAnimation skeletonAnimation;

    Vector3 defaultPosition;
    Vector3 startPosition;
    public bool isHand;

    // Use this for initialization
    void Start()
    {
        defaultPosition = this.transform.position;
        // The start height is the scene y doubled: y 3 becomes 6, while y 0 stays where it is.
        startPosition = new Vector3(this.transform.position.x, this.transform.position.y * 2, this.transform.position.z);
        setToStartPosition();
    }

    public void setToStartPosition()
    {
        this.transform.position = startPosition;
        if (isHand)
        {
            skeletonAnimation.state.SetAnimation(0, "00_idle", false);
        }
    }

    public void setLabel(float ranking)
    {
        int score = 1;
        if (ranking == 3)
        {
            // Integer Range excludes its top value, so rank 3 shows 1 to 3, rank 2 shows 4 to 6
            // and rank 1 shows 7 to 9; any other rank shows 1.
            score = UnityEngine.Random.Range(1, 4);
        }
        if (ranking == 2)
        {
            score = UnityEngine.Random.Range(4, 7);
        }
        if (ranking == 1)
        {
            score = UnityEngine.Random.Range(7, 10);
        }
        label.text = score.ToString();
        moveIn();
    }

    public void moveIn()
    {
        this.gameObject.SetActive(true);       
        if (!isHand)
        {
            LeanTween.moveLocalY(gameObject, defaultPosition.y, 0.5f).setEase(LeanTweenType.easeOutQuad);
        }
        else {
            // The hand settles 3 units above its scene height and waves.
            LeanTween.moveLocalY(gameObject, defaultPosition.y + 3f, 0.5f).setEase(LeanTweenType.easeOutQuad);
            skeletonAnimation.state.SetAnimation(0, "01_waving", false);
        }
    }
}
