using Spine.Unity;
using UnityEngine;

/// <summary>
/// Swim: taps swim Cyralia against two rivals to the end of the pool; each swimmer's shadow shows
/// once it has dived in. A seagull watches.
/// </summary>
public static class SwimScene {

	public static void build(){
		GameBase gameBase = Races.race("Swim", 45f, 0.5f, "moving", "running", "stopMoving", "jump");
		foreach(Character swimmer in new[] { gameBase.cyralia, gameBase.hein, gameBase.hinnerk }){
			swimmer.shadow = Build.sprite("shadow", swimmer.gameObject).gameObject;
			swimmer.shadow.SetActive(false);
		}
		Seagull seagull = Build.add<Seagull>("Seagull", gameBase.scene, 6f, 4f);
		seagull.skeletonAnimation = seagull.gameObject.AddComponent<SkeletonAnimation>();
		Races.raceResultPanel(gameBase);
	}
}
