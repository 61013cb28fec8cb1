/*
 * A ButtonBase that steps back in Main on release and can recolor its face from a named color
 * theme.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeButton : ButtonBase 
{
    public Main main;
  
   

    void Start()
    {
        callback = main.stepBack;
    }

    public void setButtonColor(string themeName)
    {
        // Switches the shared theme before reading buttonColor, so other readers of ColorTheme see
        // the change too.
        ColorTheme.setColorTheme(themeName);
        face.GetComponent<Image>().color = ColorTheme.buttonColor;
    }
}
