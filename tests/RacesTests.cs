using System;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// The five races, each from its level button and start button to the medal that Main registers;
/// the podium's close back to the overview with the medal on the level button; the replay.
/// </summary>
public class RacesTests {

	/// <summary>
	/// Opens the level from the program's start (rivals' luck seeded) and presses its start button.
	/// </summary>
	private static GameBase start(string level){
		UnityEngine.Random.InitState(1);
		Play.startGame(level);
		return GameObject.Find("Game").GetComponent<GameBase>();
	}

	/// <summary>
	/// Runs the race until the podium shows, tapping where tap says so.
	/// </summary>
	private static void race(GameBase game, Func<bool> tap){
		Assert.True(Play.until(() => { if(tap()) Play.run("tap 512 300"); return game.podium.gameObject.activeSelf; }, 40f));
	}

	/// <summary>
	/// A tap just before each hurdle or hedge (they stand every 10 units).
	/// </summary>
	private static bool beforeHurdle(GameBase game){
		float ahead = 10f - game.cyralia.transform.position.x % 10f;
		return ahead > 1.4f && ahead < 1.55f;
	}

	[Fact]
	public void dashTappedFastWinsGold(){
		GameBase game = start("Dash");
		race(game, () => true);
		Assert.Equal("Cyralia", game.runningInList[0]);
		Assert.Equal("GoldMedal", Play.medal("Dash"));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void hurdleJumpedCleanWinsGold(){
		GameBase game = start("Hurdle");
		bool crashed = false;
		race(game, () => {
			crashed |= game.cyralia.skeletonAnimation.state.GetCurrent(0)?.ToString() == "hurdle_04_crash";
			return beforeHurdle(game);
		});
		Assert.False(crashed);
		Assert.Equal("GoldMedal", Play.medal("Hurdle"));
		Assert.Equal(0, Player.errors);
	}

	/// <summary>
	/// Only Cyralia's own crashes count into her score, though the rivals crash too.
	/// </summary>
	[Fact]
	public void rideJumpedCleanCountsNoCrashAndWinsGold(){
		GameBase game = start("Ride");
		race(game, () => beforeHurdle(game));
		Assert.Equal(0, game.chrashCount);
		Assert.Equal("GoldMedal", Play.medal("Ride"));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void swimClosedShowsTheMedalOnTheOverview(){
		GameBase game = start("Swim");
		race(game, () => true);
		Play.run("wait 2", "press CloseGameButton", "wait 5");
		Assert.False(GameObject.Find("Game"));
		Assert.True(GameObject.Find("LevelOverview"));
		Assert.True(GameObject.Find("Swim").transform.Find("medalHolder").Find("GoldMedal").gameObject.activeInHierarchy);
		Assert.Equal(0, Player.errors);
	}

	/// <summary>
	/// The replay starts the race again without its start screen; riding off last gives bronze.
	/// </summary>
	[Fact]
	public void bikeReplayedRacesAgainWithoutStartScreen(){
		GameBase game = start("Bike");
		race(game, () => true);
		Assert.Equal("GoldMedal", Play.medal("Bike"));
		Play.run("wait 2", "press ReplayGameButton", "wait 3");
		game = GameObject.Find("Game").GetComponent<GameBase>();
		Assert.False(GameObject.Find("StartScreen"));
		Assert.True(game.scene.activeSelf);
		race(game, () => game.hein.finished && game.hinnerk.finished);
		Assert.Equal("BronzeMedal", Play.medal("Bike"));
		Assert.Equal(0, Player.errors);
	}
}
