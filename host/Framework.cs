/*
 * Builds the Framework scene's hierarchy: the start page, the level overview and one bundle
 * preview panel, and decides which levels start locked. The preview panel is built before the
 * level buttons, because each button keeps a reference to it. The two IAP buttons come last, since
 * they hang under the start page and the overview and point at the same panel. Purchase buttons
 * and parental gate keys are wired back to the panel, which ties the buying flow to that single
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Framework scene: the start page, the level overview with one level button a game, and
/// the bundle preview panel with its parental gate.
/// </summary>
public static class Framework {

	public const string bundle01 = "CyraliaSports_Bundle01";
	public const string bundle02 = "CyraliaSports_Bundle02";

	/// <summary>
	/// The bundle each level is sold in; the five races are free.
	/// </summary>
	public static string bundleOf(string level){
		// Any name not listed, including an unknown or misspelled one, falls to bundle02; null
		// marks a free level. For example, "Tennis" gives bundle01 and "Dash" gives null.
		switch(level){
			case "Dash": case "Hurdle": case "Bike": case "Swim": case "Ride": return null;
			case "ShotPut": case "Kayak": case "PingPong": case "HighDiving": case "Tennis": case "Fencing": return bundle01;
			default: return bundle02;
		}
	}

	public static void build(){
		GameObject framework = Build.go("Framework");

		Startpage startpage = Build.add<Startpage>("Startpage", framework);
		startpage.title = Build.text("title", startpage.gameObject, "Cyralia Sports");
		startpage.startButton = Build.add<StartPageButton>("StartButton", startpage.gameObject, 0f, -2f);
		startpage.startButton.startpage = startpage;

		LevelOverview overview = Build.add<LevelOverview>("LevelOverview", framework);
		overview.buttonHolder = Build.go("buttonHolder", overview.gameObject).transform;
		BundlePreviewPanel preview = bundlePreviewPanel(framework);
		overview.bundlePreviewPanel = preview;
		// Buttons follow the order of Prefabs.levels and sit 3 units apart, so the third level's
		// button is at x 6.
		for(int i = 0; i < Prefabs.levels.Length; i++){
			levelButton(Prefabs.levels[i], overview, preview, i * 3f);
		}

		// These come after the preview panel, the start page and the overview exist, because each
		// IAP button is parented under one of those objects and holds the panel.
		preview.openIPAButton = openIPAButton("StartpageIAPButton", startpage.gameObject, preview, OpenIPAButton.locations.startpage);
		preview.overviewIPAButton = openIPAButton("OverviewIAPButton", overview.gameObject, preview, OpenIPAButton.locations.overview);
	}

	private static void levelButton(string level, LevelOverview overview, BundlePreviewPanel preview, float x){
		LevelButton button = Build.button<LevelButton>(level, overview.buttonHolder.gameObject, x, 0f);
		button.levelOverview = overview;
		button.levelName = level;
		button.previewPanel = preview;
		button.isLevelButton = true;
		button.bundleName = bundleOf(level);
		// A button is locked exactly when bundleOf names a bundle, so only the five races start
		// unlocked.
		button.isLocked = button.bundleName != null;
		button.lockedBase = Build.image("lockedBase", button.gameObject).gameObject;
		button.padlock = Build.image("padlock", button.lockedBase).gameObject;
		button.iconHolder = button.icon.transform;
		// Every level button carries one image per level under its icon, named in lower case, so
		// "ShotPut" gives "shotput".
		foreach(string icon in Prefabs.levels) Build.image(icon.ToLower(), button.icon);
		button.medalHolder = Build.go("medalHolder", button.gameObject);
		button.medals = new List<GameObject>();
		// The medals are added in the order gold, silver, bronze, so index 0 is gold.
		foreach(string medal in new[] { "GoldMedal", "SilverMedal", "BronzeMedal" }) button.medals.Add(Build.image(medal, button.medalHolder).gameObject);
	}

	private static OpenIPAButton openIPAButton(string name, GameObject parent, BundlePreviewPanel preview, OpenIPAButton.locations location){
		OpenIPAButton button = Build.button<OpenIPAButton>(name, parent, 4f, 3f);
		button.previewPanel = preview;
		button.label = Build.text("label", button.face);
		button.textField = button.label;
		button.isOverviewOpenIAPButton = location == OpenIPAButton.locations.overview;
		button.tweenPos = new AnimationCurve();
		// location is set by reflection through Build.set; if the field name does not match,
		// GetField returns null and the call throws.
		Build.set(button, "location", location);
		return button;
	}

	private static BundlePreviewPanel bundlePreviewPanel(GameObject framework){
		GameObject panelObject = Build.ui("BundlePreviewPanel", framework);
		panelObject.AddComponent<CanvasGroup>();
		BundlePreviewPanel panel = panelObject.AddComponent<BundlePreviewPanel>();
		panel.blend = Build.ui("blend", panelObject).AddComponent<BundlePreviewBlend>();
		panel.blend.previewPanel = panel;
		panel.content = Build.ui("content", panelObject);

		panel.headline = Build.text("headline", panel.content);
		panel.bottomLine = Build.text("bottomLine", panel.content);
		panel.priceBundle01 = Build.text("priceBundle01", panel.content);
		// The bundle IDs are assigned as 0 for bundle01, 1 for bundle02, 2 for the full version
		// and 3 for the upgrade.
		panel.purchaseButton = purchaseButton("purchaseButton", panel, 0);
		panel.boughtCheckBundle01 = Build.image("boughtCheckBundle01", panel.content).gameObject;

		panel.headline02 = Build.text("headline02", panel.content);
		panel.bottomLine02 = Build.text("bottomLine02", panel.content);
		panel.priceBundle02 = Build.text("priceBundle02", panel.content);
		panel.purchaseButton2 = purchaseButton("purchaseButton2", panel, 1);
		panel.boughtCheckBundle02 = Build.image("boughtCheckBundle02", panel.content).gameObject;

		panel.buyCompleteVersion = Build.ui("buyCompleteVersion", panel.content);
		panel.headlineFullversion = Build.text("headlineFullversion", panel.buyCompleteVersion);
		panel.bottomLineFullVersion = Build.text("bottomLineFullVersion", panel.buyCompleteVersion);
		panel.priceFullVersion = Build.text("priceFullVersion", panel.buyCompleteVersion);
		// The full version and upgrade buttons go under their own group objects; the other
		// purchase buttons fall back to panel.content.
		panel.purchaseButtonFullVersion = purchaseButton("purchaseButtonFullVersion", panel, 2, panel.buyCompleteVersion);

		panel.buyUpgrade = Build.ui("buyUpgrade", panel.content);
		panel.headlineUpgrade = Build.text("headlineUpgrade", panel.buyUpgrade);
		panel.bottomLineUpgrade = Build.text("bottomLineUpgrade", panel.buyUpgrade);
		panel.priceUpgrade = Build.text("priceUpgrade", panel.buyUpgrade);
		panel.purchaseButtonUpgrade = purchaseButton("purchaseButtonUpgrade", panel, 3, panel.buyUpgrade);

		panel.restoreButton = Build.button<RestorePurchaseButton>("restoreButton", panel.content);
		panel.restoreButton.bundlePreviewPanel = panel;
		panel.restoreButton.label = Build.text("label", panel.restoreButton.gameObject);
		panel.closeButton = Build.button<CloseBundlePreviewButton>("closeButton", panelObject);
		panel.closeButton.bundlePreviewPanel = panel;

		// The gate is a sibling of content under the panel object, not a child of content.
		ParentalGate gate = Build.ui("ParentalGate", panelObject).AddComponent<ParentalGate>();
		gate.bundlePreviewPanel = panel;
		gate.taskHolder = Build.ui("taskHolder", gate.gameObject);
		gate.taskLabel = Build.text("taskLabel", gate.taskHolder);
		gate.resultLabel = Build.text("resultLabel", gate.taskHolder);
		// There are ten keys for the digits 0 to 9, and each key holds the gate it reports to.
		for(int i = 0; i < 10; i++){
			NumPadButton key = Build.button<NumPadButton>("NumPad" + i, gate.gameObject);
			key.parentalGate = gate;
			key.number = i;
			key.numLabel = Build.text("numLabel", key.gameObject);
		}
		panel.parentalGate = gate;
		return panel;
	}

	private static PurchaseButton purchaseButton(string name, BundlePreviewPanel panel, int bundleID, GameObject parent = null){
		PurchaseButton button = Build.button<PurchaseButton>(name, parent ?? panel.content);
		button.bundlePreviewPanel = panel;
		button.bundleID = bundleID;
		button.label = Build.text("label", button.face);
		button.textField = button.label;
		return button;
	}
}
