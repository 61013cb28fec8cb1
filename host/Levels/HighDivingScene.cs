using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// HighDiving: the diver on the tower 20 units above the water, the water surface and the pool
/// floor, the splashes, the duck, the three judges and the waving hand.
/// </summary>
public static class HighDivingScene {

	public static void build(){
		GameBase gameBase = Level.game("HighDiving");
		GameObject scene = gameBase.scene;

		HighDiving highDiving = Build.add<HighDiving>("HighDiving", scene);
		highDiving.gameBase = gameBase;
		highDiving.pistol = Water.pistol(gameBase, scene, -3f, 22f);
		gameBase.highDiving = highDiving;

		CyraliaHighDiving diver = Build.add<CyraliaHighDiving>("Cyralia", scene, 0f, 20f);
		diver.highDiving = highDiving;
		diver.body = Water.body(diver.gameObject);
		diver.skeletonAnimation = Water.figure("skeleton", diver.gameObject);
		// The trick pools are read off the skeleton's animations: up tricks, then down tricks.
		foreach(string trick in new[] { "03_bomb_idle", "03_fun_idle", "03_L_idle", "04_straight_bauchplatsch", "04_straight_feet", "04_straight_head" }) diver.skeletonAnimation.skeleton.data.FindAnimation("dive_" + trick);
		diver.waterSplashes = Build.go("WaterSplashes", scene, 0f, -1f).transform;
		diver.splashAnimation = Water.figure("splash", diver.waterSplashes.gameObject);
		diver.splashAnimation.gameObject.SetActive(false);
		diver.waterSurface = Build.box("WaterSurface", scene, 0f, -1f, 20f, 0.2f);
		diver.poolCollider = Build.box("PoolCollider", scene, 0f, -3f, 20f, 0.2f);
		diver.splashSmall = Build.add<ParticleSystem>("splashSmall", diver.waterSplashes.gameObject);
		diver.splashMedium = Build.add<ParticleSystem>("splashMedium", diver.waterSplashes.gameObject);
		diver.splashLarge = Build.add<ParticleSystem>("splashLarge", diver.waterSplashes.gameObject);
		diver.duck = Build.add<Duck>("Duck", scene, 5f, -1f);
		diver.duck.skeletonAnimation = Water.figure("skeleton", diver.duck.gameObject);
		highDiving.cyralia = diver;

		// Judges wait at twice their height, the hand at twice its depth.
		highDiving.resultPanels = new List<HighDivingResultPanel>();
		for(int i = 0; i < 3; i++){
			HighDivingResultPanel judge = Build.add<HighDivingResultPanel>("Judge" + (i + 1), scene, -4f + i * 4f, 5f);
			judge.label = Build.text("label", judge.gameObject);
			highDiving.resultPanels.Add(judge);
		}
		highDiving.hand = Build.add<HighDivingResultPanel>("Hand", scene, -6f, -6f);
		highDiving.hand.isHand = true;
		highDiving.hand.skeletonAnimation = highDiving.hand.gameObject.AddComponent<SkeletonAnimation>();

		WaterReflection reflection = Build.add<WaterReflection>("WaterReflection", scene, -45f, -1f);
		reflection.masterParticle = Build.sprite("particle", reflection.gameObject).gameObject;
		reflection.masterParticle.SetActive(false);
		reflection.particleHolder = Build.go("particles", reflection.gameObject).transform;
		reflection.sortingLayerName = "Game";
	}
}
