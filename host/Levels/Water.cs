using Spine.Unity;
using UnityEngine;

/// <summary>
/// What the water and jump levels share: a Spine figure, a body and a pistol.
/// </summary>
public static class Water {

	public static SkeletonAnimation figure(string name, GameObject parent, float x = 0f, float y = 0f){
		SkeletonAnimation skeleton = Build.add<SkeletonAnimation>(name, parent, x, y);
		skeleton.gameObject.AddComponent<MeshRenderer>();
		return skeleton;
	}

	/// <summary>
	/// A body that gravity leaves alone, with a unit box.
	/// </summary>
	public static Rigidbody2D body(GameObject go){
		go.AddComponent<BoxCollider2D>();
		Rigidbody2D body = go.AddComponent<Rigidbody2D>();
		body.gravityScale = 0f;
		return body;
	}

	/// <summary>
	/// The starting pistol, 11 units below where moveIn brings it.
	/// </summary>
	public static Pistol pistol(GameBase gameBase, GameObject parent, float x, float y){
		Pistol pistol = figure("Pistol", parent, x, y - 11f).gameObject.AddComponent<Pistol>();
		pistol.gameBase = gameBase;
		return pistol;
	}
}
