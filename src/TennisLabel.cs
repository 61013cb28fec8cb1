/*
 * Shows a new score with a highlight. setScore sets dark text, shows the background and tweens to
 * the scale cached at Start, and then reset restores white text and hides the background.
 */
using UnityEngine;
using UnityEngine.UI;

public class TennisLabel : MonoBehaviour
{
    public Text label;
    public Image bg;
    private Vector3 scale;
    private float yPos;

    void Start()
    {
        scale = transform.localScale;
        yPos = transform.localPosition.y;
    }

    public void setScore(int score)
    {
        label.color = new Color32(38, 62, 27, 255);
        label.text = score.ToString();
        bg.gameObject.SetActive(true);
        LeanTween.scale(gameObject, scale, 0.25f).setEase(LeanTweenType.easeOutBack).setOnComplete(reset);
    }
    public void reset()
    {
        label.color = new Color32(255, 255, 255, 255);
        bg.gameObject.SetActive(false);
    }
}
