using Spine.Unity;
using UnityEngine;

/// <summary>
/// What the ball games share: the ball with its shadow and image, the players with their racket
/// collider and figure, and the tutorial's holder.
/// </summary>
public static class Balls {

	/// <summary>
	/// "Ball" on a body, with its shadow and image beside it; each ball class names these fields alike.
	/// Its material gives back the share bounciness of its speed into a surface, as a real ball of its kind.
	/// </summary>
	public static T ball<T>(GameObject parent, float x, float y, float radius, float gravityScale, float bounciness) where T : MonoBehaviour {
		T ball = Build.add<T>("Ball", parent, x, y);
		Rigidbody2D body = ball.gameObject.AddComponent<Rigidbody2D>();
		body.gravityScale = gravityScale;
		CircleCollider2D collider = ball.gameObject.AddComponent<CircleCollider2D>();
		collider.radius = radius;
		collider.sharedMaterial = new PhysicsMaterial2D { bounciness = bounciness };
		Build.set(ball, "body", body);
		Build.set(ball, "ballCollider", collider);
		Build.set(ball, "shadow", Build.sprite("BallShadow", parent, x, y).transform);
		Build.set(ball, "ballImage", Build.sprite("BallImage", parent, x, y).transform);
		return ball;
	}

	/// <summary>
	/// A player or rival: its racket, a solid box of that size on its own object (or on a child at
	/// racketX, whose contacts reach the player through its kinematic body), its figure and its ball.
	/// </summary>
	public static T player<T>(string name, GameObject parent, float x, float y, float width, float height, MonoBehaviour ball, bool isRival, float racketX = 0f) where T : MonoBehaviour {
		T player = Build.add<T>(name, parent, x, y);
		GameObject racket = player.gameObject;
		if(racketX != 0f){
			player.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
			racket = Build.go("Racket", racket, racketX);
		}
		Build.set(player, "racketCollider", Build.box(racket, width, height, false));
		Build.set(player, "skeletonAnimation", Build.add<SkeletonAnimation>("skeleton", player.gameObject));
		Build.set(player, "ball", ball);
		Build.set(player, "isRival", isRival);
		return player;
	}

	/// <summary>
	/// The holder of the tutorial's figures, which the swipe tutorial moves about.
	/// </summary>
	public static void tutorialHolder(GameBase gameBase){
		Tutorial tutorial = gameBase.gameStartScreen.tutorial;
		tutorial.skeletonHolder.transform.SetParent(Build.go("CyraliaHolder", tutorial.gameObject).transform);
	}
}
