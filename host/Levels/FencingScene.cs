/*
 * Assembles the Fencing game under the scene that Level.game returns. It links the Fencing
 * component and GameBase both ways, then adds a UI holder with both score labels, Cyralia at her
 * cell, the two rivals and a controller that drives Cyralia.
 */
using UnityEngine;

/// <summary>
/// Fencing: Cyralia against Hein, then Hinnerk, on a grid; taps on the screen-wide tap zone fight.
/// </summary>
public static class FencingScene {

	public static void build(){
		GameBase gameBase = Level.game("Fencing");
		Fencing fencing = Build.add<Fencing>("Fencing", gameBase.scene);
		gameBase.fencing = fencing;
		fencing.gameBase = gameBase;
		fencing.UIHolder = Build.ui("UIHolder", fencing.gameObject);
		fencing.cyraliaResultLabel = Build.scoreLabel<FencerLabel>("CyraliaResultLabel", fencing.UIHolder);
		fencing.rivalResultLabel = Build.scoreLabel<FencerLabel>("RivalResultLabel", fencing.UIHolder);
		fencing.cyralia = Duels.fighter<Fencer>("Cyralia", fencing, "fencing", Duels.cyraliaCell, false);
		// Cyralia must exist first, because rival() copies fencing.cyralia into each rival, and a
		// rival built earlier would get null.
		fencing.hein = rival("Hein", fencing);
		fencing.hinnerk = rival("Hinnerk", fencing);
		FencingController controller = Build.ui("FencingController", fencing.UIHolder).AddComponent<FencingController>();
		controller.fencing = fencing;
		controller.fencer = fencing.cyralia;
	}

	/// <summary>
	/// Hein and Hinnerk share the rival cell, so both stand at x 2 × 2.65 = 5.3.
	/// </summary>
	private static RivalFencer rival(string name, Fencing fencing){
		RivalFencer rival = Duels.fighter<RivalFencer>(name, fencing, "fencing", Duels.rivalCell, true);
		rival.rival = fencing.cyralia;
		return rival;
	}
}
