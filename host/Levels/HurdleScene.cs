/// <summary>
/// Hurdle: the racers run by themselves; a tap jumps Cyralia over the next hurdle.
/// </summary>
public static class HurdleScene {

	public static void build(){
		GameBase gameBase = Races.race("Hurdle", 50f, 0.5f, "moving", "running", "stopMoving", "jump", "crash");
		Races.hurdles(gameBase, "Hurdle", 45f, 10f, 20f, 30f, 40f);
		Races.raceResultPanel(gameBase);
	}
}
