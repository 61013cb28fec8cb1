using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boot scene: the camera, Main, the bundle settings with the intro, the sound groups and the
/// UI panel with the home and More Apps buttons. It stays loaded while the game runs.
/// </summary>
public static class Boot {

	public static void build(){
		Camera cam = Build.add<Camera>("Main Camera", null, 0f, 0f, -10f);
		cam.fieldOfView = 75f;
		cam.gameObject.AddComponent<ProCamera2D>();
		cam.gameObject.AddComponent<ProCamera2DTransitionsFX>();
		cam.gameObject.AddComponent<CheckMainCamera>();
		Build.add<CameraBackground>("background", cam.gameObject, 0f, 0f, 20f).gameObject.AddComponent<SpriteRenderer>();
		CameraDrag drag = cam.gameObject.AddComponent<CameraDrag>();
		drag.targetCamera = cam;

		Main main = Build.add<Main>("Main");
		main.cameraDrag = drag;

		BundleSettings settings = Build.add<BundleSettings>("BundleSettings");
		settings.main = main;
		settings.intro = Build.add<Intro>("Intro");
		Build.sprite("introArt", settings.intro.gameObject);

		soundGroup("SFX", "startpageLoop", "wind", "atmo", "gameApplaus");
		soundGroup("GUISounds", "tutorialAtmo", "loopFinalApplaus");

		GameObject panel = Build.ui("UI");
		panel.AddComponent<Canvas>();
		panel.AddComponent<SetUiCamera>();
		HomeButton home = Build.button<HomeButton>("HomeButton", panel, -460f, 330f);
		home.main = main;
		home.enableCameraDrag = true;
		main.homeButton = home;

		MoreAppsButton moreApps = Build.ui("MoreAppsButton", panel, 400f, -300f).AddComponent<MoreAppsButton>();
		moreApps.main = main;
		moreApps.rectTrans = moreApps.GetComponent<RectTransform>();
		moreApps.label = Build.text("label", moreApps.gameObject);
		moreApps.teaserImage = Build.image("teaserImage", moreApps.gameObject);
	}

	/// <summary>
	/// A group of looping sounds; the others are added by SoundFX as they are first played.
	/// </summary>
	private static void soundGroup(string name, params string[] loops){
		GameObject group = Build.go(name);
		Object.DontDestroyOnLoad(group);
		foreach(string loop in loops){
			GameObject sound = Build.go(loop, group);
			sound.AddComponent<AudioSource>().loop = true;
			sound.AddComponent<Sound>();
		}
	}
}
