using UnityEngine;

/// <summary>
/// Tennis seen from above: Cyralia on the right follows the pointer within her four borders, the
/// rival serves from the left and runs up to the ball; a ball that passes a player enters that
/// side's Outside zone.
/// </summary>
public static class TennisScene {

	public static void build(){
		GameBase gameBase = Level.game("Tennis");
		GameObject scene = gameBase.scene;
		Balls.tutorialHolder(gameBase);
		Tennis tennis = gameBase.tennis = Build.add<Tennis>("Tennis", scene);
		tennis.gameBase = gameBase;
		tennis.UIHolder = Build.ui("UIHolder", scene);
		tennis.cyraliaResultLabel = Build.scoreLabel<TennisLabel>("CyraliaResult", tennis.UIHolder);
		tennis.rivalResultLabel = Build.scoreLabel<TennisLabel>("RivalResult", tennis.UIHolder);
		// The serve is tossed up from left of the net (nullPos is half its distance).
		TennisBall ball = tennis.ball = Balls.ball<TennisBall>(scene, -8f, -2f, 0.2f, 0f, 0.75f);
		ball.tennis = tennis;
		ball.ballRenderer = ball.ballImage.GetComponent<SpriteRenderer>();
		GameObject top = Build.go("TopBorder", scene, 0f, 6f), bottom = Build.go("BottomBorder", scene, 0f, -6f);
		TennisPlayer cyralia = tennis.cyralia = ball.player = player<TennisPlayer>("Cyralia", scene, 8.5f, ball, top, bottom, false);
		cyralia.leftBorder = Build.go("LeftBorder", scene, 2f, 0f);
		cyralia.rightBorder = Build.go("RightBorder", scene, 9.5f, 0f);
		tennis.hein = player<TennisRival>("Hein", scene, -8.5f, ball, top, bottom, true);
		tennis.hinnerk = player<TennisRival>("Hinnerk", scene, -8.5f, ball, top, bottom, true);
		tennis.hein.player = tennis.hinnerk.player = cyralia;
		Build.box("OutsideCyralia", scene, 11f, 0f, 1f, 200f);
		Build.box("OutsideRival", scene, -11f, 0f, 1f, 200f);
	}

	/// <summary>
	/// A player whose racket trigger, a child, starts the return swing.
	/// </summary>
	static T player<T>(string name, GameObject scene, float x, TennisBall ball, GameObject top, GameObject bottom, bool isRival) where T : TennisPlayerBase {
		T player = Balls.player<T>(name, scene, x, 0f, 0.4f, 2.4f, ball, isRival);
		TenninsRacketTrigger trigger = Build.add<TenninsRacketTrigger>("RacketTrigger", player.gameObject);
		trigger.isRival = isRival;
		trigger.player = player as TennisPlayer;
		trigger.rival = player as TennisRival;
		player.topTrigger = Build.box(trigger.gameObject, 1.2f, 3f);
		player.topBorder = top;
		player.bottomBorder = bottom;
		return player;
	}
}
