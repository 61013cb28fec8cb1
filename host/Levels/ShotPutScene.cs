using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Shot put: Cyralia at the left of a long ground, three shots, the aiming indicator at her hand
/// and the result signs.
/// </summary>
public static class ShotPutScene {

	public static void build(){
		GameBase gameBase = Level.game("ShotPut");
		GameObject scene = gameBase.scene;

		// The ground carries the game: its collider reports each landing, and its area takes the
		// drag.
		ShotPut shotPut = Build.add<ShotPut>("ShotPut", scene, 0f, -4f);
		shotPut.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(200f, 1f);
		shotPut.gameBase = gameBase;
		shotPut.shotHolder = Build.go("shotHolder", scene, -5f, -1.5f).transform;
		shotPut.cyralia = Build.add<CyraliaShotPut>("Cyralia", scene, -5.5f, -2f);
		shotPut.cyralia.skeletonAnimation = shotPut.cyralia.gameObject.AddComponent<SkeletonAnimation>();

		shotPut.indicator = Build.ui("ShotPutIndicator", scene, -5f, -1.5f).AddComponent<ShotPutIndicator>();
		shotPut.indicator.arrow = Build.image("arrow", shotPut.indicator.gameObject);
		shotPut.indicator.line = Build.image("line", shotPut.indicator.gameObject);

		// The shots wait hidden; heavy enough that the longest throw lands just past the rivals'
		// best (13.5 units), on the screen.
		GameObject staticShadow = Build.sprite("staticShadow", scene, -5f, -3.4f).gameObject;
		shotPut.shots = new List<GameObject>();
		for(int i = 1; i <= 3; i++){
			Shot shot = Build.add<Shot>("Shot" + i, scene);
			shot.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
			shot.gameObject.AddComponent<SpriteRenderer>();
			shot.gameObject.AddComponent<CircleCollider2D>();
			shot.body = shot.gameObject.AddComponent<Rigidbody2D>();
			shot.body.isKinematic = true;
			shot.body.gravityScale = 4.6f;
			shot.gameObject.SetActive(false);
			shot.staticShadow = staticShadow;
			shot.shadow = Build.sprite("shadow", scene, -5f, -3.4f).transform;
			shotPut.shots.Add(shot.gameObject);
		}

		shotPut.signHinnerk = Throws.sign("signHinnerk", scene, 0f, -2.5f, out shotPut.labelHinnerk);
		shotPut.signHein = Throws.sign("signHein", scene, 0f, -2.5f, out shotPut.labelHein);
		shotPut.signCyralia = Throws.sign("signCyralia", scene, 0f, -2.5f, out shotPut.labelCyralia);
	}
}
