using Spine.Unity;
using UnityEngine;

/// <summary>
/// What Fencing and Karate share: the fighters on their grid, the score labels and the tap zone
/// in the UI holder that the game shows while a set is fought.
/// </summary>
public static class Duels {

	/// <summary>
	/// The grid cells the fighters start on: four apart, the distance at which the rival attacks.
	/// </summary>
	public const int cyraliaCell = -2, rivalCell = 2;

	/// <summary>
	/// A fighter at its grid cell with its game, skeleton and the hit and defence animators.
	/// </summary>
	public static T fighter<T>(string name, MonoBehaviour game, string gameField, int cell, bool isRival) where T : MonoBehaviour {
		T fighter = Build.add<T>(name, game.gameObject, cell * 2.65f);
		Build.set(fighter, gameField, game);
		Build.set(fighter, "skeletonAnimation", fighter.gameObject.AddComponent<SkeletonAnimation>());
		Build.set(fighter, "hitAnim", Build.add<Animator>("hit", fighter.gameObject));
		Build.set(fighter, "defenseAnim", Build.add<Animator>("defense", fighter.gameObject));
		Build.set(fighter, "isRival", isRival);
		return fighter;
	}

	/// <summary>
	/// A score label with its text and background.
	/// </summary>
	public static T label<T>(string name, GameObject holder) where T : MonoBehaviour {
		T label = Build.ui(name, holder).AddComponent<T>();
		Build.set(label, "label", Build.text("label", label.gameObject, "0"));
		Build.set(label, "bg", Build.image("bg", label.gameObject));
		return label;
	}
}
