using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Stubs;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The program: registers the scenes and prefabs, loads the boot scene and runs one command a line
/// from standard input, or from the file named as its argument.
/// </summary>
public static class Program {

	public static void Main(string[] args){
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		start();
		string line;
		while(!Player.quitRequested && (line = input.ReadLine()) != null){
			if(!run(line)) break;
		}
		if(Player.quitRequested) Console.WriteLine("The game quit.");
	}

	/// <summary>
	/// Empties the world, registers every scene and prefab and loads the boot scene.
	/// </summary>
	public static void start(){
		Player.reset();
		Scenes.register();
		Player.loadScene("Boot");
	}

	/// <summary>
	/// One command; false for quit.
	/// </summary>
	public static bool run(string line){
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0 || words[0].StartsWith("#")) return true;
		Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch(words[0]){
			case "wait": Player.run(number(1)); break;
			case "down": Player.mouseDown(number(1), number(2)); Player.frame(); break;
			case "move": Player.mouseMove(number(1), number(2)); Player.frame(); break;
			case "up": Player.mouseUp(number(1), number(2)); Player.frame(); break;
			case "tap":
				Player.mouseDown(number(1), number(2)); Player.frame();
				Player.mouseUp(number(1), number(2)); Player.frame();
				break;
			case "press":
				float x, y;
				bool at = words.Length > 3 && float.TryParse(words[words.Length - 2], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out y);
				press(string.Join(" ", words, 1, words.Length - (at ? 3 : 1)), at ? new Vector2(number(words.Length - 2), number(words.Length - 1)) : (Vector2?)null);
				break;
			case "drag":
				if(words.Length < 6) break;
				drag(string.Join(" ", words, 1, words.Length - 5), new Vector2(number(words.Length - 4), number(words.Length - 3)), new Vector2(number(words.Length - 2), number(words.Length - 1)));
				break;
			case "key": if(words.Length > 1 && words[1] == "escape"){ Player.keyEscape(); Player.frame(); } break;
			case "show": Console.Write(ScreenText.show()); break;
			case "quit": return false;
			default: Console.WriteLine("Unknown command: " + words[0]); break;
		}
		return true;
	}

	/// <summary>
	/// A tap on a named active object, through the event system; without a position, at the object.
	/// </summary>
	public static void press(string name, Vector2? position){
		GameObject target = GameObject.Find(name);
		if(!target){
			Console.WriteLine("No active object named " + name);
			return;
		}
		Vector3 at = position ?? (Vector2)Camera.main.WorldToScreenPoint(target.transform.position);
		Player.press(target, at);
	}

	/// <summary>
	/// A drag on a named active object, through the event system: pointer down at the start, the
	/// mouse moved to the end over half a second, pointer up there.
	/// </summary>
	public static void drag(string name, Vector2 from, Vector2 to){
		GameObject target = GameObject.Find(name);
		if(!target){
			Console.WriteLine("No active object named " + name);
			return;
		}
		Player.pointerDown(target, from); Player.frame();
		for(int i = 1; i <= 30; i++){
			Vector2 at = from + (to - from) * (i / 30f);
			Player.mouseMove(at.x, at.y); Player.frame();
		}
		Player.pointerUp(target, to); Player.frame();
	}
}
