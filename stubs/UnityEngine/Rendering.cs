// Stand-in for Unity's cameras, renderers, materials, textures, audio sources and animators: they
// keep their values and draw nothing. Camera maps screen to world as Unity's camera does.
using System;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the values set on cameras, renderers, materials, textures, audio sources and
	/// animators, and draws or plays nothing; Camera converts between screen, viewport and world
	/// points from its transform and its size or field of view.
	/// </summary>
	public class Camera : Behaviour
	{
		static readonly List<Camera> all = new List<Camera>();

		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;

		public Camera() { all.Add(this); }

		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>The enabled camera named "Main Camera", else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				all.RemoveAll(c => c.destroyed);
				Camera first = null;
				foreach (Camera c in all)
				{
					if (!c.enabled || c.gameObject.template || !c.gameObject.activeInHierarchy) continue;
					// Picks the main camera by its name, unlike Unity, which picks the enabled
					// camera tagged MainCamera.
					if (c.name == "Main Camera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		float halfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f); }

		/// <summary>z is the distance from the camera, as in Unity.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = halfHeight(position.z);
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * h * aspect, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = halfHeight(local.z);
			if (h == 0f) h = 1f;
			return new Vector3((local.x / (h * aspect) + 1f) / 2f, (local.y / h + 1f) / 2f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
	}

	public class Material : Object
	{
		internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		internal readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) { colors[name] = color; }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	/// <summary>A placeholder of one unit, scaled by its transform.</summary>
	public class Renderer : Component
	{
		[NonSerialized] Material ownMaterial;

		public string sortingLayerName = "Default";
		public int sortingOrder;

		public Material material { get { return ownMaterial ?? (ownMaterial = new Material { name = name }); } set { ownMaterial = value; } }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which removes the trail's points.
		/// </summary>
		public void Clear() { }
	}

	public class LineRenderer : Renderer
	{
		internal readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		internal int plays;

		public void Play() { plays++; }
	}

	public class Texture : Object
	{
		public virtual int width { get; internal set; }
		public virtual int height { get; internal set; }
	}

	public enum TextureFormat { RGBA32, DXT1 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		internal Texture texture;

		/// <summary>
		/// Ignores rect, pivot and pixelsPerUnit, unlike Unity, which builds the sprite from them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { texture = texture, name = texture ? texture.name : "" }; }
	}

	/// <summary>Keeps volume, pitch and whether it plays; a source that does not loop plays a blank one-second clip.</summary>
	public class AudioSource : Behaviour
	{
		internal const float clipLength = 1f;

		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		[NonSerialized] internal float playedAt = -1f;

		internal bool playing { get { return playedAt >= 0f && (loop || Player.time - playedAt < clipLength); } }

		public void Play() { playedAt = Player.time; }
		public void Stop() { playedAt = -1f; }
	}

	/// <summary>Keeps the state that Play names.</summary>
	public class Animator : Behaviour
	{
		internal string state;

		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}
}
