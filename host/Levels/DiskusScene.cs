using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Diskus (HammerwurfBehaviour): Cyralia spinning with the first hammer at arm's length, the two
/// more beside her, the rivals' circles and flags, and the dents that mark good throws.
/// </summary>
public static class DiskusScene {

	public static void build(){
		GameBase gameBase = Level.game("Diskus");
		GameObject scene = gameBase.scene;

		// The tutorial spins its figure, found by name, with the disc as its first child.
		GameObject tutorialFigure = Build.go("CyraliaDiskus", gameBase.gameStartScreen.tutorial.gameObject);
		Build.sprite("disc", tutorialFigure, 1f, 0f);

		// Facing left, as each new hammer starts; it spins clockwise, at most a turn a second
		// after 3 s.
		HammerwurfBehaviour thrower = Build.add<HammerwurfBehaviour>("Cyralia", scene, -4f, 0f);
		thrower.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		Build.sprite("figure", thrower.gameObject);
		gameBase.diskus = thrower;
		thrower.gameBase = gameBase;
		thrower.radius = 1.5f;
		thrower.finalSpeed = 360f;
		thrower.timeToFinalSpeed = 3f;
		thrower.maxDistance = 16f;
		thrower.minThrowSpeed = 8f;
		thrower.maxThrowSpeed = 16f;
		thrower.maxShadowOffset = 1f;
		thrower.maxAddToHammerScale = 0.3f;
		thrower.maxSubToShadowScale = 0.5f;
		thrower.mainFlyCurve = new AnimationCurve();
		thrower.scaleCurve = new AnimationCurve();

		thrower.hinnerkCircle = Build.sprite("hinnerkCircle", scene);
		thrower.heinCircle = Build.sprite("heinCircle", scene);
		thrower.hinnerkWimpel = Build.sprite("hinnerkWimpel", scene).gameObject;
		thrower.heinWimpel = Build.sprite("heinWimpel", scene).gameObject;

		// Each hammer has its shadow as its first child, shown once it flies.
		thrower.hammers = new List<GameObject>();
		for(int i = 1; i <= 3; i++){
			GameObject hammer = Build.sprite("Hammer" + i, i == 1 ? thrower.gameObject : scene, i == 1 ? 1.5f : -6f - i * 0.5f, i == 1 ? 0f : -2f).gameObject;
			hammer.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			Build.sprite("shadow", hammer).gameObject.SetActive(false);
			thrower.hammers.Add(hammer);
		}
		thrower.shadow = thrower.hammers[0].transform.GetChild(0).gameObject;

		thrower.dentHolder = Build.go("dentHolder", scene);
		for(int i = 1; i <= 3; i++) Build.sprite("dent" + i, thrower.dentHolder).gameObject.SetActive(false);
	}
}
