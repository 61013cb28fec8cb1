/*
 * Applies the color theme for the current game name and tints the tutorial skeleton, and the
 * shadow too if one is set.
 */
using UnityEngine;
using Spine.Unity;

public class TutorialCyralia : MonoBehaviour
{
	public GameBase gameBase;
	public SpriteRenderer shadow;
	public SkeletonRenderer skeletonRenderer;
	
	void Start()
	{
		ColorTheme.setColorTheme(gameBase.gameName);
		skeletonRenderer.skeleton.SetColor(ColorTheme.tutorialColor);

		if (shadow)
		{
			shadow.color = ColorTheme.tutorialColor;
		}
	}
}
