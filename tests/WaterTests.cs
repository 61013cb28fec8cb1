using System.Reflection;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// Kayak, Kanu, HighDiving, Longjump and Trampolin, each played with the mouse from its start
/// button to the medal Main registers, and the rules their issue names: a missed Kayak gate costs
/// 30 s, and leaving the Longjump zone without a jump is a foul.
/// </summary>
public class WaterTests {

	/// <summary>
	/// Opens the locked level by the overview's own call and taps its start button.
	/// </summary>
	static T open<T>(string level, string gameObject) where T : Component {
		Play.startGame(level);
		return GameObject.Find("Game").transform.Find("scene").Find(gameObject).GetComponent<T>();
	}

	static object field(object target, string name){
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}

	static void medalIn(string level, float seconds){
		Assert.True(Play.until(() => !string.IsNullOrEmpty(Play.medal(level)), seconds));
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void kayakSteeredThroughTheGates(){
		Kayak kayak = open<Kayak>("Kayak", "Kayak");
		Assert.True(Play.until(() => kayak.body.velocity.x > 0f, 6f));
		Play.run("down 500 534", "wait 15", "move 500 234", "wait 10", "move 500 534", "wait 10", "up 500 534");
		medalIn("Kayak", 10f);
		Assert.InRange(kayak.resultPanel.currentTime, 40, 41);
	}

	[Fact]
	public void kayakMissedGateCostsThirtySeconds(){
		Kayak kayak = open<Kayak>("Kayak", "Kayak");
		KayakGate gate = kayak.transform.parent.Find("Gate1").GetComponent<KayakGate>();
		Assert.True(Play.until(() => gate.passed, 15f));
		Play.run("wait 0.1");
		Assert.InRange(kayak.resultPanel.currentTime, 40, 41);
		Assert.Equal(255, ((Color32)kayak.resultPanel.red.color).a);
	}

	[Fact]
	public void kanuRowedByTaps(){
		KanuBehaviour kanu = open<KanuBehaviour>("Kanu", "Kanu");
		Assert.True(Play.until(() => (bool)field(kanu, "started"), 6f));
		for(int i = 0; i < 7; i++) Play.run("tap 500 300", "wait 0.97");
		medalIn("Kanu", 3f);
	}

	/// <summary>
	/// Seeded, this rhythm brings Cyralia and Hinnerk in first in the same frame: all three still
	/// rank, the tie to Cyralia, and every end panel shows its place.
	/// </summary>
	[Fact]
	public void kanuTieForFirstRanksAllThree(){
		Random.InitState(1);
		KanuBehaviour kanu = open<KanuBehaviour>("Kanu", "Kanu");
		Play.run("wait 3.5");
		for(int i = 0; i < 12 && kanu.finishCounter < 3; i++) Play.run("tap 500 300", "wait 0.7");
		Assert.Equal((float)field(kanu, "totalTime"), kanu.Hinnerk.totalTime);
		Assert.Equal(new[] { "Cyralia", "Hinnerk", "Hein" }, kanu.gameBase.runningInList);
		System.Func<RectTransform, string> place = panel => panel.Find("position").GetComponent<UnityEngine.UI.Text>().text;
		Assert.Equal(new[] { "1.", "2.", "3." }, new[] { place(kanu.endPanelCyralia), place(kanu.endPanelHinnerk), place(kanu.endPanelHein) });
		medalIn("Kanu", 3f);
		Assert.Equal("GoldMedal", Play.medal("Kanu"));
	}

	[Fact]
	public void highDivingSwipedThreeDives(){
		HighDiving highDiving = open<HighDiving>("HighDiving", "HighDiving");
		for(int dive = 0; dive < 3; dive++){
			// Before each dive the pistol rises into view from where it waits.
			Assert.True(Play.until(() => highDiving.pistol.gameObject.activeSelf && Mathf.Abs(highDiving.pistol.transform.position.y - 22f) < 0.01f, 10f));
			Assert.True(Play.until(() => (string)field(highDiving, "status") == "start", 10f));
			// A swipe during the take-off is no trick.
			Play.run("down 500 500", "up 500 300", "down 500 500", "up 500 300");
			Assert.Equal(0f, highDiving.cyralia.performancePoints);
			Play.run("wait 1.1");
			for(int i = 0; i < 6; i++) Play.run("down 500 500", "up 500 300");
			Assert.True(Play.until(() => (string)field(highDiving, "status") == "landed", 3f));
		}
		medalIn("HighDiving", 5f);
		Assert.Equal("GoldMedal", Play.medal("HighDiving"));
	}

	[Fact]
	public void longjumpTappedThreeJumps(){
		Weitsprung jumper = open<Weitsprung>("Longjump", "Cyralia");
		Play.run("wait 3");
		for(int i = 0; i < 3; i++) Play.run("tap 500 300", "wait 2.15", "tap 500 300", "wait 4.5");
		medalIn("Longjump", 3f);
		Assert.Equal(13.92f, (float)field(jumper, "jumpDist"), 0.05f);
		Assert.Equal(-2f, jumper.transform.position.y, 0.01f);
	}

	[Fact]
	public void longjumpFoulNeverCounts(){
		open<Weitsprung>("Longjump", "Cyralia");
		Play.run("wait 3");
		for(int i = 0; i < 3; i++) Play.run("tap 500 300", "wait 7.5");
		medalIn("Longjump", 3f);
		Assert.Equal("BronzeMedal", Play.medal("Longjump"));
	}

	[Fact]
	public void trampolinPressedAndReleasedOnTheMat(){
		TrampolinBehaviour trampolin = open<TrampolinBehaviour>("Trampolin", "Trampolin");
		Play.run("wait 3.5", "down 500 300");
		foreach(float hold in new[] { 0.62f, 0.6f, 0.58f, 0.54f, 0.5f, 0.46f, 0.42f, 0.38f, 0.36f }){
			Assert.True(Play.until(() => (bool)field(trampolin, "isInBounce"), 6f));
			Play.run("down 500 300", "wait " + hold, "up 500 300");
		}
		medalIn("Trampolin", 20f);
		Assert.Equal(47.5f, trampolin.fahneCyralia.transform.position.y, 0.01f);
	}
}
