/*
 * Instantiates the UI camera prefab matching the main camera's position and orthographic size.
 * remove destroys only the latest instance.
 */
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static GameObject instance;

	public static void add()
	{
		instance = (GameObject)Instantiate(Resources.Load("UI/UICamera"));
		instance.transform.position = Camera.main.transform.position;
		Camera cam = instance.GetComponent<Camera>();
		cam.orthographicSize = Camera.main.orthographicSize;
	}

	public static void remove()
	{
		Destroy(instance);	
	}
}
