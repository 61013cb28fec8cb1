/*
 * A ButtonBase that downloads a single teaser image and, on release, opens the app list in Main.
 * Awake keeps the parent alive across scene loads and parks the button 400 units right of its
 * layout position. fadeIn sets the label and slides it back into place.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MoreAppsButtonBackup : ButtonBase
{
    public RectTransform rectTrans;
    public Main main;
    public Text label;
    public Image teaserImage;

    public float outXPos;
    public float xPos;

    void Awake()
    {
        // The parent survives scene loads, so this button and its downloaded sprite persist.
        DontDestroyOnLoad(transform.parent.transform);
        xPos = rectTrans.anchoredPosition.x;
        outXPos = xPos + 400;
        move(outXPos);        
    }

    IEnumerator Start()
    {
        
        // Assigned before the download so the button works even if the image never arrives.
        callback = openURL;

        string url = "http://www.promo.example/appPromotion/appTeaser/currentAppTeaser.png";
        WWW www = new WWW(url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {          
            Texture2D newTex = www.texture;
            Rect rec = new Rect(0, 0, newTex.width, newTex.height);
            teaserImage.sprite = Sprite.Create(newTex, rec, new Vector2(0, 0), 100);
        }
    }

    public void openURL()
    {
        main.openMoreApps();
        // setCallBack left the button disabled, so it is re-enabled here right after opening.
        setEnable(true);
    }

    public void fadeIn()
    {
        label.text = ContentData.getLabelText("more");
        LeanTween.cancel(gameObject);
        // Waits 0.35 seconds, then tweens x from wherever it is to xPos over 0.35 seconds, feeding
        // each value to move.
        LeanTween.value(gameObject, rectTrans.anchoredPosition.x, xPos, 0.35f).setEase(LeanTweenType.easeOutCubic).setOnUpdate(move).setDelay(0.35f);
    }

    public void hideButton()
    {
        move(outXPos);
    }

    public void move(float x)
    {
        rectTrans.anchoredPosition = new Vector2(x, rectTrans.anchoredPosition.y);
    }
}
