using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Basketball seen from the side: Cyralia throws three balls, one at a time, by pulling back from
/// where she presses and letting go; a ball through the Goal scores 3, one that touches the floor
/// (ShotBehaviour) or leaves the screen on the right misses. The robots' scores are set at the start.
/// </summary>
public static class BasketballScene {

	public static void build(){
		GameBase gameBase = Level.game("Basketball");
		Build.sprite("Basketball", gameBase.gameStartScreen.tutorial.gameObject);
		GameObject scene = gameBase.scene;
		// On the figure, whose hand bone holds the ball before the throw.
		Basketball basketball = gameBase.basketball = Build.add<Basketball>("Cyralia", scene);
		basketball.gameBase = gameBase;
		basketball.animBody = Build.add<SkeletonAnimation>("body", basketball.gameObject);
		basketball.animArm = Build.add<SkeletonAnimation>("arm", basketball.gameObject);
		basketball.animLegs = Build.add<SkeletonAnimation>("legs", basketball.gameObject);
		basketball.net = Build.sprite("Net", scene, 4.3f, 1.8f).gameObject;
		basketball.netScaleCurve = new AnimationCurve();
		// A ball comes down into the Goal between the front rim and the board. The rim, a little
		// above the Goal, turns a ball from the side; both are wide enough that no throw passes
		// them in one physics step, and built before the Goal, so that a step pushes the ball off
		// them before it can touch the Goal.
		Build.box("Ring", scene, 3.75f, 1.8f, 0.3f, 0.4f, false);
		Build.box("Board", scene, 5.25f, 2.55f, 0.6f, 1.9f, false);
		Build.box("Goal", scene, 4.3f, 1.8f, 0.8f, 0.3f);
		Build.box("ShotBehaviour", scene, 0f, -4f, 60f, 2f, false);
		GameObject ui = Build.ui("UI", scene);
		basketball.UiSignHeinResult = sign("Hein", ui, out basketball.UiSignHeinPosition);
		basketball.UiSignHinnerkResult = sign("Hinnerk", ui, out basketball.UiSignHinnerkPosition);
		basketball.UiSignCyraliaResult = sign("Cyralia", ui, out basketball.UiSignCyraliaPosition);
		BasketballIndicator indicator = basketball.indicator = Build.add<BasketballIndicator>("Indicator", scene);
		indicator.arrow = Build.image("arrow", indicator.gameObject);
		indicator.line = Build.image("line", indicator.gameObject);
		basketball.balls = new List<GameObject>();
		for(int i = 0; i < 3; i++) basketball.balls.Add(ball(scene, basketball));
	}

	/// <summary>
	/// A result sign: the score and the place, which the game moves in and out together. The place
	/// reads "1." until the game sets it: the robot that leads at the start keeps it.
	/// </summary>
	static Text sign(string name, GameObject ui, out Text position){
		GameObject sign = Build.ui(name + "Sign", ui);
		position = Build.text("position", sign, "1.");
		return Build.text("result", sign);
	}

	/// <summary>
	/// A ball waiting its turn, with its shadow as a child until the ball is prepared.
	/// </summary>
	static GameObject ball(GameObject scene, Basketball basketball){
		BasketballBall ball = Build.add<BasketballBall>("Ball", scene);
		ball.gameObject.AddComponent<SpriteRenderer>();
		ball.body = ball.gameObject.AddComponent<Rigidbody2D>();
		ball.body.gravityScale = 3f;
		ball.coll = ball.gameObject.AddComponent<CircleCollider2D>();
		((CircleCollider2D)ball.coll).radius = 0.3f;
		ball.coll.sharedMaterial = new PhysicsMaterial2D { bounciness = 0.85f };
		ball.basketball = basketball;
		ball.shadow = Build.sprite("shadow", ball.gameObject).gameObject;
		ball.shadow.AddComponent<ShadowBehaviourBasketball>();
		ball.gameObject.SetActive(false);
		return ball.gameObject;
	}
}
