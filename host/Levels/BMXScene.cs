using Spine.Unity;
using UnityEngine;

/// <summary>
/// BMX: three riders on a hilly edge-collider track, the camera track below it, the goal and the
/// starting pistol. The riders wait frozen until the pistol's start.
/// </summary>
public static class BMXScene {

	/// <summary>
	/// Where the goal stands; the track runs on past it.
	/// </summary>
	const float goalX = 40f;

	public static void build(){
		GameBase gameBase = Level.game("BMX");
		GameObject scene = gameBase.scene;

		// Four hills of 8 units with sine slopes between a flat start and a flat run-out past the goal.
		Vector2[] points = new Vector2[72];
		for(int i = 0; i < points.Length; i++){
			float x = i - 6f;
			points[i] = new Vector2(x, x > 2f && x < goalX - 6f ? (Mathf.Cos((x - 2f) * Mathf.PI / 4f) - 1f) * 1.2f : 0f);
		}
		Build.add<EdgeCollider2D>("Track", scene).points = points;
		EdgeCollider2D camTrack = Build.add<EdgeCollider2D>("CameraTrack", scene, 0f, -4f);
		camTrack.points = new[] { new Vector2(-10f, 0f), new Vector2(80f, 0f) };
		camTrack.isTrigger = true;
		Build.go("Goal", scene, goalX, 0f);

		GameController controller = Build.add<GameController>("GameController", scene);
		controller.gameBase = gameBase;
		gameBase.bmx = controller;
		gameBase.pistol = Build.add<Pistol>("Pistol", scene, -2f, -11f);
		gameBase.pistol.gameBase = gameBase;
		gameBase.pistol.gameObject.AddComponent<SkeletonAnimation>();
		controller.pistol = gameBase.pistol.gameObject;

		PlayerBehaviour player = rider<PlayerBehaviour>("Player", scene, out controller.animCyralia);
		player.cyraliaSpine = controller.animCyralia.gameObject;
		player.speichen01 = spoke(player, player.cyraliaSpine, 1);
		player.speichen02 = spoke(player, player.cyraliaSpine, 2);
		BMX_EyeAnimation eyes = player.cyraliaSpine.AddComponent<BMX_EyeAnimation>();
		eyes.eyesClosed = Build.sprite("eyesClosed", player.cyraliaSpine).gameObject;
		eyes.eyesOpen = Build.sprite("eyesOpen", player.cyraliaSpine).gameObject;
		controller.player = player.gameObject;
		// GameController.finish takes opponent02 for Hein.
		controller.opponent01 = opponent("Hinnerk", scene, controller, out controller.animHinnerk);
		controller.opponent02 = opponent("Hein", scene, controller, out controller.animHein);
	}

	/// <summary>
	/// A rider's body, frozen until the start, and its drawing beside it. Its circle keeps the body
	/// within 0.5 of the track, the height at which the riders count as on it.
	/// </summary>
	private static T rider<T>(string name, GameObject scene, out SkeletonAnimation spine) where T : MonoBehaviour {
		T rider = Build.add<T>(name, scene, 0f, 0.4f);
		rider.gameObject.AddComponent<CircleCollider2D>().radius = 0.4f;
		rider.gameObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
		spine = Build.add<SkeletonAnimation>(name + "Spine", scene, 0f, 1f);
		return rider;
	}

	private static OpponentBehaviour opponent(string name, GameObject scene, GameController controller, out SkeletonAnimation spine){
		OpponentBehaviour rider = rider<OpponentBehaviour>(name, scene, out spine);
		rider.isHein = name == "Hein";
		rider.isHinnerk = name == "Hinnerk";
		rider.gameController = controller;
		rider.opponentSpine = spine.gameObject;
		rider.speichen01 = spoke(rider, rider.opponentSpine, 1);
		rider.speichen02 = spoke(rider, rider.opponentSpine, 2);
		return rider;
	}

	/// <summary>
	/// A wheel's spokes on the rider's drawing, turned with the body.
	/// </summary>
	private static GameObject spoke(MonoBehaviour rider, GameObject spine, int i){
		BikeSpoke spoke = Build.add<BikeSpoke>("speichen0" + i, spine, i == 1 ? -0.6f : 0.6f, -0.6f);
		spoke.target = rider.transform;
		return spoke.gameObject;
	}
}
