using System;
using System.IO;
using Stubs;
using UnityEngine;
using Xunit;

/// <summary>
/// More Apps: the teaser from the promotion server's XML, and the web view on the More Apps page.
/// </summary>
public class MoreAppsTests {

	static MoreAppsButton teaser(){
		return GameObject.Find("MoreAppsButton").GetComponent<MoreAppsButton>();
	}

	[Fact]
	public void teaserLabelAndColourComeInTheDeviceLanguageOrEnglish(){
		Play.start();
		// Each language is set before its own Program.start and given three seconds for the teaser
		// to load.
		Player.systemLanguage = SystemLanguage.German;
		Program.start();
		Player.run(3f);
		Assert.Equal("Mehr Apps", teaser().label.text);
		Assert.Equal(new Color32(0xf2, 0xc2, 0x30, 255), (Color32)teaser().label.color);
		Assert.Equal(240, teaser().teaserImage.sprite.texture.width);
		Player.systemLanguage = SystemLanguage.French;
		Program.start();
		Player.run(3f);
		Assert.Equal("More apps", teaser().label.text);
		// Another app's teaser first, with a French entry that this teaser lacks.
		string web = Web.root;
		string data = Path.Combine("www.promo.example", "appPromotion", "moreAppTeaserData.xml");
		// A fresh GUID folder keeps this run's copy apart from the usual data and from any earlier
		// run.
		Web.root = Path.Combine(Path.GetTempPath(), "cyralia-tests", Guid.NewGuid().ToString());
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Web.root, data)));
		// The extra app comes first and has only a French label, so the teaser must pick its own
		// entry and still fall back to English.
		File.WriteAllText(Path.Combine(Web.root, data), File.ReadAllText(Path.Combine(web, data)).Replace("<teasers>", "<teasers><otherApp teaserName=\"otherApp\"><fr>Autres apps</fr></otherApp>"));
		try{
			Program.start();
			Player.run(3f);
		}finally{
			Web.root = web;
		}
		Assert.Equal("More apps", teaser().label.text);
	}

	[Fact]
	public void closeLinkReturnsToTheStartPage(){
		Play.start();
		Play.run("press MoreAppsButton", "wait 3");
		Assert.False(GameObject.Find("Framework"));
		Assert.True(GameObject.Find("WebView").GetComponent<UniWebView>().shown);
		Play.run("press uniwebview://close", "wait 2");
		Assert.False(GameObject.Find("WebView"));
		Assert.True(GameObject.Find("Startpage"));
		Assert.Equal(0.332f, SoundFX.getVolume("startpageLoop", "SFX"), 2);
	}

	[Fact]
	public void failedLoadResetsTheStartPage(){
		Play.start();
		string web = Web.root;
		// A root that does not exist makes the page load fail, and the start page must come back
		// whole with no errors.
		Web.root = Path.Combine(Path.GetTempPath(), "no-such-web");
		try{
			Play.run("press MoreAppsButton", "wait 3");
		}finally{
			Web.root = web;
		}
		Assert.False(GameObject.Find("WebView"));
		Assert.False(GameObject.Find("progressbar"));
		Assert.True(GameObject.Find("Startpage"));
		Assert.True(GameObject.Find("UI"));
		Assert.Equal(0, Player.errors);
	}
}
