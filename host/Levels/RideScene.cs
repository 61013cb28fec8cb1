/// <summary>
/// Ride: the horses ride by themselves; a tap jumps Cyralia's horse over the next hedge, and the
/// fewest crashes win.
/// </summary>
public static class RideScene {

	public static void build(){
		GameBase gameBase = Races.race("Ride", 40f, 0.5f, "moving", "jump", "crash");
		Races.hurdles(gameBase, "Hedge", 35f, 10f, 20f, 30f);
		Races.rideResultPanel(gameBase);
	}
}
