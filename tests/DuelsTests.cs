using Spine.Unity;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// Fencing and Karate, played with presses on the tap zone through the event system: a set to five
/// against Hein, then one against Hinnerk; the sets won give the medal.
/// </summary>
public class DuelsTests {

	/// <summary>
	/// Opens the locked level by the overview's own call and presses its start button, until the
	/// first set is on and the tap zone shows.
	/// </summary>
	static void startDuel(string level, string zone){
		Random.InitState(1);
		Play.startGame(level);
		Assert.True(Play.until(() => GameObject.Find(zone), 10f));
	}

	/// <summary>
	/// Presses the tap zone at a spot every 0.05 s while it shows, until the condition holds.
	/// </summary>
	static void mash(string zone, string at, System.Func<bool> until){
		for(int i = 0; i < 600 && !until(); i++){
			if(GameObject.Find(zone)) Play.run("press " + zone + " " + at);
			Play.run("wait 0.05");
		}
		Assert.True(until());
	}

	/// <summary>
	/// The podium shows Cyralia on the given place (0 first), and closing it leads back to the
	/// overview, where the level's button shows the medal.
	/// </summary>
	static void podiumAndBack(string level, string medal, int place){
		Assert.Equal(medal, Play.medal(level));
		Assert.True(Play.until(() => GameObject.Find("Podium"), 5f));
		Podium podium = GameObject.Find("Podium").GetComponent<Podium>();
		Assert.Equal(podium.positions[place].position, podium.cyralia.transform.position);
		Play.run("wait 3", "press CloseGameButton", "wait 4");
		Assert.True(GameObject.Find("LevelOverview"));
		Assert.Equal(level, GameObject.Find(medal).transform.parent.parent.name);
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void fencingFromStartButtonToMedal(){
		startDuel("Fencing", "FencingController");
		Fencing fencing = GameObject.Find("Fencing").GetComponent<Fencing>();
		// A double press in the left third jumps back one cell.
		Play.run("press FencingController 100 400", "press FencingController 100 400", "wait 0.5");
		Assert.Equal(Duels.cyraliaCell - 1, fencing.cyralia.currentGridPos);
		mash("FencingController", "800 400", () => Play.medal("Fencing") != null);
		podiumAndBack("Fencing", "GoldMedal", 0);
	}

	/// <summary>
	/// Left alone, Cyralia loses both sets to five: bronze, behind Hein and Hinnerk.
	/// </summary>
	[Fact]
	public void fencingRivalsWinBothSetsForBronze(){
		startDuel("Fencing", "FencingController");
		Fencing fencing = GameObject.Find("Fencing").GetComponent<Fencing>();
		Assert.True(Play.until(() => Play.medal("Fencing") != null, 60f));
		Assert.Equal(5, fencing.hein.score);
		Assert.Equal(5, fencing.hinnerk.score);
		podiumAndBack("Fencing", "BronzeMedal", 2);
	}

	/// <summary>
	/// A defence press and an attack every 0.1 s until the first set ends, so that it ends within the
	/// 0.4 s in which a double press is counted: in the next set a press in the left third defends.
	/// </summary>
	[Theory]
	[InlineData("Fencing", "FencingController")]
	[InlineData("Karate", "KarateController")]
	public void aDefenceWorksInTheSetAfterOneEndedRightAfterADefence(string level, string zone){
		startDuel(level, zone);
		for(int i = 0; i < 200 && !GameObject.Find("Hinnerk"); i++){
			if(GameObject.Find(zone)) Play.run("press " + zone + " 100 400", "press " + zone + " 800 400");
			Play.run("wait 0.1");
		}
		Assert.True(Play.until(() => GameObject.Find(zone), 10f));
		Play.run("press " + zone + " 100 400");
		SkeletonAnimation cyralia = GameObject.Find(level).transform.Find("Cyralia").GetComponent<SkeletonAnimation>();
		Assert.Equal(level.ToLower() + "_02_defense", cyralia.state.GetCurrent(0).ToString());
	}

	[Fact]
	public void karateFromStartButtonToMedal(){
		startDuel("Karate", "KarateController");
		Fighter cyralia = GameObject.Find("Karate").GetComponent<Karate>().cyralia;
		// The press's height picks the attack: the top third chops, the middle punches, the bottom kicks.
		foreach((string y, string attack) in new[] { ("700", "chop"), ("400", "punch"), ("100", "kick") }){
			Assert.True(Play.until(() => Mathf.Abs(cyralia.currentGridPos - cyralia.rival.currentGridPos) <= 4, 5f));
			Play.run("press KarateController 800 " + y);
			Assert.Equal("karate_01_attack_" + attack, cyralia.skeletonAnimation.state.GetCurrent(0).ToString());
		}
		mash("KarateController", "800 400", () => Play.medal("Karate") != null);
		podiumAndBack("Karate", "GoldMedal", 0);
	}

	/// <summary>
	/// Cyralia takes the first set and leaves the second to Hinnerk: silver, behind Hinnerk, who
	/// scored more than Hein.
	/// </summary>
	[Fact]
	public void karateRivalWinsSecondSetForSilver(){
		startDuel("Karate", "KarateController");
		Karate karate = GameObject.Find("Karate").GetComponent<Karate>();
		mash("KarateController", "800 400", () => karate.cyralia.score == 5);
		Assert.True(Play.until(() => Play.medal("Karate") != null, 60f));
		Assert.True(karate.hein.score < 5);
		Assert.Equal(5, karate.hinnerk.score);
		podiumAndBack("Karate", "SilverMedal", 1);
		Assert.Equal(new[] { "Hinnerk", "Cyralia", "Hein" }, karate.gameBase.runningInList);
	}
}
