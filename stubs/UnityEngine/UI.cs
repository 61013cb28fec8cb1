// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: graphics keep their values; pointer
// events reach the handlers through Stubs.Player.press, as the event system would deliver a tap.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return gameObject.AddComponent<RectTransform>(); } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public class PointerEventData
	{
		public Vector2 position;
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>Holds the namespace that a file of the game imports; the game calls nothing in it.</summary>
	internal static class Social { }
}
