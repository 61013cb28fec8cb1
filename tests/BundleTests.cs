/*
 * Drives the purchase flow through the host's press commands: an IAP button opens the bundle
 * panel, a purchase button brings up the parental gate, and the gate's sum is typed on the number
 * pad. The tests then read the gate's labels, the BundleSettings flags and each LevelButton's
 * unlocked state, with Store.pays switched on for the purchases expected to go through. A second
 * Play.start on the persistent data path checks that unlocks survive a restart.
 */
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// The bundle panel, its parental gate and the store stand-in's answers.
/// </summary>
public class BundleTests {

	static ParentalGate gate(){
		return GameObject.Find("ParentalGate").GetComponent<ParentalGate>();
	}

	/// <summary>
	/// Types one digit at a time as a NumPad key name, with half a second after each; 12 becomes
	/// NumPad1, then NumPad2.
	/// </summary>
	static void type(int number){
		foreach(char digit in number.ToString()) Play.run("press NumPad" + digit, "wait 0.5");
	}

	/// <summary>
	/// Opens the panel on the overview, presses a purchase button and types the gate's sum.
	/// </summary>
	static void buy(string purchaseButton){
		Play.run("press OverviewIAPButton", "wait 1", "press " + purchaseButton, "wait 1");
		// The task label is split on spaces and its first and third parts are added, so a label
		// such as "3 + 4" gives 7; the label must keep that spacing.
		string[] task = gate().taskLabel.text.Split(' ');
		type(int.Parse(task[0]) + int.Parse(task[2]));
		Play.run("wait 1");
	}

	static bool locked(string level){
		return !GameObject.Find(level).GetComponent<LevelButton>().unlocked;
	}

	[Fact]
	public void gateRefusesAWrongSumAndSetsANewOne(){
		Play.start();
		Play.run("press StartpageIAPButton", "wait 1", "press purchaseButton", "wait 1");
		string task = gate().taskLabel.text;
		string[] parts = task.Split(' ');
		// One more than the right sum, so the gate has to refuse the answer, clear its result to
		// "__" and stay open.
		type(int.Parse(parts[0]) + int.Parse(parts[2]) + 1);
		Play.run("wait 2");
		Assert.True(gate().gameObject.activeInHierarchy);
		Assert.Equal("__", gate().resultLabel.text);
		Assert.False(BundleSettings.loadingIndicator);
	}

	[Fact]
	public void unpaidPurchaseLeavesTheLevelsLocked(){
		Play.start();
		Play.openOverview();
		buy("purchaseButton");
		Assert.False(BundleSettings.loadingIndicator);
		Assert.True(locked("ShotPut"));
		Assert.False(BundleSettings.unlockedBundle01);
		Play.run("press ShotPut", "wait 3");
		Assert.Equal("levelOverview", Main.instance.currentPanelName);
	}

	[Theory]
	[InlineData("purchaseButton", true, false)]
	[InlineData("purchaseButton2", false, true)]
	[InlineData("purchaseButtonFullVersion", true, true)]
	public void paidPurchaseUnlocksItsLevelsAndIsSaved(string button, bool pack1, bool pack2){
		Play.start();
		Play.openOverview();
		Store.pays = true;
		buy(button);
		Assert.Equal(!pack1, locked("Fencing"));
		Assert.Equal(!pack2, locked("Karate"));
		// The overview's purchase button goes away only when both packs are owned.
		Assert.Equal(pack1 && pack2, !GameObject.Find("OverviewIAPButton"));
		// Starting again on the saved data path means the asserts below test what was written, on
		// other levels of each pack than the ones checked above.
		Play.start(Player.persistentDataPath);
		Play.openOverview();
		Assert.Equal(!pack1, locked("ShotPut"));
		Assert.Equal(!pack2, locked("Archery"));
		Assert.Equal(pack1 && pack2, !GameObject.Find("OverviewIAPButton"));
	}

	[Fact]
	public void upgradeAfterOnePackUnlocksBothAndHidesThePurchaseButtons(){
		Play.start();
		Play.openOverview();
		Store.pays = true;
		buy("purchaseButton2");
		Assert.True(GameObject.Find("OverviewIAPButton"));
		buy("purchaseButtonUpgrade");
		Assert.False(locked("Fencing") || locked("Karate"));
		Assert.False(GameObject.Find("OverviewIAPButton"));
		Assert.Equal(0, Player.errors);
	}
}
