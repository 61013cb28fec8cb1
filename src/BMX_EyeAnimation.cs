/*
 * Blinks in a loop: closeEyes shows the closed eyes and, via Invoke by name, openEyes reopens them
 * 0.2 s later and schedules closeEyes after a random 1.2 to 4 s.
 */
using UnityEngine;

public class BMX_EyeAnimation : MonoBehaviour {

    public GameObject eyesClosed;
    public GameObject eyesOpen;

	void Start () {
        eyesClosed.SetActive(false);
        eyesOpen.SetActive(true);

        closeEyes();
	}

    //Eyes close and open depending on randoms
    void closeEyes()
    {
        eyesClosed.SetActive(true);
        eyesOpen.SetActive(false);
        Invoke("openEyes", 0.2f);
    }

    void openEyes()
    {
        eyesClosed.SetActive(false);
        eyesOpen.SetActive(true);
        Invoke("closeEyes", Random.Range(1.2f, 4f));

    }
	
}
