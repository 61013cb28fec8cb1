/*
 * Assembles the Kanu race: a pistol, a goal 40 units right, Cyralia's canoe at x -5 with two rival
 * canoes beside it, an end panel for each canoe, and a label that tracks Cyralia's canoe sprite.
 * Each rival keeps the goal's transform and Cyralia's KanuBehaviour, so the goal and Cyralia's
 * canoe are built before the rivals.
 */
using UnityEngine;

/// <summary>
/// Kanu: three canoes side by side, the goal, the end panels that slide in with each place and
/// time, and the pistol.
/// </summary>
public static class KanuScene {

	public static void build(){
		GameBase gameBase = Level.game("Kanu");
		GameObject scene = gameBase.scene;
		gameBase.pistol = Water.pistol(gameBase, scene, -2f, 3f);
		GameObject goal = Build.go("Goal", scene, 40f, 0f);

		KanuBehaviour kanu = Build.add<KanuBehaviour>("Kanu", scene, -5f, 0f);
		kanu.gameBase = gameBase;
		kanu.goal = goal;
		kanu.kanuSprite = boat(kanu.gameObject);
		kanu.animCyralia = Water.figure("Cyralia", kanu.gameObject);
		kanu.rotateCurve = new AnimationCurve();
		kanu.endPanelCyralia = endPanel("EndPanelCyralia", scene, 1.5f);
		kanu.Hein = rival("Hein", kanu, 2.5f);
		// The chained assignment hands the same panel to both Cyralia's KanuBehaviour and Hein's
		// canoe.
		kanu.endPanelHein = kanu.Hein.endPanel = endPanel("EndPanelHein", scene, 0f);
		kanu.Hinnerk = rival("Hinnerk", kanu, -2.5f);
		kanu.endPanelHinnerk = kanu.Hinnerk.endPanel = endPanel("EndPanelHinnerk", scene, -1.5f);
		gameBase.kanu = kanu;

		SetUiPosition label = Build.text("CyraliaLabel", scene, "Cyralia").gameObject.AddComponent<SetUiPosition>();
		label.kanuSprite = kanu.kanuSprite;
		label.yOffset = 0.1f;
	}

	/// <summary>
	/// A canoe's body and the sprite whose front edge reaches the goal.
	/// </summary>
	private static GameObject boat(GameObject kanu){
		// Zero gravity keeps the canoe from falling under the 2D physics gravity.
		kanu.AddComponent<Rigidbody2D>().gravityScale = 0f;
		return Build.sprite("KanuSprite", kanu).gameObject;
	}

	private static OpponentKanuBehaviour rival(string name, KanuBehaviour kanu, float y){
		// The rival is parented beside Cyralia's canoe and copies its x of -5, so all three canoes
		// start level.
		OpponentKanuBehaviour rival = Build.add<OpponentKanuBehaviour>(name + "Kanu", kanu.transform.parent.gameObject, kanu.transform.localPosition.x, y);
		boat(rival.gameObject);
		rival.animOpponent = Water.figure(name, rival.gameObject);
		rival.goal = kanu.goal.transform;
		rival.main = kanu;
		return rival;
	}

	private static RectTransform endPanel(string name, GameObject scene, float y){
		GameObject panel = Build.ui(name, scene, -20f, y);
		Build.text("position", panel);
		Build.text("result", panel);
		return panel.GetComponent<RectTransform>();
	}
}
