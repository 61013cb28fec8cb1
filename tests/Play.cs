using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Stubs;
using UnityEngine;

/// <summary>
/// Drives the program as a person would: the host's start, its commands, and the level overview.
/// </summary>
public static class Play {

	/// <summary>
	/// Starts the program with an empty save folder and runs the intro to the start page.
	/// </summary>
	public static void start(string saveFolder = null){
		Player.persistentDataPath = saveFolder ?? Path.Combine(Path.GetTempPath(), "cyralia-tests", Guid.NewGuid().ToString());
		Player.systemLanguage = SystemLanguage.English;
		Player.log = TextWriter.Null;
		Program.start();
		Player.run(3f);
	}

	public static void run(params string[] commands){
		foreach(string command in commands) Program.run(command);
	}

	/// <summary>
	/// From the start page to the level overview.
	/// </summary>
	public static void openOverview(){
		run("press StartButton", "wait 3");
	}

	/// <summary>
	/// Opens a level from the overview: a free one by its button, a locked one by the overview's
	/// own call, as a bought bundle would.
	/// </summary>
	public static void openLevel(string level){
		if(Framework.bundleOf(level) == null) run("press " + level);
		else Main.instance.levelOverview.selectGame(null, level);
		run("wait 4");
	}

	/// <summary>
	/// From the program's start to the game: the overview, the level, its start button.
	/// </summary>
	public static void startGame(string level){
		start();
		openOverview();
		openLevel(level);
		run("press GameStartButton");
	}

	/// <summary>
	/// The medal that Main has registered for a level, or null.
	/// </summary>
	public static string medal(string level){
		List<Hashtable> settings = (List<Hashtable>)typeof(Main).GetField("levelButtonSettings", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Main.instance);
		foreach(Hashtable entry in settings) if((string)entry["buttonName"] == level) return (string)entry["medalName"];
		return null;
	}

	/// <summary>
	/// Runs frames until the condition holds or the time is up; true if it held.
	/// </summary>
	public static bool until(Func<bool> condition, float seconds){
		for(int i = 0; i < seconds * 60 && !condition(); i++) Player.frame();
		return condition();
	}
}
