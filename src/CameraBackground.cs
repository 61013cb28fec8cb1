/*
 * Stores its own object in a static field on Awake and hides it at once, so any code can later
 * show or hide it.
 */
using UnityEngine;

public class CameraBackground : MonoBehaviour
{
	public static GameObject instance;

	void Awake() 
	{
		instance = gameObject;
		hide();
	}

	public static void hide()
	{
		instance.SetActive(false);
	}

	public static void show()
	{
		instance.SetActive(true);
	}	
}
