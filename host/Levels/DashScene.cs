/// <summary>
/// Dash: taps run Cyralia against two rivals to the finish.
/// </summary>
public static class DashScene {

	public static void build(){
		Races.raceResultPanel(Races.race("Dash", 45f, 0.5f, "moving", "running", "stopMoving"));
	}
}
