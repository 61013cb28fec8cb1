/*
 * Single-tap button that opens the level overview from the start page and then disables itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class StartPageButton : MonoBehaviour, IPointerDownHandler
{
    public Startpage startpage;
    /// <summary>
    /// Starts false, so taps are ignored until setEnable(true) is called.
    /// </summary>
    bool enable;


    public void OnPointerDown(PointerEventData eventData)
    {
        if (enable)
        {
            // Cleared before opening so a repeated tap cannot open the overview twice.
            enable = false;
            startpage.openLevelOverview();
            SoundFX.playSound("buttonDown", "GUISounds");
        }
    }

    public void setEnable(bool isEnable)
    {
        enable = isEnable;
    }
}
