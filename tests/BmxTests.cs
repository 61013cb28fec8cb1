using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// BMX and Sportgymnastik, played from their start buttons with the mouse.
/// </summary>
public class BmxTests {

	/// <summary>
	/// The screen position of a world point in Sportgymnastik (orthographic size 5, camera at 0 0).
	/// </summary>
	static string at(float x, float y){
		return (512f + x * 76.8f) + " " + (384f + y * 76.8f);
	}

	[Fact]
	public void bmxHeldDownWinsGold(){
		Play.startGame("BMX");
		Play.run("down 512 384");
		Assert.True(Play.until(() => Play.medal("BMX") != null, 30));
		Assert.Equal("GoldMedal", Play.medal("BMX"));
		Assert.Equal(3, GameObject.Find("Game").GetComponent<GameBase>().runningInList.Count);
		Assert.True(Play.until(() => GameObject.Find("Podium"), 5));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void bmxWithoutPressingCyraliaComesLast(){
		Play.startGame("BMX");
		Assert.True(Play.until(() => Play.medal("BMX") != null, 30));
		Assert.Equal("BronzeMedal", Play.medal("BMX"));
		GameBase game = GameObject.Find("Game").GetComponent<GameBase>();
		Assert.Equal(3, game.cyraliaPosition);
		Assert.Equal(3, game.runningInList.Count);
		Assert.Equal("Cyralia", game.runningInList[2]);
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void sportgymnastikLoopsTraceFormsToAMedal(){
		// Seeded so that the rivals' totals tie: Hinnerk still stands on the podium.
		Random.InitState(1);
		Play.startGame("Sportgymnastik");
		Play.run("wait 4", "down " + at(-3.25f, 1f));
		// Each loop runs along the top form and back along the bottom one, whichever is shown.
		for(int loop = 0; loop < 4; loop++){
			for(int i = 1; i <= 5; i++) Play.run("move " + at(-3.25f + i * 0.5f, 1f));
			Play.run("move " + at(-0.75f, -1f));
			for(int i = 1; i <= 5; i++) Play.run("move " + at(-0.75f - i * 0.5f, -1f));
			Play.run("move " + at(-3.25f, 1f));
		}
		Play.run("up " + at(-3.25f, 1f));
		Assert.True(Play.until(() => Play.medal("Sportgymnastik") != null, 35));
		Assert.Equal("GoldMedal", Play.medal("Sportgymnastik"));
		Assert.Equal(3, GameObject.Find("Game").GetComponent<GameBase>().runningInList.Count);
		Assert.True(Play.until(() => GameObject.Find("Podium"), 5));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void sportgymnastikFormLeftAtAReachedSegmentStartsAgain(){
		Play.startGame("Sportgymnastik");
		Play.run("wait 4");
		// The start mark pulses once the form starts, and again once it starts again.
		Transform mark = GameObject.Find("startMark").transform;
		Assert.True(mark.localScale.x > 1f);
		bool top = GameObject.Find("FormTop");
		float y = top ? 1f : -1f, dir = top ? 1f : -1f, start = top ? -3.25f : -0.75f;
		string other = top ? "FormBottom" : "FormTop";
		// To the second segment, off the line and back onto the last one: nothing is finished.
		Play.run("down " + at(start, y), "move " + at(start + dir * 0.5f, y), "move " + at(start + dir, y), "move " + at(start + dir, y + 2f), "move " + at(start + dir * 2.5f, y), "wait 0.1");
		Assert.Null(GameObject.Find(other));
		Assert.True(mark.localScale.x > 1f);
		// From the start again, through every segment in order: the next form shows.
		Play.run("move " + at(start, y + 2f), "move " + at(start, y));
		for(int i = 1; i <= 5; i++) Play.run("move " + at(start + dir * i * 0.5f, y));
		Assert.NotNull(GameObject.Find(other));
		Assert.Equal(0, Player.errors);
	}
}
