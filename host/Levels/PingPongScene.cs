using UnityEngine;

/// <summary>
/// Table tennis seen from above: Cyralia's racket on the right follows the pointer up and down, the
/// rival serves from the left; a ball that passes a racket enters that side's Outside zone.
/// </summary>
public static class PingPongScene {

	public static void build(){
		GameBase gameBase = Level.game("PingPong");
		GameObject scene = gameBase.scene;
		Pong pong = gameBase.pong = Build.add<Pong>("Pong", scene);
		pong.gameBase = gameBase;
		pong.UIHolder = Build.ui("UIHolder", scene);
		pong.cyraliaResultLabel = Build.scoreLabel<PongLabel>("CyraliaResult", pong.UIHolder);
		pong.rivalResultLabel = Build.scoreLabel<PongLabel>("RivalResult", pong.UIHolder);
		// The serve starts left of the net (nullPos is half its distance) and always rises.
		PongBall ball = pong.ball = Balls.ball<PongBall>(scene, -8f, -3f, 0.2f, 0f, 0.9f);
		ball.pong = pong;
		GameObject top = Build.go("TopBorder", scene, 0f, 5f), bottom = Build.go("BottomBorder", scene, 0f, -5f);
		pong.cyralia = ball.player = racket<PongPlayer>("Cyralia", scene, 8.5f, ball, top, bottom, false);
		pong.hein = racket<PongRival>("Hein", scene, -8.5f, ball, top, bottom, true);
		pong.hinnerk = racket<PongRival>("Hinnerk", scene, -8.5f, ball, top, bottom, true);
		Build.box("OutsideCyralia", scene, 11f, 0f, 1f, 200f);
		Build.box("OutsideRival", scene, -11f, 0f, 1f, 200f);
	}

	/// <summary>
	/// A racket that moves up and down between the borders; its trigger starts the swing.
	/// </summary>
	static T racket<T>(string name, GameObject scene, float x, PongBall ball, GameObject top, GameObject bottom, bool isRival) where T : PongPlayerBase {
		T racket = Balls.player<T>(name, scene, x, 0f, 0.4f, 2.4f, ball, isRival);
		racket.racketTrigger = Build.box(racket.gameObject, 1.2f, 3f);
		racket.topBorder = top;
		racket.bottomBorder = bottom;
		return racket;
	}
}
