using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Beach volleyball seen from the side: Cyralia on the right follows the pointer along the sand, the
/// rival serves from the left and follows the ball on its half. The court's ground is its local
/// y = 0, where the ball's shadow stays; the zones on the sand and at the net decide the point.
/// </summary>
public static class VolleyballScene {

	public static void build(){
		GameBase gameBase = Level.game("Volleyball");
		Balls.tutorialHolder(gameBase);
		Volleyball volleyball = gameBase.volleyball = Build.add<Volleyball>("Volleyball", gameBase.scene);
		volleyball.gameBase = gameBase;
		volleyball.UIHolder = Build.ui("UIHolder", gameBase.scene);
		volleyball.cyraliaResultLabel = Build.scoreLabel<PongLabel>("CyraliaResult", volleyball.UIHolder);
		volleyball.rivalResultLabel = Build.scoreLabel<PongLabel>("RivalResult", volleyball.UIHolder);
		GameObject court = Build.go("Court", gameBase.scene, 0f, -6f);
		VolleyballBall ball = volleyball.ball = Balls.ball<VolleyballBall>(court, -8f, 4f, 0.3f, 5f, 0.8f);
		ball.volleyball = volleyball;
		// The ball rests until the serve's hit sets it moving.
		ball.body.isKinematic = true;
		ball.services = new List<Vector2>();
		ball.colliderList = new List<Collider2D>();
		foreach(string side in new[] { "Cyralia", "Rival" }){
			float x = side == "Cyralia" ? 1f : -1f;
			ball.colliderList.Add(Build.box("Inside" + side, court, 5f * x, 0.15f, 10f, 0.3f));
			ball.colliderList.Add(Build.box("Outside" + side, court, 25f * x, 0.15f, 30f, 0.3f));
		}
		ball.colliderList.Add(Build.box("Net", court, 0f, 2.75f, 0.2f, 2.5f));
		BoxCollider2D under = Build.box("netBottom", court, 0f, 0.9f, 0.2f, 1.1f);
		under.gameObject.AddComponent<VolleyballTrigger>();
		ball.colliderList.Add(under);
		Build.box("Ground", court, 0f, -1f, 60f, 2f, false);

		// Each player's object is at the height of its hands, which play the ball.
		VolleyballPlayer cyralia = volleyball.cyralia = ball.player = Balls.player<VolleyballPlayer>("Cyralia", court, 5f, 6f, 2f, 0.4f, ball, false);
		cyralia.leftBorder = Build.go("LeftBorder", court, 1f);
		cyralia.rightBorder = Build.go("RightBorder", court, 9f);
		volleyball.hein = rival("Hein", court, ball, cyralia);
		volleyball.hinnerk = rival("Hinnerk", court, ball, cyralia);
	}

	/// <summary>
	/// A rival that follows 3.5 left of the ball, so its hands reach out 3.5 to its right.
	/// </summary>
	static VolleyballRival rival(string name, GameObject court, VolleyballBall ball, VolleyballPlayer cyralia){
		VolleyballRival rival = Balls.player<VolleyballRival>(name, court, -5f, 6f, 2f, 0.4f, ball, true, 3.5f);
		rival.player = cyralia;
		rival.volleyball = ball.volleyball;
		rival.ballDistance = 4;
		return rival;
	}
}
