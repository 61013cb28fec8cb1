/*
 * Level-select button that shows the icon, theme color and medal of one level and opens it through
 * LevelOverview. Start first decides whether the button is unlocked, then either locks it or sets
 * openLevel as the callback. The locked and padlock visuals are then animated by ButtonBase.
 * unlockButton undoes lockButton and resets any scales a press left behind.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelButton : ButtonBase
{
    public LevelOverview levelOverview;
    public GameObject medalHolder;
    public List<GameObject> medals;

    public Transform iconHolder;
    public string levelName;
    public BundlePreviewPanel previewPanel;

    Color32 faceColor;
    Image faceImage;

    void Start()
    {
        lockedBase.SetActive(false);

        if (isLocked)
        {
            // Only buttons marked isLocked ask BundleSettings; the rest keep the default unlocked
            // state.
            unlocked = BundleSettings.getBundleStatus(bundleName);
            
        }
        if (padlock) padlock.SetActive(false);
        if (medalHolder) medalHolder.SetActive(false);

        // Sets the shared theme to this level, so mainColor read next is the level's color.
        ColorTheme.setColorTheme(levelName);

        faceColor = ColorTheme.mainColor;

        faceImage = face.GetComponent<Image>();
        faceImage.color = faceColor;

        if (!unlocked)
            lockButton();
        else
            callback = openLevel;

        // Shows only the icon child whose name matches levelName, ignoring case, and hides all
        // others.
        foreach (Transform child in iconHolder)
        {
            if (child.name.ToLower() == levelName.ToLower())
                child.gameObject.SetActive(true);
            else
                child.gameObject.SetActive(false);
        }
    }

    public void onPressLockedButton()
    {
        setEnable(true);
        if (enableCameraDrag)
            CameraDrag.setEnable(true);
    }

    public void openLevel()
    {
        levelOverview.selectGame(this, levelName);
    }

    /// <summary>
    /// Shows the medal whose name matches exactly; if none matches, the holder shows empty.
    /// </summary>
    public void setMedal(string medalName)
    {
        medalHolder.SetActive(true);
        foreach (GameObject medal in medals)
        {
            medal.SetActive(false);
            if (medal.name == medalName)
                medal.SetActive(true);
        }
    }

    /// <summary>
    /// The padlock stays hidden here and only appears while the locked button is held.
    /// </summary>
    public void lockButton()
    {
        lockedBase.SetActive(true);
        padlock.SetActive(false);
        outline.SetActive(false);
        face.SetActive(false);
    }

    public void unlockButton()
    {
        padlock.SetActive(false);
        lockedBase.SetActive(false);
        killTweens();
        // Press tweens may have stopped mid-scale, so the parts are snapped back to rest before
        // being shown.
        outline.transform.localScale = new Vector3(1f, 1f, 1f);
        face.transform.localScale = new Vector3(1f, 1f, 1f);
        icon.transform.localScale = iconStartSize;

        outline.SetActive(true);
        face.SetActive(true);
        icon.SetActive(true);

        isLocked = false;
        unlocked = true;
        callback = openLevel;
    }
}
