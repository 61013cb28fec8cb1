/*
 * Button that opens the bundle preview panel, either from the start page or from the overview,
 * chosen by location. A start-page button bobs its face and text down 8 units on a 2.5 second loop
 * shaped by tweenPos. The face tween restarts the loop each time it completes. Unless
 * isOverviewOpenIAPButton defers to ButtonBase, presses shift the face and text down instead of
 * scaling them. The release tween then fires setCallBack. resetButton shows and re-enables the
 * button after the panel has used it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OpenIPAButton : ButtonBase, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public BundlePreviewPanel previewPanel;
    public Text label;
    public Text textField;

    public bool isOverviewOpenIAPButton;

    /// <summary>
    /// Ease curve for the idle bob; the tween moves toward start y minus 8, so the curve shapes the
    /// full motion.
    /// </summary>
    public AnimationCurve tweenPos;

    private Vector3 faceStartPosition;
    private Vector3 textStartPosition;

    public enum locations
    {
        startpage,
        overview
    }

    [SerializeField]
    private locations location;

    void Start()
    {

        if (face)
        {
            faceStartPosition = face.transform.position;
        }
        if (textField)
        {
            textStartPosition = textField.gameObject.transform.position;
        }

        // location picks both the callback and the panel name passed to openPanel, and only
        // start-page buttons begin bobbing.
        if (location == locations.startpage)
        {
            callback = openOnStartpage;
            tweenStartpageButton();
        }
        else
        {
            callback = openOnOverview;
        }
   
    }

    void tweenStartpageButton()
    {
        if (face)
        {        
            // Only the face tween chains the next loop, so without a face the bob runs once for
            // the text.
            LeanTween.moveY(face, faceStartPosition.y - 8, 2.5f).setEase(tweenPos).setOnComplete(tweenStartpageButton);
        }
        if (textField)
        {
            LeanTween.moveY(textField.gameObject, textStartPosition.y - 8, 2.5f).setEase(tweenPos);
        }
    }

    void openOnStartpage()
    {
        previewPanel.openPanel("startpage");
    }

    void openOnOverview()
    {
        previewPanel.openPanel("overview");
    }


    public void setButton()
    {
        if (label) label.text = ContentData.getLabelText("openPurchaseLabel");
    }

    public void hideButton()
    {
        gameObject.SetActive(false);
    }

    public void resetButton()
    {
        gameObject.SetActive(true);
        setEnable(true);
        // The bob was cancelled by the press that opened the panel.
        if (location == locations.startpage)
            tweenStartpageButton();
    }

    public override void OnPointerDown(PointerEventData  eventData)
    {

        //overview button functions as basic button
        if (isOverviewOpenIAPButton)
        {
            base.OnPointerDown(eventData);
            return;
        }

        // The same gate as ButtonBase: no press while held, before the last release finished, or
        // while disabled.
        if (!mouseIsDown && finished && enable)
        {
            killTweens();
            if (face)
            {
                LeanTween.cancel(face.gameObject);
                // The bob is cancelled and the face is pushed to the bottom of its travel within
                // 0.05 seconds.
                LeanTween.moveY(face, faceStartPosition.y - 8, 0.05f);
            }
            if (textField)
            {
                LeanTween.cancel(textField.gameObject);
                LeanTween.moveY(textField.gameObject, textStartPosition.y - 8, 0.05f);
            }

            exitButton = false;
            mouseIsDown = true;
            finished = false;

            SoundFX.playSound("buttonDown", "GUISounds");
            CameraDrag.setEnable(false);
        }
    }

    public override void OnPointerExit(PointerEventData  eventData)
    {
        //overview button functions as basic button
        if (isOverviewOpenIAPButton)
        {
            base.OnPointerExit(eventData);
            return;
        }

        if (mouseIsDown)
        {
            killTweens();
            if (face)
            {
                // Returning to rest also restarts the idle bob.
                LeanTween.moveY(face, faceStartPosition.y, 0.2f).setOnComplete(tweenStartpageButton);
            }
            if (textField)
            {
                LeanTween.moveY(textField.gameObject, textStartPosition.y, 0.2f);
            }

            

            exitButton = true;
            mouseIsDown = false;
            finished = true;
            setEnable(true);

            if (enableCameraDrag)
                CameraDrag.setEnable(true);

            SoundFX.playSound("buttonUp", "GUISounds");
        }


    }

    public override void OnPointerUp(PointerEventData  eventData)
    {

        //overview button functions as basic button
        if (isOverviewOpenIAPButton)
        {
            base.OnPointerUp(eventData);
            return;
        }

        if (mouseIsDown && enable)
        {
            if (face)
            {
                // setCallBack runs when the face reaches rest, so a button without a face never
                // fires its callback.
                LeanTween.moveY(face, faceStartPosition.y, 0.2f).setOnComplete(setCallBack);
            }
            if (textField)
            {
                LeanTween.moveY(textField.gameObject, textStartPosition.y, 0.2f);
            }
          


            if (enableCameraDrag)
                CameraDrag.setEnable(true);

            SoundFX.playSound("buttonUp", "GUISounds");
            mouseIsDown = false;
        }


    }
}
