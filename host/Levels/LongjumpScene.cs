using Spine;
using Stubs;
using UnityEngine;

/// <summary>
/// Longjump: Cyralia on the run-up, the board ("Mark") that closes the jump zone, the three zones
/// before it (zone03 first: the later the tap, the longer the jump) and the rivals' distance
/// flags, made from prefabs.
/// </summary>
public static class LongjumpScene {

	public static void build(){
		GameBase gameBase = Level.game("Longjump");
		GameObject scene = gameBase.scene;

		Weitsprung jumper = Build.add<Weitsprung>("Cyralia", scene, -12f, -2f);
		jumper.gameBase = gameBase;
		jumper.gameObject.AddComponent<BoxCollider2D>();
		Water.figure("skeleton", jumper.gameObject);
		jumper.shadow = Build.sprite("shadow", scene, -12f, -2.5f).gameObject;
		jumper.jumpPoint = Build.go("Mark", scene, 0f, -2f);
		jumper.heinDistancePrefab = flag("Hein");
		jumper.hinnerkDistancePrefab = flag("Hinnerk");
		foreach(string curve in new[] { "runCurve", "jumpCurveX", "jumpCurveY", "jumpCurveWrong01", "jumpCurveWrong02", "jumpCurveWrong03" }) Build.set(jumper, curve, new AnimationCurve());
		// The jump's height rises and comes back, so that Cyralia lands on the ground.
		jumper.jumpCurveY.AddKey(0f, 0f);
		jumper.jumpCurveY.AddKey(0.5f, 1f);
		jumper.jumpCurveY.AddKey(1f, 0f);
		gameBase.longjump = jumper;

		// The jump zone begins where zone03 begins.
		Build.box("jumpZone", scene, -1.5f, -2f, 3f, 1f);
		for(int i = 1; i <= 3; i++) Build.box("zone0" + i, scene, -0.5f - (i - 1), -2f, 1f, 1f);

		// The placeholder art's landing events, which play the landing sounds.
		AnimationState.eventsOf["longjump_03_jump_right"] = "hit";
		AnimationState.eventsOf["longjump_04_jump_wrong1"] = "hit_50";
		AnimationState.eventsOf["longjump_04_jump_wrong2"] = "hit_25";
		AnimationState.eventsOf["longjump_04_jump_wrong3"] = "slide";
		AnimationState.eventsOf["longjump_04_jump_wrong4"] = "hit";
	}

	/// <summary>
	/// A rival's distance flag, kept as a prefab.
	/// </summary>
	private static GameObject flag(string rival){
		string path = "Longjump/" + rival + "Distance";
		Player.registerPrefab(path, () => Build.sprite(rival + "Distance", null, 0f, -1f).gameObject);
		return Player.prefab(path);
	}
}
