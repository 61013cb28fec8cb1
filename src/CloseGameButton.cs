/*
 * A ButtonBase that closes the podium panel on release and tints its outline and icon with the
 * theme's button color.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseGameButton : ButtonBase 
{
    public Podium podium;

  

    void Start()
    {
        callback = podium.closePanel;
        outline.GetComponent<Image>().color = ColorTheme.buttonColor;
        icon.GetComponent<Image>().color = ColorTheme.buttonColor;

    }
}
