using UnityEngine;

/// <summary>
/// The items over every screen: the home button and the More Apps button of the boot scene's UI
/// panel, and the open-purchase buttons of the Framework. Each screen that shows the home button
/// makes it pressable again, since a press disables it.
/// </summary>
public static class UI {

	private static GameObject panel;
	private static HomeButton homeButton;

	public static void initItems(){
		homeButton = Main.instance.homeButton;
		panel = homeButton.transform.parent.gameObject;
	}

	public static void showPanel(){
		panel.SetActive(true);
	}

	public static void hidePanel(){
		panel.SetActive(false);
	}

	public static void setStartpage(){
		showHomeButton();
		setFrameworkItems();
	}

	public static void setLevelOverview(){
		showHomeButton();
		setFrameworkItems();
	}

	public static void setGame(){
		showHomeButton();
	}

	public static void showMoreAppsButton(){
		if(MoreAppsButton.instance) MoreAppsButton.instance.show();
	}

	public static void hideMoreAppsButton(){
		if(MoreAppsButton.instance) MoreAppsButton.instance.hide();
	}

	public static void hideHomeButton(){
		homeButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// Once both bundles are owned there is nothing left to buy.
	/// </summary>
	public static void hideIAPButtons(){
		BundlePreviewPanel preview = Main.instance.levelOverview.bundlePreviewPanel;
		preview.openIPAButton.hideButton();
		preview.overviewIPAButton.hideButton();
	}

	private static void showHomeButton(){
		homeButton.gameObject.SetActive(true);
		homeButton.setEnable(true);
	}

	/// <summary>
	/// The Framework is loaded anew after each game, so its labels and prices are set on each screen.
	/// </summary>
	private static void setFrameworkItems(){
		BundlePreviewPanel preview = Main.instance.levelOverview.bundlePreviewPanel;
		preview.setPanel();
		preview.openIPAButton.setButton();
		preview.overviewIPAButton.setButton();
		if(BundleSettings.unlockedBundle01 && BundleSettings.unlockedBundle02) hideIAPButtons();
	}
}
