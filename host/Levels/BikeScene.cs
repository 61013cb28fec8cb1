/// <summary>
/// Bike: taps pedal Cyralia against two rivals; without a tap she coasts. The rivals coast between
/// "StartBikeIdle" and "StopBikeIdle"; after "LastIncrease" the camera follows Cyralia's height.
/// </summary>
public static class BikeScene {

	public static void build(){
		// A wheel of radius 1/(40 deg2rad) rolls at a speed that setSpeed's velocity * 40 gives
		// back as the motor's speed.
		GameBase gameBase = Races.race("Bike", 150f, 1.43f, "spinning", "idle", "brake");
		Build.box("StartBikeIdle", gameBase.scene, 60f, 0f, 0.2f, 10f);
		Build.box("StopBikeIdle", gameBase.scene, 80f, 0f, 0.2f, 10f);
		Build.box("LastIncrease", gameBase.scene, 130f, 0f, 0.2f, 10f);
		Races.raceResultPanel(gameBase);
	}
}
