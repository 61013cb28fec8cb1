/*
 * Builds three prefabs in code and registers each with Player under its Resources path: the UI
 * camera as a bare camera object, the progress bar as a tree of named children and icons, and the
 * loading indicator as a figure with a shadow.
 */
using Spine.Unity;
using Stubs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs that the code loads from Resources: the progress bar, the UI camera and the
/// loading indicator.
/// </summary>
public static class Prefabs {

	/// <summary>
	/// Each level's icon is named by its lowercased name, so "PingPong" gives the icon pingpong.
	/// </summary>
	public static readonly string[] levels = { "Dash", "Hurdle", "Bike", "Swim", "ShotPut", "Kayak", "PingPong", "HighDiving", "Ride", "Tennis", "Fencing", "Archery", "Volleyball", "Basketball", "BMX", "Kanu", "Sportgymnastik", "Trampolin", "Diskus", "Longjump", "Karate" };

	public static void register(){
		Player.registerPrefab("UI/Progressbar", progressbar);
		// The camera object is made inline, with nothing but its Camera.
		Player.registerPrefab("UI/UICamera", () => Build.add<Camera>("UICamera").gameObject);
		Player.registerPrefab("UI/LoadingIndicator", loadingIndicator);
	}

	/// <summary>
	/// The children that Progressbar.setItems looks up, and one icon a target name.
	/// </summary>
	private static GameObject progressbar(){
		GameObject bar = Build.go("Progressbar");
		bar.AddComponent<Progressbar>();
		Build.go("trigger", bar);
		GameObject holder = Build.go("holder", bar);
		Build.image("progressBase", holder);
		Build.image("progressbar", holder);
		Build.image("progressBaseWorld", holder);
		Build.image("progressbarWorld", holder);
		Build.image("face", holder);
		GameObject icons = Build.go("icons", holder);
		// Five fixed icons come first, then one for each level, all under icons.
		foreach(string icon in new[] { "startpage", "leveloverview", "goldmedal", "silvermedal", "bronzemedal" }) Build.sprite(icon, icons);
		foreach(string level in levels) Build.sprite(level.ToLower(), icons);
		return bar;
	}

	private static GameObject loadingIndicator(){
		GameObject indicator = Build.go("LoadingIndicator");
		LoadingCyralia cyralia = Build.add<LoadingCyralia>("LoadingCyralia", indicator);
		cyralia.shadow = Build.sprite("shadow", cyralia.gameObject);
		cyralia.skeletonRenderer = cyralia.gameObject.AddComponent<SkeletonAnimation>();
		// Fully opaque white: every channel at 255.
		cyralia.tint = new Color32(255, 255, 255, 255);
		return indicator;
	}
}
