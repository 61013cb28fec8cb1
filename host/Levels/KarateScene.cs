/*
 * Assembles the Karate game the same way as Fencing: the Karate component linked both ways with
 * GameBase, a UI holder with both score labels, Cyralia at her cell, Hein and Hinnerk at the
 * shared rival cell, and a controller bound to Cyralia.
 */
using UnityEngine;

/// <summary>
/// Karate: Cyralia against Hein, then Hinnerk, on a grid; the tap's height picks the attack.
/// </summary>
public static class KarateScene {

	public static void build(){
		GameBase gameBase = Level.game("Karate");
		Karate karate = Build.add<Karate>("Karate", gameBase.scene);
		gameBase.karate = karate;
		karate.gameBase = gameBase;
		karate.UIHolder = Build.ui("UIHolder", karate.gameObject);
		karate.cyraliaResultLabel = Build.scoreLabel<FighterLabel>("CyraliaResultLabel", karate.UIHolder);
		karate.rivalResultLabel = Build.scoreLabel<FighterLabel>("RivalResultLabel", karate.UIHolder);
		karate.cyralia = Duels.fighter<Fighter>("Cyralia", karate, "karate", Duels.cyraliaCell, false);
		karate.hein = rival("Hein", karate);
		karate.hinnerk = rival("Hinnerk", karate);
		karateController controller = Build.ui("KarateController", karate.UIHolder).AddComponent<karateController>();
		controller.karate = karate;
		controller.fighter = karate.cyralia;
	}

	/// <summary>
	/// The rival is pointed at karate.cyralia, which must already be set.
	/// </summary>
	private static RivalFighter rival(string name, Karate karate){
		RivalFighter rival = Duels.fighter<RivalFighter>(name, karate, "karate", Duels.rivalCell, true);
		rival.rival = karate.cyralia;
		return rival;
	}
}
