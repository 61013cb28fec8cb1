/*
 * Purchase button that shifts its face and text down one unit while pressed and, after release,
 * opens the parental gate for bundleID. The face and text start positions are captured in Start.
 * The three pointer overrides mirror ButtonBase's flag handling but move the parts instead of
 * scaling them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PurchaseButton : ButtonBase, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public BundlePreviewPanel bundlePreviewPanel;
    public Text label;
    public int bundleID;
    public Text textField;

    private Vector3 faceStartPosition;
    private Vector3 textStartPosition;

    void Start()
    {
        callback = openParentalGate;
        // World positions are used, so the button must not move between Start and a press.
        faceStartPosition = face.transform.position;
        textStartPosition = textField.gameObject.transform.position;
    }

    public void setLabel()
    {
        label.text = ContentData.getLabelText("purchaseButtonLabel");
      
    }

    void openParentalGate()
    {
        bundlePreviewPanel.openParentalGate(bundleID);
    }

    public override void OnPointerDown(PointerEventData  eventData)
    {
        if (!mouseIsDown && finished && enable)
        {
            killTweens();
            // A one-unit press offset, undone on release or exit over 0.2 seconds.
            LeanTween.moveY(face, faceStartPosition.y - 1, 0.05f);
            LeanTween.moveY(textField.gameObject, textStartPosition.y - 1, 0.05f);

            exitButton = false;
            mouseIsDown = true;
            finished = false;

            SoundFX.playSound("buttonDown", "GUISounds");
            CameraDrag.setEnable(false);
        }
    }

    /// <summary>
    /// Leaving while held restores the position and flags without opening the gate.
    /// </summary>
    public override void OnPointerExit(PointerEventData  eventData)
    {
        if (mouseIsDown)
        {
            killTweens();
            LeanTween.moveY(face, faceStartPosition.y, 0.2f);
            LeanTween.moveY(textField.gameObject, textStartPosition.y, 0.2f);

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
        if (mouseIsDown && enable)
        {
            // The gate opens only when the face reaches rest, through setCallBack.
            LeanTween.moveY(face, faceStartPosition.y, 0.2f).setOnComplete(setCallBack);
            LeanTween.moveY(textField.gameObject, textStartPosition.y, 0.2f);



            if (enableCameraDrag)
                CameraDrag.setEnable(true);

            SoundFX.playSound("buttonUp", "GUISounds");
            mouseIsDown = false;
        }


    }
}
