/*
 * Slides a group of end-screen buttons up into place and then pulses their scale without end.
 * Start records the rest scale and parks the group below the view. fadeIn, called from outside,
 * waits 1.5 seconds and moves the group to positionObject over 0.25 seconds. zoomIn and zoomOut
 * then call each other on completion.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameEndScreenButtons : MonoBehaviour 
{
    public GameObject positionObject;
    public Image bg;

    Vector3 defaultPos;
    float defaultScale;

	// Use this for initialization
	void Start () 
    {
        defaultPos = transform.position;
        defaultScale = transform.localScale.x;
        // World y of -9 hides the group until fadeIn moves it to positionObject.
        transform.position = new Vector3(defaultPos.x, -9f, defaultPos.z);


        bg.color = ColorTheme.buttonColor;
	}
	

    public void fadeIn()
    {
        LeanTween.move(gameObject, positionObject.transform.position, 0.25f).setEase(LeanTweenType.easeOutQuad).setDelay(1.5f).setOnComplete(zoomIn);
    }

    public void zoomIn()
    {
        // Each pulse is only 0.01 larger than the rest scale and lasts 0.9 seconds each way.
        float scale = defaultScale + 0.01f;
        LeanTween.scale(gameObject, new Vector3(scale, scale, scale), 0.9f).setOnComplete(zoomOut);
    }

    public void zoomOut()
    {
        LeanTween.scale(gameObject, new Vector3(defaultScale, defaultScale, defaultScale), 0.9f).setOnComplete(zoomIn);
    }
}
