using UnityEngine;
using System.Globalization;

/// <summary>
/// Colour, range and screen helpers shared by the games.
/// </summary>
public static class Utils {

	/// <summary>
	/// "RRGGBB" or "RRGGBBAA"; without an alpha pair the colour is opaque.
	/// </summary>
	public static Color32 HexToColor(string hex){
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		byte a = 255;
		if(hex.Length == 8) a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
		return new Color32(r, g, b, a);
	}

	/// <summary>
	/// Maps value from one range onto another, linearly and unclamped.
	/// </summary>
	public static float convertRange(float fromMin, float fromMax, float toMin, float toMax, float value){
		return (value - fromMin) * (toMax - toMin) / (fromMax - fromMin) + toMin;
	}

	/// <summary>
	/// The screen's width and height in world units, on the plane z = 0 seen by the main camera.
	/// </summary>
	public static Vector2 getScreenSize(){
		Vector3 bottomLeft = getTouchPos(new Vector3(0, 0, 0));
		Vector3 topRight = getTouchPos(new Vector3(Screen.width, Screen.height, 0));
		return new Vector2(topRight.x - bottomLeft.x, topRight.y - bottomLeft.y);
	}

	/// <summary>
	/// The world position under a screen position, on the plane z = 0.
	/// </summary>
	public static Vector3 getTouchPos(Vector3 screenPos){
		Camera cam = Camera.main;
		return cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, -cam.transform.position.z));
	}

	public static bool checkInternetConnection(){
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
