/*
 * Renders the screen as text: a header with game time and main camera position, then every root
 * walked depth-first, each active object indented two spaces a level, with playing sounds gathered
 * separately and printed on the last line.
 */
using System.Text;
using Stubs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the show command prints: each active object with the text of its Text, the web view's
/// page, and the sounds playing.
/// </summary>
public static class ScreenText {

	public static string show(){
		StringBuilder screen = new StringBuilder();
		screen.AppendLine("-- screen at " + Time.time.ToString("0.00") + " s, camera at " + Camera.main.transform.position + " --");
		StringBuilder sounds = new StringBuilder();
		foreach(GameObject root in Player.roots()) add(root, 0, screen, sounds);
		screen.AppendLine("sounds playing:" + sounds);
		return screen.ToString();
	}

	private static void add(GameObject go, int depth, StringBuilder screen, StringBuilder sounds){
		// Returning here skips the children too, so an inactive object hides its whole subtree.
		if(!go.activeSelf) return;
		screen.Append(new string(' ', depth * 2)).Append(go.name);
		foreach(Component c in Player.components(go)){
			if(c is Text text) screen.Append(": \"").Append(text.text).Append('"');
			// Volume is shown only below 1: a sound object Beep at 0.5 adds " Beep (0.50)".
			if(c is AudioSource source && source.playing) sounds.Append(' ').Append(go.name).Append(source.volume < 1f ? " (" + source.volume.ToString("0.00") + ")" : "");
			if(c is UniWebView view && view.shown) screen.Append(" [web page \"").Append(view.title).Append("\": ").Append(view.text).Append(']');
		}
		screen.AppendLine();
		foreach(Transform child in go.transform) add(child.gameObject, depth + 1, screen, sounds);
	}
}
