using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the throwing games share: the result signs of Hinnerk, Hein and Cyralia.
/// </summary>
public static class Throws {

	/// <summary>
	/// A sign with its result label.
	/// </summary>
	public static GameObject sign(string name, GameObject parent, float x, float y, out Text label){
		GameObject sign = Build.go(name, parent, x, y);
		Build.sprite("board", sign);
		label = Build.text("label", sign);
		return sign;
	}
}
