// Stand-in for Unity's runtime services: Time, Input, Screen, Application, Debug, Resources,
// scenes, coroutine yields and the attributes the game's fields carry.
using System;
using System.IO;
using Stubs;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return Player.inFixed ? Player.fixedClock : Player.time; } }
		public static float deltaTime { get { return Player.inFixed ? Player.fixedTime : Player.frameTime; } }
		/// <summary>
		/// Unsmoothed in this stub: it gives the raw frame time, where Unity averages deltaTime
		/// over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return Player.frameTime; } }
		public static float fixedDeltaTime { get { return Player.fixedTime; } }
		public static int frameCount { get { return Player.frames; } }
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The mouse and the Escape key, as the host sets them; no touches.</summary>
	public static class Input
	{
		internal static bool button, buttonDown, buttonUp, escapeDown;

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Always zero in this stub, with an empty touches array, where Unity reports the fingers
		/// on the screen; GetTouch here throws for any index.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && Input.button; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escapeDown; }

		internal static void clear() { buttonDown = buttonUp = escapeDown = false; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1024 by 768 in this stub, where Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public enum RuntimePlatform { LinuxEditor, OSXPlayer, IPhonePlayer }

	public enum SystemLanguage { Danish, Dutch, English, Finnish, French, German, Italian, Japanese, Norwegian, Polish, Portuguese, Russian, Spanish, Swedish, Turkish, Unknown }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>The web stand-in is always at hand.</summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static bool isEditor { get { return true; } }
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(Player.persistentDataPath); return Player.persistentDataPath; } }
		public static SystemLanguage systemLanguage { get { return Player.systemLanguage; } }
		public static int targetFrameRate { get; set; }

		public static void Quit() { Player.quitRequested = true; }

		/// <summary>Builds the scene over a few frames, with its progress.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return new AsyncOperation(name); }
	}

	public class AsyncOperation : Player.Wait
	{
		const int loadFrames = 5;
		readonly string sceneName;
		int frame;

		internal AsyncOperation(string sceneName)
		{
			this.sceneName = sceneName;
			Player.onUpdateOnce(advance);
		}

		void advance()
		{
			frame++;
			progress = Math.Min(0.9f, frame * 0.2f);
			if (frame < loadFrames) { Player.onUpdateOnce(advance); return; }
			Player.buildScene(sceneName);
			progress = 1f;
			isDone = true;
		}

		public bool isDone { get; private set; }
		public float progress { get; private set; }
		bool Player.Wait.done { get { return isDone; } }
	}

	public sealed class Coroutine
	{
		internal bool done;
	}

	public sealed class WaitForEndOfFrame { }

	public static class Debug
	{
		public static void Log(object message) { Player.log.WriteLine(message); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>A prefab that the host registered, or a text asset from the game's Resources folder.</summary>
		public static Object Load(string path)
		{
			GameObject prefab = Player.prefab(path);
			if (prefab) return prefab;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (!Directory.Exists(folder)) return null;
			foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
			{
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		/// <summary>
		/// Does nothing in this stub, where Unity frees assets that are no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// The bounds are dropped in this stub; Unity keeps them as the attribute's min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static int sceneCount { get { return Player.sceneCount; } }
		public static Scene GetSceneAt(int index) { return new Scene { name = Player.sceneName(index) }; }
		public static bool UnloadScene(string sceneName) { return Player.unloadScene(sceneName); }
	}
}
