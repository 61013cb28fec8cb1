using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Archery: Cyralia with her bow at the left, three arrows, the target at the right and the result
/// signs.
/// </summary>
public static class ArcheryScene {

	public static void build(){
		GameBase gameBase = Level.game("Archery");
		GameObject scene = gameBase.scene;

		// The tutorial turns the figure's body, found by name.
		Tutorial tutorial = gameBase.gameStartScreen.tutorial;
		GameObject tutorialBody = Build.go("CyraliaBodyHolder", tutorial.skeletonHolder);
		tutorial.skeletonAnimation.transform.SetParent(tutorialBody.transform);

		// The ground carries the game: an arrow that reaches it misses, and its area takes the drag.
		// It reaches past x 110: the strongest arrow (force 1625, 32.5 units a second) shot at the
		// steepest aim (45°) comes down near x 102.
		Archery archery = Build.add<Archery>("Archery", scene, 0f, -4f);
		archery.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(220f, 1f);
		archery.gameBase = gameBase;

		// The target, centred on its middle; its height sets the rings' width.
		archery.center = Build.sprite("Target", scene, 8f, -1f).gameObject;
		archery.center.transform.localScale = new Vector3(0.3f, 3f, 1f);
		archery.center.AddComponent<BoxCollider2D>().isTrigger = true;

		CyraliaArchery cyralia = Build.add<CyraliaArchery>("Cyralia", scene, -7f, -2.5f);
		cyralia.skeletonAnimation = cyralia.gameObject.AddComponent<SkeletonAnimation>();
		cyralia.hip = Build.go("hip", scene, -6.8f, -2.3f).transform;
		cyralia.idleHip = Build.go("idleHip", scene, -7f, -2.5f).transform;
		cyralia.bodyTransform = Build.go("bodyHolder", scene, -7f, -2.5f).transform;
		cyralia.body = Build.add<SkeletonAnimation>("body", cyralia.bodyTransform.gameObject);
		cyralia.legs = Build.add<SkeletonAnimation>("legs", scene, -7f, -2.5f);
		archery.cyralia = cyralia;

		archery.indicator = Build.ui("ArcheryIndicator", scene, -6.5f, -2.5f).AddComponent<ArcheryIndicator>();
		archery.indicator.arrow = Build.image("arrow", archery.indicator.gameObject);
		archery.indicator.line = Build.image("line", archery.indicator.gameObject);

		// The arrows wait at the bow, hidden until their turn.
		archery.shotHolder = Build.go("shotHolder", archery.gameObject, -6.4f, 1.5f).transform;
		archery.shots = new List<GameObject>();
		for(int i = 1; i <= 3; i++){
			GameObject arrow = Build.go("Arrow" + i, archery.shotHolder.gameObject);
			arrow.transform.localScale = new Vector3(1.2f, 0.1f, 1f);
			arrow.AddComponent<SpriteRenderer>();
			arrow.AddComponent<BoxCollider2D>();
			arrow.AddComponent<Rigidbody2D>().isKinematic = true;
			arrow.AddComponent<ArcheryArrow>();
			arrow.SetActive(false);
			archery.shots.Add(arrow);
		}

		archery.signHinnerk = Throws.sign("signHinnerk", scene, -2f, 4f, out archery.labelHinnerk);
		archery.signHein = Throws.sign("signHein", scene, 0f, 4f, out archery.labelHein);
		archery.signCyralia = Throws.sign("signCyralia", scene, 2f, 4f, out archery.labelCyralia);
	}
}
