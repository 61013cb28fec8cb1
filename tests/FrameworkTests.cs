/*
 * Plays the framework from a fresh Play.start through the Stubs host: the start page and its
 * looping sound, drag scrolling of the overview, a locked level's padlock, the home button and
 * Escape, the saved bundle file, and the game's colour, range, label and fade helpers. The tests
 * share static state such as Player, Main.instance, BundleSettings and Web.root, so the assembly
 * attribute below runs them one at a time.
 */
using System.IO;
using Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The start, the start page, the level overview and the game's own helpers, from the program's
/// start as a person plays it.
/// </summary>
public class FrameworkTests {

	/// <summary>
	/// True only when the group has a child of that name whose AudioSource is playing; a missing
	/// child gives null through ?. and so false.
	/// </summary>
	static bool playing(string sound, string group){
		AudioSource source = GameObject.Find(group).transform.Find(sound)?.GetComponent<AudioSource>();
		return source && source.playing;
	}

	[Fact]
	public void startShowsTheStartPageWithItsSounds(){
		Play.start();
		Assert.True(GameObject.Find("Startpage"));
		Assert.True(playing("startpageLoop", "SFX"));
		Assert.Equal("More apps", GameObject.Find("MoreAppsButton").GetComponent<MoreAppsButton>().label.text);
		Assert.Equal(0, Player.errors);
	}

	[Fact]
	public void startButtonOpensTheOverviewAndDragScrollsIt(){
		Play.start();
		Play.openOverview();
		Assert.Null(GameObject.Find("Startpage"));
		Assert.True(GameObject.Find("LevelOverview"));
		Assert.Equal("levelOverview", Main.instance.currentPanelName);
		// While held, a drag to the right moves the camera left past -2. Once released, it springs
		// back to 0 within two seconds. A drag to the left leaves it between 5 and 60.
		Play.run("down 100 400", "move 600 400", "move 1000 400", "wait 0.5");
		Assert.True(Camera.main.transform.position.x < -2f);
		Play.run("up 1000 400", "wait 2");
		Assert.Equal(0f, Camera.main.transform.position.x, 2);
		Play.run("down 800 400", "move 600 400", "move 300 400", "up 300 400", "wait 2");
		Assert.InRange(Camera.main.transform.position.x, 5f, 60f);
	}

	[Fact]
	public void lockedLevelAnimatesItsPadlockAndOpensNothing(){
		Play.start();
		Play.openOverview();
		LevelButton button = GameObject.Find("ShotPut").GetComponent<LevelButton>();
		Play.run("press ShotPut", "wait 0.2");
		Assert.True(button.padlock.activeSelf);
		// After 0.2 s the padlock is still animating, scaled above half, and three seconds later
		// it is back at scale 0.
		Assert.True(button.padlock.transform.localScale.x > 0.5f);
		Play.run("wait 3");
		Assert.Equal(0f, button.padlock.transform.localScale.x, 2);
		Assert.Equal("levelOverview", Main.instance.currentPanelName);
		Assert.Null(GameObject.Find("progressbar"));
	}

	[Fact]
	public void homeButtonAndEscapeStepBack(){
		Play.start();
		Play.openOverview();
		Play.run("press HomeButton", "wait 3");
		Assert.True(GameObject.Find("Startpage"));
		Assert.Equal("startpage", Main.instance.currentPanelName);
		Play.openOverview();
		// After the first Escape on the overview, the progress bar shows. A second Escape does not
		// quit, and the panel ends on the start page. Pressing HomeButton there does set
		// quitRequested.
		Play.run("key escape", "wait 0.6");
		Assert.True(GameObject.Find("progressbar"));
		Play.run("key escape", "wait 3");
		Assert.False(Player.quitRequested);
		Assert.Equal("startpage", Main.instance.currentPanelName);
		Play.run("press HomeButton", "wait 0.5");
		Assert.True(Player.quitRequested);
	}

	[Fact]
	public void bundleDataStartsLockedAndIsReadFromTheSavedFile(){
		Play.start();
		string saved = Path.Combine(Player.persistentDataPath, "bundleSettings.xml");
		Assert.False(BundleSettings.unlockedBundle01 || BundleSettings.unlockedBundle02);
		Assert.True(File.Exists(saved));
		// Flips only the second bundle's unlocked attribute in the saved XML text, so the restart
		// on that path must read the file rather than fall back to locked.
		File.WriteAllText(saved, File.ReadAllText(saved).Replace("CyraliaSports_Bundle02\" unlocked=\"false", "CyraliaSports_Bundle02\" unlocked=\"true"));
		Play.start(Player.persistentDataPath);
		Assert.False(BundleSettings.unlockedBundle01);
		Assert.True(BundleSettings.unlockedBundle02);
	}

	[Fact]
	public void helpersGiveColoursRangesLabelsAndFades(){
		ColorTheme.setColorTheme("Dash");
		Assert.Equal(new Color32(0x6a, 0xc1, 0x45, 255), ColorTheme.mainColor);
		Color32 disabled = Utils.HexToColor("21887EFF");
		Assert.Equal(new Color32(0x21, 0x88, 0x7e, 0xff), disabled);
		// Worked case: 210 is halfway from 0 to 420, and halfway from 2.2 to 1 is 1.6.
		Assert.Equal(1.6f, Utils.convertRange(0f, 420f, 2.2f, 1f, 210f), 3);
		foreach(SystemLanguage language in new[] { SystemLanguage.English, SystemLanguage.German }){
			Player.systemLanguage = language;
			foreach(string key in new[] { "purchaseHeadline", "purchaseHeadline2", "purchaseHeadlineFullVersion", "purchaseHeadlineUpgrade", "purchaseBottomLine01", "purchaseBottomLine02", "purchaseBottomLineFullversion", "purchaseBottomLineUpgrade", "more", "openPurchaseLabel", "purchaseButtonLabel", "restorePurchaseButtonLabel" }){
				Assert.NotEqual("", ContentData.getLabelText(key));
			}
			// Every label key above and every level's title must be non-empty in both English and
			// German.
			foreach(string level in Prefabs.levels) Assert.NotEqual("", ContentData.getLabelText("title_" + level));
		}
		Play.start();
		SoundFX.fadeToVolume(0.5f, 1f, "startpageLoop", "SFX");
		Play.run("wait 1.1");
		Assert.Equal(0.5f, SoundFX.getVolume("startpageLoop", "SFX"), 3);
		// A fade started halfway through another must take over: the volume ends at the later
		// target 0.2, not at 0.1.
		SoundFX.fadeToVolume(0.1f, 1f, "startpageLoop", "SFX");
		Play.run("wait 0.5");
		SoundFX.fadeToVolume(0.2f, 1f, "startpageLoop", "SFX");
		Play.run("wait 1.1");
		Assert.Equal(0.2f, SoundFX.getVolume("startpageLoop", "SFX"), 3);
		// Fading to zero is expected to stop the source, not only silence it.
		SoundFX.fadeToVolume(0f, 0.5f, "startpageLoop", "SFX");
		Play.run("wait 0.6");
		Assert.False(playing("startpageLoop", "SFX"));
	}
}
