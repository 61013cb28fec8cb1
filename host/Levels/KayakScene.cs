using UnityEngine;

/// <summary>
/// Kayak: the boat seen from above, three gates with their inner and outer triggers, the finish,
/// the stopwatch panel and the pistol.
/// </summary>
public static class KayakScene {

	public static void build(){
		GameBase gameBase = Level.game("Kayak");
		GameObject scene = gameBase.scene;
		gameBase.pistol = Water.pistol(gameBase, scene, -4f, 4f);

		Kayak kayak = Build.add<Kayak>("Kayak", scene, -6f, 0f);
		kayak.gameBase = gameBase;
		kayak.body = Water.body(kayak.gameObject);
		kayak.skeletonAnimation = Water.figure("Cyralia", kayak.gameObject);
		kayak.trail = Build.add<TrailRenderer>("trail", kayak.gameObject);
		gameBase.kayak = kayak;

		KayakResultPanel panel = Build.ui("KayakResultPanel", scene).AddComponent<KayakResultPanel>();
		panel.resultLabel = Build.text("resultLabel", panel.gameObject);
		panel.resultLabelHein = Build.text("resultLabelHein", panel.gameObject);
		panel.resultLabelHinnerk = Build.text("resultLabelHinnerk", panel.gameObject);
		panel.positionHein = Build.text("positionHein", panel.gameObject);
		panel.positionHinnerk = Build.text("positionHinnerk", panel.gameObject);
		panel.green = Build.image("green", panel.gameObject);
		panel.red = Build.image("red", panel.gameObject);
		kayak.resultPanel = panel;

		// The course: 320 units from the start to the finish, a clean run of 40 s (the rivals' best
		// time) at the top speed of 8 units a second, the gates at its quarters.
		float[] gateY = { 3f, -3f, 3f };
		for(int i = 0; i < gateY.Length; i++){
			GameObject gate = Build.go("Gate" + (i + 1), scene, 74f + i * 80f, gateY[i]);
			gate.AddComponent<KayakGate>();
			Build.box("inside", gate, 0f, 0f, 1f, 4f);
			Build.box("outside", gate, 0f, 7f, 1f, 10f);
			Build.box("outside", gate, 0f, -7f, 1f, 10f);
		}
		Build.box("Finish", scene, 314f, 0f, 1f, 20f);
	}
}
