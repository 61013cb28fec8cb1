/*
 * Tints the loading character's skeleton once. Every frame it moves the parent to the main
 * camera's x and y, keeping the parent's own z.
 */
using UnityEngine;
using Spine.Unity;

public class LoadingCyralia : MonoBehaviour
{
	public SpriteRenderer shadow;
	public SkeletonRenderer skeletonRenderer;
	public Color32 tint;

	void Start()
	{
		skeletonRenderer.skeleton.SetColor(tint);
	}

	void Update()
	{
		transform.parent.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.parent.transform.position.z);
	}
}
