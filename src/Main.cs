/*
 * Drives navigation between a start page, a level overview, individual game scenes and a more-apps
 * web view. Most transitions run the same chain: Pinhole.close fires a callback that registers a
 * Progressbar callback and loads or unloads scenes additively, and that Progressbar callback then
 * calls Pinhole.open, whose own callback restores the UI. currentPanelName is the shared state
 * stepBack reads to decide where Escape leads: game to level overview, level overview to start
 * page, start page to quitting. One instance survives scene loads and keeps the saved camera
 * position and medal settings, which are reapplied whenever the Framework scene is reloaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Com.LuisPedroFonseca.ProCamera2D;
public class Main : MonoBehaviour
{
	/// <summary>
	/// Holds "startpage", "levelOverview" or "game"; stepBack branches on it and it is also passed
	/// to Progressbar.add.
	/// </summary>
	public string currentPanelName = "startpage";
	/// <summary>
	/// Set by setNewGame; static so it can be read without the instance.
	/// </summary>
	public static string gameName;
	public static bool replayGame;
	public static Main instance;
	public HomeButton homeButton;
	public Startpage startpage;
	public GameObject framework;
	public LevelOverview levelOverview;
	public CameraDrag cameraDrag;
	[HideInInspector]
	public GameBase currentGameBase;
	private Progressbar progressbar;
	private string currentGameName;
	/// <summary>
	/// True only when leaving a game through stepBack, so loadLevelOverview reloads the Framework
	/// scene instead of just showing the panel.
	/// </summary>
	private bool deleteLastGame;
	private bool loadNewGame;
	/// <summary>
	/// Chooses the name reloadFramework hands to Progressbar.add: the last registered medal after
	/// resetLevelOverview, otherwise "levelOverview".
	/// </summary>
	private bool setMedal;
	private string currentMedal;
	/// <summary>
	/// One Hashtable per level button with "buttonName" and "medalName" keys; filled by
	/// registerMedal and reapplied to the level overview after each Framework reload.
	/// </summary>
	private List<Hashtable> levelButtonSettings;
	/// <summary>
	/// Camera x saved when a game starts from the overview and restored when the overview
	/// reappears, so its scroll position survives the round trip.
	/// </summary>
	private float cameraXPos = 0f;
	private static Pinhole.Callback dg;
	/// <summary>
	/// Game scene that reloadFramework unloads when returning to the overview.
	/// </summary>
	private string lastGameName = "null";
	/// <summary>
	/// DontDestroyOnLoad keeps this object, and with it the medal list and camera position, alive
	/// while scenes are swapped; instance lets the static methods reach it.
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(this);
		Application.targetFrameRate = 600;
		instance = this;
		this.levelButtonSettings = new List<Hashtable>();
	}
	public void init()
	{
		Main.instance.currentPanelName = "startpage";
		this.homeButton.setButtonColor("startPage");
		this.framework = GameObject.Find("Framework");
		this.levelOverview = GameObject.Find("LevelOverview").GetComponent<LevelOverview>();
		this.startpage = GameObject.Find("Startpage").GetComponent<Startpage>();
		UI.initItems();
		// Starts the prelude 0.15 s after init.
		this.InvokeRepeating("startStartscreenLoop", 0.15f, 0f);
		UI.showMoreAppsButton();
	}
	public void startStartscreenLoop()
	{
		SoundFX.playSound("prelude", "SFX");
		// The looping start-page track is scheduled 2.38 s after the prelude begins.
		this.InvokeRepeating("playStartscreenLoop", 2.38f, 0f);
	}
	public void playStartscreenLoop()
	{
		SoundFX.playSound("startpageLoop", "SFX");
	}
	public static void onFirstOpen()
	{
		Main.instance.currentPanelName = "startpage";
		UI.setStartpage();
		Main.instance.startpage.startButton.setEnable(true);
	}
	public void openMoreApps()
	{
		// The loop fades out over 1.5 s while the pinhole closes; startLoadMoreApps runs once it
		// has closed.
		SoundFX.fadeToVolume(0f, 1.5f, "startpageLoop", "SFX");
		Pinhole.close(new Pinhole.Callback(this.startLoadMoreApps));
	}
	public void startLoadMoreApps() 
	{	
		Progressbar.add(new Progressbar.Callback(this.loadMoreApps), this.currentPanelName, false);
		Progressbar.loadMoreApps();
		// Framework stays inactive while the web view is up; showFrameWork or resetStartpage
		// reactivate it.
		this.framework.SetActive(false);	
		this.InvokeRepeating("loadMoreApps", 0.6f, 0f);
	}
	public void loadMoreApps()
	{
		WebViewManager.loadPage();
	}
	/// <summary>
	/// Removes the bar, reopens the pinhole and shows the web view only after the pinhole has
	/// opened.
	/// </summary>
	public static void onMoreAppsComplete()
	{
		Progressbar.remove();
		Pinhole.open(new Pinhole.Callback(Main.showWebView));
	}
	public static void showWebView() 
	{
		WebViewManager.showWebView();
	}
	public static void showFrameWork()
	{
		Main.instance.framework.SetActive(true);
		UI.showPanel();
		UI.setStartpage();
		Main.instance.restartStartpageSound();
	}
	/// <summary>
	/// Opens the pinhole without a callback and restores framework, panel, start page, more-apps
	/// button and music in one step.
	/// </summary>
	public static void resetStartpage() 
	{
		Progressbar.remove();
		Pinhole.open(null);
		Main.instance.framework.SetActive(true);
		UI.showPanel();
		UI.setStartpage();
		UI.showMoreAppsButton();
		Main.instance.restartStartpageSound();		
	}
	public void stepBack()
	{
		// Tweens, camera drag and pending invokes are stopped first so no scheduled step of the
		// current screen fires during the transition.
		LeanTween.cancelAll();
		CameraDrag.setEnable(false);
		
		UI.hideHomeButton();
		CancelInvoke();
		// The perspective camera is restored 0.6 s later, while the pinhole is closing.
		LeanTween.delayedCall(0.6f, new Action(this.setCameraOrthografic));
		if (this.currentPanelName == "levelOverview")
		{
			Pinhole.close(new Pinhole.Callback(this.loadStartpage));
		}
		if (this.currentPanelName == "game")
		{
			// Marks the game scene for removal; loadLevelOverview then reloads Framework, which
			// loadGame unloaded.
			this.currentGameBase.deativateGame();
			this.deleteLastGame = true;
			Pinhole.close(new Pinhole.Callback(this.loadLevelOverview));
		}
		if (this.currentPanelName == "startpage")
		{
			Application.Quit();
			print(this.currentPanelName);
		}
	}
	private void setCameraOrthografic()
	{
		Camera.main.orthographic = false;
		Camera.main.fieldOfView = 75f;
		Camera.main.gameObject.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -10f);
	}

	private void setCamera()
	{
		Camera.main.orthographic = false;
		Camera.main.orthographicSize = 7.68f;
		Camera.main.fieldOfView = 75f;
	}
	public void closeBlend(string target)
	{
		// Only "levelOverview" has an effect; other targets do nothing.
		if (target == "levelOverview")
		{
			// False here because Framework is still loaded, so the overview is only shown.
			this.deleteLastGame = false;
			Pinhole.close(new Pinhole.Callback(this.loadLevelOverview));
		}
	}
	public void loadLevelOverview()
	{
		// Frees assets of the scene just left before the overview is rebuilt.
		Resources.UnloadUnusedAssets();
		GC.Collect();
		this.setCamera();
		
		print("01");
		this.currentPanelName = "levelOverview";
		if (this.deleteLastGame)
		{
			this.setMedal = false;
			this.reloadFramework();
		}
		else
		{
			this.homeButton.setButtonColor(this.currentPanelName);
			Camera.main.GetComponent<ProCamera2D>().enabled = false;
						
			Progressbar.add(new Progressbar.Callback(this.openLevelOverview), this.currentPanelName, true);
		}
		this.setLeveloverviewSound();		
	}
	public void restartStartpageSound()
	{
		// Volume drops to 0 before playing so the loop fades in from silence to 0.332.
		SoundFX.setVolume(0f, "startpageLoop", "SFX");
		SoundFX.playSound("startpageLoop", "SFX");
		SoundFX.fadeToVolume(0.332f, 1.5f, "startpageLoop", "SFX");	
		SoundFX.stopSound("wind", "SFX");
	}
	public void setLeveloverviewSound()
	{
		SoundFX.fadeToVolume(0.034f, 1.5f, "startpageLoop", "SFX");
		SoundFX.playSound("wind", "SFX");
		SoundFX.fadeToVolume(0.05f, 1.5f, "wind", "SFX");
	}
	public void resetStartpageSound()
	{
		SoundFX.fadeToVolume(0.332f, 1.5f, "startpageLoop", "SFX");
		SoundFX.stopSound("wind", "SFX");
	}
	public void fadeOuStartpageSound()
	{
		SoundFX.fadeToVolume(0f, 0.3f, "startpageLoop", "SFX");
		SoundFX.fadeToVolume(0f, 0.3f, "wind", "SFX");
	}
	public void resetLeveloverviewSound()
	{
		SoundFX.setVolume(0f, "startpageLoop", "SFX");
		SoundFX.setVolume(0f, "wind", "SFX");
		SoundFX.playSound("startpageLoop", "SFX");
		SoundFX.playSound("wind", "SFX");
		SoundFX.fadeToVolume(0.034f, 1.5f, "startpageLoop", "SFX");
		SoundFX.fadeToVolume(0.05f, 1.5f, "wind", "SFX");
	}
	public void resetLevelOverview()
	{
		print("02");
		this.currentPanelName = "levelOverview";
		this.setMedal = true;
		this.reloadFramework();
		SoundFX.playSound("startpageLoop", "SFX");
		this.setLeveloverviewSound();
	}
	public void reloadFramework()
	{
		// Removes the last game scene, then reloads Framework additively; resetFramework runs when
		// the progress bar completes.
		SceneManager.UnloadScene(this.lastGameName);
		if (this.setMedal)
		{
			Progressbar.add(new Progressbar.Callback(this.resetFramework), this.currentMedal, false);
		}
		else
		{
			Progressbar.add(new Progressbar.Callback(this.resetFramework), "levelOverview", false);
		}		
		this.StartCoroutine(this.loadFrameworkAsync());
	}
	private IEnumerator loadFrameworkAsync() {
		AsyncOperation operation = Application.LoadLevelAdditiveAsync("Framework");
		
		// AsyncOperation.progress runs from 0 to 1, so the bar is fed 0 to 100, updated once per
		// frame until the load is done.
		while (!operation.isDone)
		{
			yield return operation.isDone;
			Progressbar.setPercent(operation.progress * 100f);
		}
	}
	public void resetFramework()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
		Camera.main.transform.position = new Vector3(this.cameraXPos, 0f, Camera.main.transform.position.z);
		this.homeButton.setButtonColor(this.currentPanelName);
		// References are looked up again because the reloaded Framework scene holds new objects.
		this.framework = GameObject.Find("Framework");
		this.levelOverview = GameObject.Find("LevelOverview").GetComponent<LevelOverview>();
		this.startpage = GameObject.Find("Startpage").GetComponent<Startpage>();
		this.startpage.hidePanel();
		this.levelOverview.setLevelButton(this.levelButtonSettings);
		this.levelOverview.showPanel();
		Pinhole.open(new Pinhole.Callback(this.onOpenLevelOverview));
		
		this.resetLeveloverviewSound();
	}
	public void openLevelOverview()
	{
		Camera.main.transform.position = new Vector3(this.cameraXPos, 0f, Camera.main.transform.position.z);
		this.levelOverview.showPanel();
		this.startpage.hidePanel();
		UI.hideMoreAppsButton();
		Pinhole.open(new Pinhole.Callback(this.onOpenLevelOverview));
	}
	public void onOpenLevelOverview()
	{
		UI.showPanel();
		UI.setLevelOverview();
		CameraDrag.setEnable(true);
	}
	public void loadStartpage()
	{
		this.currentPanelName = "startpage";
		this.homeButton.setButtonColor(this.currentPanelName);
		Progressbar.add(new Progressbar.Callback(this.openStartpage), this.currentPanelName, true);
		this.resetStartpageSound();
		UI.showMoreAppsButton();
	}
	public void openStartpage()
	{
		UI.showPanel();
		this.levelOverview.hidePanel();
		this.startpage.showPanel();
		Pinhole.open(new Pinhole.Callback(this.onOpenStartpage));
	}
	public void onOpenStartpage()
	{
		UI.setStartpage();
	}
	public void setNewGame(string gameName)
	{
		Debug.Log("Set new Game: " + gameName);
		this.fadeOuStartpageSound();
		Main.replayGame = false;
		Main.gameName = gameName;
		this.currentGameName = gameName;
		Pinhole.close(new Pinhole.Callback(this.startloadGame));
	}
	public void replayLastGame()
	{
		Main.replayGame = true;
		Pinhole.close(new Pinhole.Callback(this.startloadGame));
	}
	public void startloadGame()
	{
		this.currentPanelName = "game";
		CameraDrag.setEnable(false);
		this.cameraDrag.speed = 0f;
		// A fresh start saves the overview camera x; a replay instead resets the camera to the
		// origin and unloads the running copy of the same scene, leaving cameraXPos untouched.
		if (!Main.replayGame)
		{
			this.cameraXPos = Camera.main.transform.position.x;
			this.levelOverview.hidePanel();
		}
		else
		{
			Camera.main.transform.position = new Vector3(0f, 0f, Camera.main.transform.position.z);
			SceneManager.UnloadScene(this.currentGameName);
		}
		Progressbar.add(new Progressbar.Callback(this.onloadGame), this.currentGameName, false);
		this.InvokeRepeating("loadGame", 0.5f, 0f);
		this.currentGameBase = null;
		// Recorded so reloadFramework later unloads this scene.
		this.lastGameName = currentGameName;
		this.homeButton.setButtonColor(this.currentGameName);
	}
	public void loadGame()
	{
		bool frameworkLoaded = false;
		// Framework is unloaded only if present; on a replay it is already gone, since the
		// previous game load removed it.
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			if (SceneManager.GetSceneAt(i).name == "Framework")
			{
				frameworkLoaded = true;
			}
		}
		if (frameworkLoaded)
		{
			SceneManager.UnloadScene("Framework");
		}
		this.StartCoroutine(this.loadGameAsync());
	}
	private IEnumerator loadGameAsync() {
		AsyncOperation operation = Application.LoadLevelAdditiveAsync(this.currentGameName);
		while (!operation.isDone)
		{
			yield return operation.isDone;
			Progressbar.setPercent(operation.progress * 100f);
		}
	}
	public void onloadGame()
	{
		// The loaded game scene must contain an object named "Game" carrying a GameBase.
		this.currentGameBase = GameObject.Find("Game").GetComponent<GameBase>();		
		
		Pinhole.open(new Pinhole.Callback(this.showUI));
	}
	public void showUI()
	{
		UI.setGame();
		UI.showPanel();
		this.currentGameBase.ativateGame();
	}
	/// <summary>
	/// Updates an existing entry or adds one; e.g. registering "level3" twice, first with "bronze"
	/// then "gold", leaves one entry with medalName "gold". currentMedal always takes the latest
	/// value.
	/// </summary>
	public void registerMedal(string buttonName, string medalName)
	{
		this.currentMedal = medalName;
		bool isNewButton = true;
		foreach (Hashtable hashtable in this.levelButtonSettings)
		{
			if ((string)hashtable["buttonName"] == buttonName)
			{
				isNewButton = false;
				hashtable["medalName"] = medalName;
			}
		}
		if (isNewButton)
		{
			Hashtable newSetting = new Hashtable();
			newSetting["buttonName"] = buttonName;
			newSetting["medalName"] = medalName;
			this.levelButtonSettings.Add(newSetting);
		}
	}
	public void unlockBundle(string bundleName)
	{
		this.levelOverview.unlockLevel(bundleName);
		// IAP buttons are hidden only once both bundles are unlocked.
		if (BundleSettings.unlockedBundle01 && BundleSettings.unlockedBundle02)
		{
			UI.hideIAPButtons();
		}
	}
	private void Update()
	{
		// Forces a collection every 60th frame, which is once a second at 60 fps.
		if (UnityEngine.Time.frameCount % 60 == 0)
		{
			System.GC.Collect();
		}
		// Escape is ignored while an object named "progressbar" exists, so back cannot interrupt a
		// load.
		if (Input.GetKeyDown(KeyCode.Escape) && !GameObject.Find("progressbar")) {
			this.stepBack();
		}
		
	}
}
