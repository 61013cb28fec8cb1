using UnityEngine;

public class SetScreensActive : MonoBehaviour
{
    /*
     * Set the wider screens(podium- and startscreen) active.
     */
    public GameObject startscreen;  // startscreen gameObject
    public GameObject podium;       // podium gameObject

    /// <summary>
    /// Forces both screens active on load, whatever their state in the scene.
    /// </summary>
    private void Awake()
    {
        startscreen.SetActive(true);
        podium.SetActive(true);
    }
}
