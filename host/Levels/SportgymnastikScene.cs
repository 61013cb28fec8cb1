using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sportgymnastik: Cyralia with her ribbon arm, the ribbon point that follows the pointer, two
/// forms of three unit segments (one left to right at y 1, one right to left at y -1, so that a
/// loop traces both), the clocks and the three judges' boards below the screen.
/// </summary>
public static class SportgymnastikScene {

	public static void build(){
		GameBase gameBase = Level.game("Sportgymnastik");
		GameObject scene = gameBase.scene;

		PointBehaviour point = Build.add<PointBehaviour>("Point", scene, 1f, 0f);
		gameBase.sportgym = point;
		point.gameBase = gameBase;
		point.coll = point.gameObject.AddComponent<CircleCollider2D>();
		// Nearly a segment wide: a drag in half-unit steps enters each next segment before it leaves the last.
		point.coll.radius = 0.45f;
		point.coll.isTrigger = true;
		point.trailRenderer = point.gameObject.AddComponent<TrailRenderer>();
		point.gameObject.AddComponent<TrailRendererExtension>().renderer = point.trailRenderer;
		point.baseMovementY = new AnimationCurve();
		point.totalTimeText = Build.text("totalTime", scene);
		point.startTimeText = Build.text("startTime", scene);
		point.judgeText01 = judge(scene, 1);
		point.judgeText02 = judge(scene, 2);
		point.judgeText03 = judge(scene, 3);
		point.allForms = new List<Sportgym_Form> { form("FormTop", scene, 1f, 1f), form("FormBottom", scene, -1f, -1f) };

		// Cyralia, her ribbon arm (arm, forearm, hand, stick, its end at the point) and her other arm.
		SkeletonAnimation cyralia = Build.add<SkeletonAnimation>("Cyralia", scene, 4f, 0f);
		point.cyralia = cyralia.gameObject;
		SportGym_ArmMovement arm = cyralia.gameObject.AddComponent<SportGym_ArmMovement>();
		point.armMovement = arm;
		arm.cyraliaBody = cyralia.gameObject;
		arm.spineAnim = cyralia;
		arm.inputGameObject = point.gameObject;
		// Within her reach only the arm moves: the body follows the point once it is out of reach.
		arm.bodyMovementMultiplier = new AnimationCurve();
		arm.bodyMovementMultiplier.AddKey(0f, 0f);
		arm.arm01 = Build.go("arm01", scene, 3.5f, 1f);
		arm.arm02 = Build.go("arm02", arm.arm01, -0.5f, 0f);
		arm.arm03 = Build.go("arm03", arm.arm02, -0.5f, 0f);
		arm.hand = Build.go("hand", arm.arm03, -0.5f, 0f);
		arm.stick = Build.go("stick", arm.hand, -0.5f, 0f);
		arm.stickEnd = Build.go("stickEnd", arm.stick, -0.5f, -1f);
		BezierRope rope = arm.stickEnd.AddComponent<BezierRope>();
		rope.hammer = point.transform;
		arm.stickEnd.AddComponent<LineRenderer>();
		arm.stickEnd.AddComponent<DistanceJoint2D>();
		arm.secondaryArm = Build.add<SportGym_ArmMovementSecondary>("secondaryArm", cyralia.gameObject);
		arm.secondaryArm.arm01 = Build.go("arm01", arm.secondaryArm.gameObject);
		arm.secondaryArm.arm02 = Build.go("arm02", arm.secondaryArm.arm01);
		arm.secondaryArm.arm03 = Build.go("arm03", arm.secondaryArm.arm02);
	}

	/// <summary>
	/// A judge's board, hidden below the screen until it slides up; its score is two levels down.
	/// </summary>
	private static Text judge(GameObject scene, int i){
		GameObject board = Build.go("Judge0" + i, scene, i * 2f - 4f, -9f);
		return Build.text("judgeText0" + i, Build.go("sign", board));
	}

	/// <summary>
	/// Three touching unit segments at x -3, -2 and -1 and height y, made from the start (left for
	/// direction 1, right for -1), the first with its pulsing start mark; hidden until picked.
	/// </summary>
	private static Sportgym_Form form(string name, GameObject scene, float y, float direction){
		Sportgym_Form form = Build.add<Sportgym_Form>(name, scene);
		SportGym_LineSegment last = null;
		for(int i = 0; i < 3; i++){
			SportGym_LineSegment segment = Build.add<SportGym_LineSegment>("segment0" + (i + 1), form.gameObject, -2f + (i - 1) * direction, y);
			segment.gameObject.AddComponent<SpriteRenderer>();
			segment.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
			segment.form = form;
			segment.isStartSegment = i == 0;
			segment.isEndSegment = i == 2;
			if(i == 0){
				form.startPoint = segment;
				Build.add<SpriteRenderer>("startMark", segment.gameObject).gameObject.AddComponent<Sportgym_StartSegmentAnimation>().scalingCurve = new AnimationCurve();
			}
			else last.nextSegment = segment;
			last = segment;
		}
		form.endPoint = last;
		form.gameObject.SetActive(false);
		return form;
	}
}
