/*
 * Runs a press-and-release button by scaling its child graphics with LeanTween, and fires one
 * callback when the release animation ends. OnPointerDown enlarges the parts. OnPointerUp shrinks
 * them back and chains setCallBack onto the icon tween. OnPointerExit cancels the press without
 * firing. The flags mouseIsDown, finished, enable and exitButton are shared by these handlers and
 * by subclasses that override them. Once setCallBack has run, enable stays false, so the
 * callback's owner must call setEnable(true) before the button reacts again. A level button that
 * is not unlocked shows a locked base and padlock instead, and ends in resetLockedButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonBase : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{

    /// <summary>
    /// Signature of the action run after a completed press; each subclass assigns callback in its
    /// Start.
    /// </summary>
    public delegate void onUpEvent();

    public onUpEvent callback;

    public GameObject lockedBase;
    public GameObject padlock;
    public GameObject outline;
    public GameObject face;
    public GameObject icon;

    public bool enableCameraDrag = true;
    public bool isLevelButton;
    public bool isLocked;
    public string bundleName;

    [HideInInspector]
    public bool unlocked = true;
    [HideInInspector]
    public bool enable = true;

    /// <summary>
    /// Cleared on press and set again only by setCallBack, resetLockedButton or OnPointerExit, so a
    /// second press during the release animation is ignored.
    /// </summary>
    protected bool finished = true;
    protected Vector3 iconStartSize;
    protected bool exitButton;
    protected bool mouseIsDown;



    /// <summary>
    /// Captured in Awake so that subclass Start methods and every tween back to rest use the icon's
    /// scale as placed in the scene.
    /// </summary>
    void Awake()
    {
        if (icon)
        {
            iconStartSize = icon.transform.localScale;
        }
    }


    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (!mouseIsDown && finished && enable)
        {
            killTweens();

            if (outline)
                LeanTween.scale(outline, new Vector3(1.18f, 1.18f, 1.18f), 0.3f).setEase(LeanTweenType.easeOutQuart).setDelay(0.05f);
            LeanTween.scale(face, new Vector3(1.15f, 1.15f, 1.15f), 0.05f).setEase(LeanTweenType.easeOutCirc);

            // Plain buttons shrink the icon to a fixed 0.7, while level buttons grow it by 0.15
            // per axis, so a start scale of 0.8 becomes 0.95.
            if (!isLevelButton)
                LeanTween.scale(icon, new Vector3(0.7f, 0.7f, 0.7f), 0.05f).setEase(LeanTweenType.easeOutCirc);
            else if (unlocked)
                LeanTween.scale(icon, new Vector3(iconStartSize.x + 0.15f, iconStartSize.y + 0.15f, iconStartSize.z + 0.15f), 0.05f).setEase(LeanTweenType.easeOutCirc);
            else
            {
                // Locked: the icon vanishes at once and the locked base and padlock grow in its
                // place, the padlock 0.05 seconds later.
                LeanTween.scale(icon, new Vector3(0, 0, 0), 0f);
                LeanTween.scale(lockedBase, new Vector3(1.18f, 1.18f, 1.18f), 0.3f).setEase(LeanTweenType.easeOutQuart);
                // A shrink still pending from the last release must not hide the padlock while held.
                LeanTween.cancel(padlock);
                LeanTween.scale(padlock, new Vector3(0, 0, 0), 0f);
                padlock.SetActive(true);
                LeanTween.scale(padlock, new Vector3(1f, 1f, 1f), 0.3f).setEase(LeanTweenType.easeOutQuart).setDelay(0.05f);
            }

            exitButton = false;
            mouseIsDown = true;
            finished = false;

            SoundFX.playSound("buttonDown", "GUISounds");
            // Camera dragging is suspended while a finger holds the button so the press does not
            // pan the view.
            CameraDrag.setEnable(false);
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        // The pointer left while held: restore the rest scales and all flags without firing, and
        // set exitButton so a setCallBack still pending does nothing.
        if (mouseIsDown)
        {
            killTweens();

            if (unlocked)
            {
                if (outline)
                    LeanTween.scale(outline, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutCirc);
                LeanTween.scale(face, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutCirc);
                LeanTween.scale(icon, new Vector3(iconStartSize.x, iconStartSize.y, iconStartSize.z), 0.2f).setEase(LeanTweenType.easeOutCirc);
            }
            else
                LeanTween.scale(lockedBase, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutCirc).setOnComplete(resetLockedButton);

            exitButton = true;
            mouseIsDown = false;
            finished = true;
            setEnable(true);

            if (enableCameraDrag)
                CameraDrag.setEnable(true);

            SoundFX.playSound("buttonUp", "GUISounds");
        }
    }

    /// <summary>
    /// Only the icon tween's completion calls setCallBack, so the callback waits 0.2 seconds;
    /// finished stays false until then.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData eventData)
    {
        if (mouseIsDown && enable)
        {
            CameraDrag.resetTouchPositions();
            killTweens();

            if (unlocked)
            {
                if (outline)
                    LeanTween.scale(outline, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutCirc);
                LeanTween.scale(face, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutCirc);
                LeanTween.scale(icon, new Vector3(iconStartSize.x, iconStartSize.y, iconStartSize.z), 0.2f).setEase(LeanTweenType.easeOutCirc).setOnComplete(setCallBack);
            }
            else
                LeanTween.scale(lockedBase, new Vector3(1f, 1f, 1f), 0.2f).setEase(LeanTweenType.easeOutCirc).setOnComplete(resetLockedButton);


            if (enableCameraDrag)
                CameraDrag.setEnable(true);


            SoundFX.playSound("buttonUp", "GUISounds");
            mouseIsDown = false;
        }
    }

    /// <summary>
    /// Stops the running tweens on the parts so a new scale does not fight an old one; the padlock
    /// is left alone here.
    /// </summary>
    public void killTweens()
    {
        if (outline)
            LeanTween.cancel(outline);
        LeanTween.cancel(face);
        LeanTween.cancel(icon);
        if (lockedBase)
            LeanTween.cancel(lockedBase);
    }

    public void setCallBack()
    {
        // Fires once per press and then leaves the button disabled until setEnable(true) is
        // called.
        if (unlocked && !exitButton && enable)
        {
            setEnable(false);
            finished = true;
            callback();
        }
    }

    public void setEnable(bool isEnable)
    {
        enable = isEnable;
    }

    /// <summary>
    /// Completion of a locked release: re-enables the button, then shrinks the padlock away after
    /// 0.5 seconds and returns the icon to its start scale after 0.6 seconds.
    /// </summary>
    public void resetLockedButton()
    {
        killTweens();
        setEnable(true);
        finished = true;
        if (enableCameraDrag)
            CameraDrag.setEnable(true);
        LeanTween.scale(padlock, new Vector3(0f, 0f, 0f), 0.45f).setEase(LeanTweenType.easeOutQuart).setDelay(0.5f);
        LeanTween.scale(icon, iconStartSize, 0.45f).setEase(LeanTweenType.easeOutQuart).setDelay(0.6f);
    }
}
