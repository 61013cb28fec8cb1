using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the scene builders share: objects placed under a parent, and the parts that many scenes
/// carry. Art is a blank placeholder.
/// </summary>
public static class Build {

	public static GameObject go(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f){
		GameObject item = new GameObject(name);
		if(parent) item.transform.SetParent(parent.transform);
		item.transform.localPosition = new Vector3(x, y, z);
		return item;
	}

	/// <summary>
	/// An object with a component, returned as the component.
	/// </summary>
	public static T add<T>(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f) where T : Component {
		return go(name, parent, x, y, z).AddComponent<T>();
	}

	public static GameObject ui(string name, GameObject parent = null, float x = 0f, float y = 0f){
		GameObject item = go(name, parent, x, y);
		item.AddComponent<RectTransform>();
		return item;
	}

	public static Text text(string name, GameObject parent, string value = ""){
		Text label = ui(name, parent).AddComponent<Text>();
		label.text = value;
		return label;
	}

	public static Image image(string name, GameObject parent){
		return ui(name, parent).AddComponent<Image>();
	}

	public static SpriteRenderer sprite(string name, GameObject parent, float x = 0f, float y = 0f){
		return add<SpriteRenderer>(name, parent, x, y);
	}

	/// <summary>
	/// A box collider of a size on an object, a trigger unless told otherwise.
	/// </summary>
	public static BoxCollider2D box(GameObject on, float width, float height, bool trigger = true){
		BoxCollider2D box = on.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// A named object at a place with a box collider, such as a zone or line that the code tells by
	/// its name.
	/// </summary>
	public static BoxCollider2D box(string name, GameObject parent, float x, float y, float width, float height, bool trigger = true){
		return box(go(name, parent, x, y), width, height, trigger);
	}

	/// <summary>
	/// A button with the parts ButtonBase scales: outline, face and icon.
	/// </summary>
	public static T button<T>(string name, GameObject parent, float x = 0f, float y = 0f) where T : ButtonBase {
		T b = ui(name, parent, x, y).AddComponent<T>();
		b.outline = image("outline", b.gameObject).gameObject;
		b.face = image("face", b.gameObject).gameObject;
		b.icon = image("icon", b.gameObject).gameObject;
		return b;
	}

	/// <summary>
	/// A score label of a duel or ball game: its text, starting at 0, and its background.
	/// </summary>
	public static T scoreLabel<T>(string name, GameObject holder) where T : MonoBehaviour {
		T label = ui(name, holder).AddComponent<T>();
		set(label, "label", text("label", label.gameObject, "0"));
		set(label, "bg", image("bg", label.gameObject));
		return label;
	}

	/// <summary>
	/// A private field that a scene sets in the editor.
	/// </summary>
	public static void set(object target, string field, object value){
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
