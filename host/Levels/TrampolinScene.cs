using Spine.Unity;
using UnityEngine;

/// <summary>
/// Trampolin: Cyralia resting on the mat, the three height flags, the judges' boards below the
/// view and a drifting cloud.
/// </summary>
public static class TrampolinScene {

	public static void build(){
		GameBase gameBase = Level.game("Trampolin");
		GameObject scene = gameBase.scene;

		TrampolinBehaviour trampolin = Build.add<TrampolinBehaviour>("Trampolin", scene);
		trampolin.gameBase = gameBase;
		trampolin.tuch = Build.sprite("Tuch", scene, 0f, -3f).gameObject;
		trampolin.cyralia = Build.go("Cyralia", scene, 0f, -2.5f);
		trampolin.animCyraliaSpine = Water.figure("spine", trampolin.cyralia);
		trampolin.cyraliaSpine = trampolin.animCyraliaSpine.GetComponent<MeshRenderer>();
		trampolin.fahneCyralia = Build.sprite("FahneCyralia", scene, -3f, -2f).gameObject;
		trampolin.fahneHein = Build.sprite("FahneHein", scene, 3f, 0f).gameObject;
		trampolin.fahneHinnerk = Build.sprite("FahneHinnerk", scene, 4f, 0f).gameObject;
		trampolin.judge01Text = judge("Judge01", scene, -4f);
		trampolin.judge02Text = judge("Judge02", scene, 0f);
		trampolin.judge03Text = judge("Judge03", scene, 4f);
		trampolin.jumpCurve = new AnimationCurve();
		trampolin.fallCurve = new AnimationCurve();
		trampolin.bounceCurve = new AnimationCurve();
		trampolin.endBounceCurve = new AnimationCurve();
		trampolin.numberOfJumps = 10;
		trampolin.maxTrampolinStretch = 2f;
		trampolin.defaultJumpHeight = 10f;
		trampolin.maxJumpHeight = 50f;
		trampolin.unitsPerSecondInJump = 20f;
		gameBase.trampolin = trampolin;

		Build.sprite("Cloud", scene, -8f, 6f).gameObject.AddComponent<TrampolinMoveX>().unitsPerSecond = 0.5f;
	}

	/// <summary>
	/// A judge's score, on its board, on the judge that rises 5.6 units into view.
	/// </summary>
	private static UnityEngine.UI.Text judge(string name, GameObject scene, float x){
		GameObject judge = Build.go(name, scene, x, -9f);
		judge.SetActive(false);
		return Build.text("score", Build.ui("board", judge));
	}
}
