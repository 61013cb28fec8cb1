using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// ShotPut, Archery and Diskus from their start buttons to the medal, an arrow that misses the
/// target and a hammer released off the throwing sector.
/// </summary>
public class ThrowsTests {

	/// <summary>
	/// Opens the locked level by the overview's own call and starts the game from its start button.
	/// </summary>
	static void startGame(string level){
		Play.startGame(level);
		Play.run("wait 3");
	}

	static string label(string sign){
		return GameObject.Find(sign).transform.Find("label").GetComponent<Text>().text;
	}

	/// <summary>
	/// Holds the mouse until the hammer has spun for the given time, then lets go.
	/// </summary>
	static void spin(float seconds){
		Play.run("down 600 300", "wait " + seconds, "up 600 300");
	}

	[Fact]
	public void shotPutToMedal(){
		startGame("ShotPut");
		// Three strong throws at 40 degrees from Cyralia's hand land past the rivals' best.
		for(int i = 0; i < 3; i++) Play.run("drag ShotPut 262 309 10 98", "wait 3");
		Assert.Equal("GoldMedal", Play.medal("ShotPut"));
		Assert.True(Play.until(() => GameObject.Find("CloseGameButton"), 3f));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void archeryToMedal(){
		startGame("Archery");
		// Each arrow, pulled back fully at 10 degrees, sticks near the target's centre.
		for(int i = 0; i < 3; i++) Play.run("drag Archery 600 400 275 343", "wait 3");
		Assert.Equal("GoldMedal", Play.medal("Archery"));
		Assert.True(Play.until(() => GameObject.Find("CloseGameButton"), 3f));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void arrowMissingTheTargetScoresZero(){
		startGame("Archery");
		// Level and weak: the arrow falls to the ground short of the target.
		Play.run("drag Archery 600 400 475 400", "wait 2");
		Assert.Equal("0", label("signCyralia"));
		Assert.True(GameObject.Find("Arrow1").transform.position.x < 7f);
		Assert.True(GameObject.Find("Arrow2"));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void diskusToMedal(){
		startGame("Diskus");
		// Let go after four seconds of spinning: full speed, the hammer pointing along the sector.
		for(int i = 0; i < 3; i++){
			spin(3.97f);
			Play.run("wait 6");
		}
		Assert.Equal("GoldMedal", Play.medal("Diskus"));
		Assert.True(Play.until(() => GameObject.Find("CloseGameButton"), 3f));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void hammerOffTheSectorDropsAtTheSpinRadius(){
		startGame("Diskus");
		Transform thrower = GameObject.Find("Cyralia").transform;
		GameObject dents = GameObject.Find("dentHolder");
		// After 2.6 s the hammer points up and back, far outside the 45 degrees around +x.
		spin(2.6f);
		Play.run("wait 1");
		Assert.InRange(Vector3.Distance(GameObject.Find("Hammer1").transform.position, thrower.position), 1.4f, 1.6f);
		Assert.Equal("dent1", dents.transform.GetChild(0).name);
		Assert.Equal(0, Player.errors);
	}
}
