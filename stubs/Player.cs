// The Unity player's loop, for the stand-in engine: scenes and prefabs registered by the host, the
// lifecycle messages, Invoke, coroutines, Destroy, Instantiate and the input the host feeds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Object = UnityEngine.Object;

namespace Stubs
{
	public static class Player
	{
		/// <summary>A loaded scene; its objects are the roots that name it.</summary>
		public class Scene
		{
			public string name;
			public bool loaded = true;
		}

		/// <summary>Something a coroutine waits for.</summary>
		internal interface Wait { bool done { get; } }

		class Invocation { public MonoBehaviour target; public string method; public float at, repeat; }

		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object waitFor; public int steppedFrame = -1; public Coroutine handle; }

		/// <summary>
		/// Each frame advances game time by exactly this much, whereas Unity's deltaTime follows
		/// the real length of each rendered frame.
		/// </summary>
		public const float frameTime = 1f / 60f;
		public const float fixedTime = 0.02f;

		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<Object> toDestroy = new List<Object>();
		static List<Invocation> invocations = new List<Invocation>();
		static List<Routine> routines = new List<Routine>();
		static List<Scene> scenes = new List<Scene>();
		static List<Action> nextUpdate = new List<Action>();
		static int deferDepth;
		static bool buildingTemplate;
		static Scene buildingScene;

		internal static Scene activeScene;
		internal static readonly Scene keptScene = new Scene { name = "DontDestroyOnLoad" };
		internal static float time, fixedClock;
		internal static int frames;
		internal static bool inFixed;

		/// <summary>Stand-ins with a state of their own (tweens, physics, transitions) hook in here.</summary>
		internal static event Action onFixed, onUpdate, onReset;

