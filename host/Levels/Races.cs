using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the five races share: the pistol, the three racers on their lanes, the finish line and
/// the result panels.
/// </summary>
public static class Races {

	/// <summary>
	/// Lanes of Cyralia, Hein and Hinnerk.
	/// </summary>
	public static readonly float[] lanes = { 0f, 2f, -2f };

	/// <summary>
	/// The game with its pistol, its racers (radius sets the speed a motor gives) and the finish at
	/// finishX; Cyralia is the racer that the camera follows.
	/// </summary>
	public static GameBase race(string gameName, float finishX, float radius, params string[] sounds){
		GameBase gameBase = Level.game(gameName);
		gameBase.pistol = Build.add<Pistol>("Pistol", gameBase.scene, -3f, -12f);
		gameBase.pistol.gameBase = gameBase;
		gameBase.pistol.gameObject.AddComponent<SkeletonAnimation>();
		gameBase.cyralia = racer(gameBase, "Cyralia", lanes[0], radius, sounds);
		gameBase.cyralia.isCameraTrigger = true;
		gameBase.hein = racer(gameBase, "Hein", lanes[1], radius, sounds);
		gameBase.hinnerk = racer(gameBase, "Hinnerk", lanes[2], radius, sounds);
		gameBase.rivals.Add(gameBase.hein);
		gameBase.rivals.Add(gameBase.hinnerk);
		Build.box("Finish", gameBase.scene, finishX, 0f, 0.2f, 10f);
		return gameBase;
	}

	/// <summary>
	/// A racer: skeleton, a body that gravity leaves alone, the collider that meets the triggers,
	/// the motor (a bike's two wheels) and the "Sounds" that Character plays.
	/// </summary>
	private static Character racer(GameBase gameBase, string name, float y, float radius, string[] sounds){
		Character racer = Build.add<Character>(name, gameBase.scene, 0f, y);
		racer.gameBase = gameBase;
		racer.cyralia = gameBase.cyralia;
		racer.skeletonAnimation = racer.gameObject.AddComponent<SkeletonAnimation>();
		racer.body = racer.gameObject.AddComponent<Rigidbody2D>();
		racer.body.gravityScale = 0f;
		CircleCollider2D coll = racer.gameObject.AddComponent<CircleCollider2D>();
		coll.radius = radius;
		racer.coll = coll;
		if(gameBase.gameName != "Bike") racer.wheelJoint = racer.gameObject.AddComponent<WheelJoint2D>();
		else{
			racer.rearWheelJoint = racer.gameObject.AddComponent<HingeJoint2D>();
			racer.frontWheelJoint = racer.gameObject.AddComponent<HingeJoint2D>();
		}
		GameObject holder = Build.go("Sounds", racer.gameObject);
		foreach(string sound in sounds) Build.add<AudioSource>(sound, holder);
		return racer;
	}

	/// <summary>
	/// A hurdle at x on each lane, with the trigger where rivals jump and the one where a racer
	/// crashes; the end trigger behind the last.
	/// </summary>
	public static void hurdles(GameBase gameBase, string name, float endX, params float[] xs){
		foreach(float y in lanes){
			foreach(float x in xs){
				Hurdle hurdle = Build.add<Hurdle>(name, gameBase.scene, x, y);
				hurdle.animName = "crash";
				hurdle.gameObject.AddComponent<SkeletonAnimation>();
				if(name == "Hedge") hurdle.gameObject.AddComponent<Hedge>();
				Build.box("hurdleStartTrigger", hurdle.gameObject, -2f, 0f, 0.2f, 1f);
				Build.box("hurdleCrashTrigger", hurdle.gameObject, 0f, 0f, 0.2f, 1f);
			}
		}
		Build.box("EndTrigger", gameBase.scene, endX, 0f, 0.2f, 10f);
	}

	/// <summary>
	/// The timed races' panel: a display a racer with its time and place.
	/// </summary>
	public static void raceResultPanel(GameBase gameBase){
		RaceResultPanel panel = Build.ui("RaceResultPanel", gameBase.scene).AddComponent<RaceResultPanel>();
		panel.displayCyralia = display("displayCyralia", panel.gameObject, out panel.resultLabelCyralia);
		panel.displayHein = display("displayHein", panel.gameObject, out panel.resultLabelHein);
		panel.displayHinnerk = display("displayHinnerk", panel.gameObject, out panel.resultLabelHinnerk);
		panel.positionCyralia = Build.text("position", panel.displayCyralia.gameObject);
		panel.positionHein = Build.text("position", panel.displayHein.gameObject);
		panel.positionHinnerk = Build.text("position", panel.displayHinnerk.gameObject);
		gameBase.raceResultPanel = panel;
	}

	/// <summary>
	/// Ride's panel: the crashes of each racer, none for Cyralia at the start.
	/// </summary>
	public static void rideResultPanel(GameBase gameBase){
		RideResultPanel panel = Build.ui("RideResultPanel", gameBase.scene).AddComponent<RideResultPanel>();
		panel.displayCyralia = display("displayCyralia", panel.gameObject, out panel.resultLabelCyralia);
		panel.displayHein = display("displayHein", panel.gameObject, out panel.resultLabelHein);
		panel.displayHinnerk = display("displayHinnerk", panel.gameObject, out panel.resultLabelHinnerk);
		panel.resultLabelCyralia.text = "0";
		gameBase.rideResultPanel = panel;
	}

	private static CanvasGroup display(string name, GameObject panel, out Text result){
		GameObject display = Build.ui(name, panel);
		result = Build.text("result", display);
		return display.AddComponent<CanvasGroup>();
	}
}
