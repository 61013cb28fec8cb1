/*
 * Builds the parts that every game scene shares, rooted at an object named "Game" with GameBase on
 * it. game() creates the start screen, then the "scene" holder, then the podium, and returns
 * GameBase so that each level's builder can add its own parts under gameBase.scene. The start
 * screen and the podium both reference GameBase and are parented to its object. SetScreensActive
 * is added last, once both screens exist to hand to it.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What every game scene carries: the object "Game" with GameBase, the start screen with its
/// button, title, icons and tutorial, the scene holder, and the podium with its figures and buttons.
/// </summary>
public static class Level {

	/// <summary>
	/// The game's root, wired as its scene would be; the caller adds the game's own parts under
	/// gameBase.scene.
	/// </summary>
	public static GameBase game(string gameName){
		GameObject root = Build.go("Game");
		GameBase gameBase = root.AddComponent<GameBase>();
		gameBase.gameName = gameName;
		// rivals starts empty, and nothing here adds to it.
		gameBase.rivals = new List<Character>();
		gameBase.gameStartScreen = startScreen(gameBase);
		gameBase.scene = Build.go("scene", root);
		gameBase.podium = podium(gameBase);
		// This runs after both screens are built, because it takes their game objects.
		SetScreensActive screens = root.AddComponent<SetScreensActive>();
		screens.startscreen = gameBase.gameStartScreen.gameObject;
		screens.podium = gameBase.podium.gameObject;
		return gameBase;
	}

	private static GameStartScreen startScreen(GameBase gameBase){
		GameStartScreen screen = Build.add<GameStartScreen>("StartScreen", gameBase.gameObject);
		screen.gameBase = gameBase;
		screen.bg = Build.image("bg", screen.gameObject);
		screen.title = Build.text("title", screen.gameObject);
		screen.iconHolder = Build.go("iconHolder", screen.gameObject).transform;
		// Each level gets an icon sprite on the start screen, named in lower case.
		foreach(string level in Prefabs.levels) Build.sprite(level.ToLower(), screen.iconHolder.gameObject);
		screen.decoHolder = Build.go("decoHolder", screen.gameObject).transform;
		Build.sprite("deco", screen.decoHolder.gameObject);
		screen.renderer = Build.sprite("renderer", screen.gameObject);
		screen.startButton = Build.add<GameStartButton>("GameStartButton", screen.gameObject, 0f, -3f);
		screen.startButton.startScreen = screen;
		screen.tutorial = tutorial(gameBase, screen.gameObject);
		return screen;
	}

	private static Tutorial tutorial(GameBase gameBase, GameObject screen){
		Tutorial tutorial = Build.add<Tutorial>("Tutorial", screen, 3f, 0f);
		tutorial.gameBase = gameBase;
		tutorial.skeletonHolder = Build.go("skeletonHolder", tutorial.gameObject);
		// Both tutorial figures share skeletonHolder; each renderer is the MeshRenderer that
		// figure() adds to that figure.
		tutorial.skeletonAnimation = figure("cyralia", tutorial.skeletonHolder, gameBase);
		tutorial.characterRenderer = tutorial.skeletonAnimation.GetComponent<MeshRenderer>();
		tutorial.skeletonAnimation02 = figure("cyraliaLegs", tutorial.skeletonHolder, gameBase);
		tutorial.characterRenderer02 = tutorial.skeletonAnimation02.GetComponent<MeshRenderer>();
		tutorial.shadow = Build.sprite("shadow", tutorial.gameObject);
		tutorial.hand = Build.go("hand", tutorial.gameObject, 1f, -1f);
		tutorial.anim = tutorial.hand.AddComponent<Animator>();
		tutorial.indicator = Build.add<Animator>("indicator", tutorial.gameObject);
		tutorial.animCurve01 = new AnimationCurve();
		tutorial.animCurve02 = new AnimationCurve();
		return tutorial;
	}

	/// <summary>
	/// A tutorial figure: its skeleton, renderer and tint.
	/// </summary>
	private static SkeletonAnimation figure(string name, GameObject parent, GameBase gameBase){
		SkeletonAnimation skeleton = Build.add<SkeletonAnimation>(name, parent);
		skeleton.gameObject.AddComponent<MeshRenderer>();
		TutorialCyralia tint = skeleton.gameObject.AddComponent<TutorialCyralia>();
		tint.gameBase = gameBase;
		tint.skeletonRenderer = skeleton;
		return skeleton;
	}

	private static Podium podium(GameBase gameBase){
		Podium podium = Build.add<Podium>("Podium", gameBase.gameObject);
		podium.gameBase = gameBase;
		podium.sky = Build.image("sky", podium.gameObject);
		podium.positions = new List<Transform>();
		// Place 1 sits at (0, 1), in the centre and highest; place 2 at (-3, 0.5) on the left;
		// place 3 at (3, 0) on the right.
		for(int i = 0; i < 3; i++) podium.positions.Add(Build.go("position" + (i + 1), podium.gameObject, (i == 0 ? 0f : i == 1 ? -3f : 3f), (i == 0 ? 1f : i == 1 ? 0.5f : 0f)).transform);
		podium.cyralia = frontal("CyraliaFrontal", podium.gameObject);
		podium.hein = frontal("HeinFrontal", podium.gameObject);
		podium.hinnerk = frontal("HinnerkFrontal", podium.gameObject);

		// The button bar and buttonPosition both start at (0, -4) under the podium.
		GameEndScreenButtons buttons = Build.add<GameEndScreenButtons>("GameEndScreenButtons", podium.gameObject, 0f, -4f);
		buttons.bg = Build.image("bg", buttons.gameObject);
		buttons.positionObject = Build.go("buttonPosition", podium.gameObject, 0f, -4f);
		podium.buttons = buttons;
		// Close sits at x -1 and replay at x +1 within the button bar, and both report to the
		// podium.
		CloseGameButton close = Build.button<CloseGameButton>("CloseGameButton", buttons.gameObject, -1f, 0f);
		close.podium = podium;
		ReplayGameButton replay = Build.button<ReplayGameButton>("ReplayGameButton", buttons.gameObject, 1f, 0f);
		replay.podium = podium;
		return podium;
	}

	private static CharacterFrontal frontal(string name, GameObject parent){
		CharacterFrontal frontal = Build.add<CharacterFrontal>(name, parent);
		frontal.skeletonAnimation = frontal.gameObject.AddComponent<SkeletonAnimation>();
		return frontal;
	}
}