		/// <summary>Where Debug.Log and print write.</summary>
		public static TextWriter log = Console.Out;
		/// <summary>Exceptions thrown by the game's messages, logged and counted as Unity does.</summary>
		public static int errors;
		public static bool quitRequested;
		/// <summary>
		/// Unity gives a per-application folder on the device here; this stub uses one folder under
		/// the system's temp path.
		/// </summary>
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "cyralia-sports");
		/// <summary>
		/// Stays English unless the host sets it, whereas Unity reports the language of the device
		/// it runs on.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>Empties the world and the clock; registrations stay.</summary>
		public static void reset()
		{
			foreach (GameObject go in objects) markDestroyed(go);
			objects = new List<GameObject>(); behaviours = new List<MonoBehaviour>(); toDestroy = new List<Object>();
			invocations = new List<Invocation>(); routines = new List<Routine>(); scenes = new List<Scene>();
			nextUpdate = new List<Action>();
			prefabs.Clear();
			time = fixedClock = 0f; frames = 0; errors = 0; quitRequested = false; deferDepth = 0; buildingScene = null;
			activeScene = null;
			Input.clear(); Input.mousePosition = Vector3.zero; Input.button = false;
			onReset?.Invoke();
		}

		public static void registerScene(string name, Action build) { sceneBuilders[name] = build; }

		public static void registerPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		/// <summary>Loads the first scene at once; objects made later without a scene belong to it.</summary>
		public static void loadScene(string name)
		{
			Scene scene = buildScene(name);
			if (activeScene == null) activeScene = scene;
		}

		internal static Scene buildScene(string name)
		{
			Scene scene = new Scene { name = name };
			scenes.Add(scene);
			List<GameObject> made = build(() => sceneBuilders[name](), scene, false);
			foreach (GameObject go in made) if (go.transform.parent == null && !go.destroyed && go.activeInHierarchy) activate(go);
			return scene;
		}

		static List<GameObject> build(Action action, Scene scene, bool template)
		{
			int first = objects.Count;
			Scene lastScene = buildingScene; bool lastTemplate = buildingTemplate;
			buildingScene = scene; buildingTemplate = template; deferDepth++;
			try { action(); }
			finally { deferDepth--; buildingScene = lastScene; buildingTemplate = lastTemplate; }
			return objects.GetRange(first, objects.Count - first);
		}

		internal static GameObject prefab(string path)
		{
			if (!prefabs.TryGetValue(path, out GameObject go) && prefabBuilders.TryGetValue(path, out Func<GameObject> builder))
			{
				build(() => go = builder(), null, true);
				prefabs[path] = go;
			}
			return go;
		}

		/// <summary>Runs the action once, in the next update phase of the loop.</summary>
		internal static void onUpdateOnce(Action action) { nextUpdate.Add(action); }

		/// <summary>
		/// The scene goes away at once within this call, whereas Unity unloads a scene
		/// asynchronously; its objects are only marked destroyed, with none of the OnDisable or
		/// OnDestroy messages Unity sends.
		/// </summary>
		internal static bool unloadScene(string name)
		{
			Scene scene = scenes.Find(s => s.loaded && s.name == name);
			if (scene == null) return false;
			scene.loaded = false;
			scenes.Remove(scene);
			foreach (GameObject go in objects.ToArray()) if (!go.destroyed && !go.template && sceneOf(go) == scene) markDestroyed(go);
			objects.RemoveAll(go => go.destroyed);
			return true;
		}

		internal static int sceneCount { get { return scenes.Count; } }
		internal static string sceneName(int index) { return scenes[index].name; }

		internal static void register(GameObject go)
		{
			go.template = buildingTemplate;
			go.scene = buildingTemplate ? null : buildingScene ?? activeScene;
			objects.Add(go);
		}

		internal static void added(Component c)
		{
			if (c is MonoBehaviour b) behaviours.Add(b);
			if (deferDepth == 0 && c is Behaviour behaviour && !c.gameObject.template && c.gameObject.activeInHierarchy) wake(behaviour);
		}

		static void wake(Behaviour b)
		{
			if (b.destroyed) return;
			if (!b.awoken) { b.awoken = true; send(b, "Awake"); }
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) send(b, "OnEnable");
		}

		/// <summary>Awake and OnEnable for an object that has become active, and its active children.</summary>
		internal static void activate(GameObject go)
		{
			if (go.template || deferDepth > 0) return;
			foreach (Component c in go.components.ToArray()) if (c is Behaviour b && go.activeInHierarchy) wake(b);
			foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.active && go.activeInHierarchy) activate(child.gameObject);
		}

		static Scene sceneOf(GameObject go) { return go.transform.root().gameObject.scene; }

		internal static IEnumerable<GameObject> liveObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.template) continue;
				Scene scene = sceneOf(go);
				if (scene != null && (scene.loaded || scene == keptScene)) yield return go;
			}
		}

		/// <summary>Calls a Unity message by name, if the object's class has it; exceptions are logged, as Unity does.</summary>
		internal static bool send(Object target, string message, params object[] args)
		{
			MethodInfo method = find(target.GetType(), message, args.Length);
			if (method == null) return false;
			try { method.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				errors++;
				log.WriteLine("Exception in " + target.GetType().Name + "." + message + ": " + e.InnerException);
			}
			return true;
		}

		static MethodInfo find(Type type, string name, int argCount)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == argCount) { found = m; break; }
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		internal static void invoke(MonoBehaviour target, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { target = target, method = method, at = time + delay, repeat = repeat });
		}

		internal static void cancelInvoke(MonoBehaviour target) { invocations.RemoveAll(i => i.target == (Object)target); }

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, handle = new Coroutine() };
			r.stack.Push(routine);
			routines.Add(r);
			step(r);
			return r.handle;
		}

		/// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
		static void step(Routine r)
		{
			r.steppedFrame = frames;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					errors++;
					log.WriteLine("Exception in coroutine of " + r.owner.GetType().Name + ": " + e);
					more = false; r.stack.Clear();
				}
				if (!more) { r.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
				r.waitFor = current;
				return;
			}
			r.handle.done = true;
			routines.Remove(r);
		}

		static bool ready(Routine r)
		{
			switch (r.waitFor)
			{
				case Coroutine c: return c.done;
				case Wait w: return w.done;
				case WaitForEndOfFrame _: return false;
				default: return true;
			}
		}

		internal static void destroyLater(Object obj) { toDestroy.Add(obj); }

		static void flushDestroyed()
		{
			List<Object> list = toDestroy;
			toDestroy = new List<Object>();
			foreach (Object obj in list)
			{
				if (obj.destroyed) continue;
				if (obj is GameObject go)
				{
					if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
					markDestroyed(go);
				}
				else if (obj is Component c && !(c is Transform))
				{
					c.destroyed = true;
					c.gameObject.components.Remove(c);
				}
				else obj.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		/// <summary>
		/// Flags the object, its components and its children as destroyed without sending OnDisable
		/// or OnDestroy, both of which Unity calls on a destroyed behaviour.
		/// </summary>
		static void markDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) markDestroyed(child.gameObject);
		}

		/// <summary>A deep copy of an object and its children; references inside the copy point at the copies.</summary>
		internal static Object instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = null;
			build(() =>
			{
				clone = cloneTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map) if (pair.Key is Component c && !(c is Transform)) copyFields(c, (Component)pair.Value, map);
			}, activeScene, false);
			clone.name = source.name + "(Clone)";
			if (clone.activeInHierarchy) activate(clone);
			return map[original];
		}

		static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.active = source.active;
			if (source.transform is RectTransform rect) go.AddComponent<RectTransform>().sizeDelta = rect.sizeDelta;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) go.transform.setParentLocal(parent);
			foreach (Component c in source.components.ToArray())
			{
				if (c is Transform || c.destroyed) continue;
				map[c] = go.addComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children.ToArray()) cloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static readonly Assembly engine = typeof(Player).Assembly;

		static void copyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			if (source is Behaviour b) ((Behaviour)target).enabled = b.enabled;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool serialized = t.Assembly == engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && serializable(f.FieldType));
					if (serialized) f.SetValue(target, remap(f.GetValue(source), map));
				}
			}
		}

		static bool serializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return true;
			if (type.IsArray) return serializable(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return serializable(type.GetGenericArguments()[0]);
			// Any struct passes here, whereas Unity serializes a custom struct only when it
			// carries the Serializable attribute.
			return type.IsValueType || type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IDictionary).IsAssignableFrom(type);
		}

		static object remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(remap(item, map));
				return copy;
			}
			return value;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void run(float seconds)
		{
			int count = Math.Max(1, (int)Math.Round(seconds / frameTime));
			for (int i = 0; i < count && !quitRequested; i++) frame();
		}

		/// <summary>One frame: Start, FixedUpdate steps with physics, Update, Invoke, coroutines, tweens, LateUpdate, end of frame.</summary>
		public static void frame()
		{
			frames++;
			time += frameTime;
			startNew();
			while (fixedClock + fixedTime <= time + 0.0001f)
			{
				fixedClock += fixedTime;
				inFixed = true;
				message("FixedUpdate");
				onFixed?.Invoke();
				inFixed = false;
			}
			startNew();
			message("Update");
			runInvocations();
			foreach (Routine r in routines.ToArray())
			{
				if (!routines.Contains(r) || r.steppedFrame == frames) continue;
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (ready(r)) step(r);
			}
			List<Action> due = nextUpdate;
			nextUpdate = new List<Action>();
			foreach (Action action in due) action();
			onUpdate?.Invoke();
			message("LateUpdate");
			foreach (Routine r in routines.ToArray()) if (r.waitFor is WaitForEndOfFrame && r.owner) step(r);
			flushDestroyed();
			Input.clear();
		}

		static bool running(MonoBehaviour b) { return !b.destroyed && b.enabled && b.awoken && !b.gameObject.template && b.gameObject.activeInHierarchy; }

		static void startNew()
		{
			for (int pass = 0; pass < 4; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in behaviours.ToArray())
				{
					if (b.started || !running(b)) continue;
					b.started = true; any = true;
					send(b, "Start");
				}
				if (!any) return;
			}
		}

		static void message(string name)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (!running(b)) continue;
				if (!b.started) { b.started = true; send(b, "Start"); if (!running(b)) continue; }
				send(b, name);
			}
		}

		static void runInvocations()
		{
			foreach (Invocation i in invocations.ToArray())
			{
				if (i.at > time + 0.0001f || !invocations.Contains(i)) continue;
				if (!i.target) { invocations.Remove(i); continue; }
				if (i.repeat > 0f) i.at += i.repeat; else invocations.Remove(i);
				send(i.target, i.method);
			}
		}

		// Input, as the host feeds it.

		public static void mouseMove(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }

		public static void mouseDown(float x, float y)
		{
			mouseMove(x, y);
			Input.button = true; Input.buttonDown = true;
		}

		public static void mouseUp(float x, float y)
		{
			mouseMove(x, y);
			Input.button = false; Input.buttonUp = true;
		}

		public static void keyEscape() { Input.escapeDown = true; }

		/// <summary>The event system's part of a tap on an object: pointer down, a frame, pointer up, a frame.</summary>
		public static void press(GameObject target, Vector2 position)
		{
			pointerDown(target, position); frame();
			pointerUp(target, position); frame();
		}

		/// <summary>The event system's pointer down on an object: the mouse goes down there and the object's handlers hear it.</summary>
		public static void pointerDown(GameObject target, Vector2 position)
		{
			PointerEventData data = new PointerEventData { position = position };
			mouseDown(position.x, position.y);
			// Only the target's own components hear the event, whereas Unity's event system hands
			// it to the nearest object up the hierarchy that has a handler for it.
			foreach (Component c in target.components.ToArray()) if (c is IPointerDownHandler h && c) safe(() => h.OnPointerDown(data), c, "OnPointerDown");
		}

		/// <summary>The release of a pointer that went down on the object, wherever it is released.</summary>
		public static void pointerUp(GameObject target, Vector2 position)
		{
			PointerEventData data = new PointerEventData { position = position };
			mouseUp(position.x, position.y);
			foreach (Component c in target.components.ToArray()) if (c is IPointerUpHandler h && c) safe(() => h.OnPointerUp(data), c, "OnPointerUp");
		}

		static void safe(Action action, Component c, string message)
		{
			try { action(); }
			catch (Exception e) { errors++; log.WriteLine("Exception in " + c.GetType().Name + "." + message + ": " + e); }
		}

		/// <summary>Every live root object, for the host's show command.</summary>
		public static List<GameObject> roots()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in liveObjects()) if (go.transform.parent == null) list.Add(go);
			return list;
		}

		public static IEnumerable<Component> components(GameObject go) { return go.components.ToArray(); }
	}
}
