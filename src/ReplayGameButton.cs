/*
 * A ButtonBase that replays the game through the podium and tints its outline and icon with the
 * theme's button color.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayGameButton : ButtonBase 
{
    public Podium podium;

  

    void Start()
    {
        // Camera dragging stays off after this button's release or exit.
        enableCameraDrag = false;
        callback = podium.replayGame;
        outline.GetComponent<Image>().color = ColorTheme.buttonColor;
        icon.GetComponent<Image>().color = ColorTheme.buttonColor;

    }
}
