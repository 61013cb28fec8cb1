// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. The frame loop that drives them is Stubs.Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Stubs;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Player.destroyLater(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root().gameObject.scene = Player.keptScene;
		}

		public static Object Instantiate(Object original) { return Player.instantiate(original); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Player.instantiate(original); }

		internal Object cloneFields() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool template;
		internal Player.Scene scene;
		Transform ownTransform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.attach(this);
			components.Add(ownTransform);
			Player.register(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = ownTransform; t != null; t = t.parent) if (!t.gameObject.active) return false;
				return true;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)addComponent(typeof(T)); }

		internal Component addComponent(Type type)
		{
			if (type == typeof(RectTransform)) return makeRect();
			Component c = (Component)Activator.CreateInstance(type, true);
			c.attach(this);
			components.Add(c);
			Player.added(c);
			return c;
		}

		RectTransform makeRect()
		{
			if (ownTransform is RectTransform rect) return rect;
			rect = new RectTransform();
			rect.attach(this);
			rect.copyFrom(ownTransform);
			components[0] = rect;
			ownTransform = rect;
			return rect;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			// Deactivating sends no OnDisable in this stub, unlike Unity, which calls it on the
			// enabled behaviours of objects that go inactive.
			if (!wasActive && activeInHierarchy) Player.activate(this);
		}

		/// <summary>Finds an active object by name, in every loaded scene.</summary>
		public static GameObject Find(string name)
		{
			// Only a whole name matches here; Unity reads a name containing '/' as a path through
			// the hierarchy.
			foreach (GameObject go in Player.liveObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		GameObject owner;

		internal void attach(GameObject go) { owner = go; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(typeof(T));
				if (c) return (T)(object)c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				// Turning a behaviour off sends no OnDisable in this stub, unlike Unity, which
				// sends it.
				if (value && awoken && gameObject.activeInHierarchy) Player.send(this, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Player.invoke(this, methodName, time, 0f); }

		/// <summary>A repeat rate of 0 calls the method once.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.invoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Player.cancelInvoke(this); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.startCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Vector3 localPos = Vector3.zero;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = new Vector3(1f, 1f, 1f);

		internal void copyFrom(Transform other)
		{
			localPos = other.localPos; localRot = other.localRot; localScl = other.localScl;
			parentTransform = other.parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
			children.AddRange(other.children);
			foreach (Transform child in children) child.parentTransform = this;
		}

		/// <summary>Sets the parent and keeps the local values, as a scene or a clone is built.</summary>
		internal void setParentLocal(Transform newParent)
		{
			parentTransform = newParent;
			newParent.children.Add(this);
		}

		internal Transform root() { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; }

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		/// <summary>Keeps the world position, rotation and scale, as Unity does.</summary>
		public void SetParent(Transform newParent)
		{
			for (Transform t = newParent; t != null; t = t.parentTransform)
			{
				if (t == this) { Debug.Log("Cannot set the parent of " + name + " to itself or to one of its children."); return; }
			}
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			Player.Scene scene = root().gameObject.scene;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else gameObject.scene = scene;
			position = pos; rotation = rot;
			Vector3 ps = newParent != null ? newParent.lossyScale : new Vector3(1f, 1f, 1f);
			localScl = new Vector3(div(scale.x, ps.x), div(scale.y, ps.y), div(scale.z, ps.z));
		}

		static float div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		internal Vector3 lossyScale
		{
			get
			{
				if (parentTransform == null) return localScl;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			}
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
			set { localPos = parentTransform == null ? value : parentTransform.inverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting it turns the object about z, as in a 2D scene.</summary>
		public Vector3 right
		{
			get { return rotation * new Vector3(1f, 0f, 0f); }
			// A z component of the value is ignored here, whereas Unity turns right onto the full
			// vector.
			set { rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale;
			return position + rotation * new Vector3(point.x * s.x, point.y * s.y, point.z * s.z);
		}

		internal Vector3 inverseTransformPoint(Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(div(p.x, s.x), div(p.y, s.y), div(p.z, s.z));
		}

		/// <summary>Moves in the object's own space.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }

		public Transform Find(string name)
		{
			// Only a direct child with exactly this name is found here; Unity's Transform.Find
			// also follows a path such as a/b.
			foreach (Transform child in children) if (child.name == name) return child;
			return null;
		}

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// Always centred, as if the pivot were at the middle, with sizeDelta as the size; Unity
		/// derives rect from the pivot and the anchors as well, so it differs once the pivot is
		/// moved or the anchors are apart.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
	}
}
