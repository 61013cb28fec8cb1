using Spine.Unity;
using UnityEngine;

/// <summary>
/// What Fencing and Karate share: the fighters on their grid.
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
}
