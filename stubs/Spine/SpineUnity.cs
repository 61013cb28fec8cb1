// Stand-in for the Spine runtime's Unity components (spine-unity): a renderer holding the skeleton of
// blank placeholder art and an animation component whose tracks advance on the frame loop.
using System;
using UnityEngine;

namespace Spine.Unity
{
	/// <summary>Holds the skeleton; nothing is drawn.</summary>
	public class SkeletonRenderer : MonoBehaviour
	{
		/// <summary>The animations and their names, shared by clones as Unity shares the SkeletonDataAsset.</summary>
		internal SkeletonData skeletonData;
		[NonSerialized] Skeleton madeSkeleton;

		internal SkeletonData dataAsset { get { return skeletonData ?? (skeletonData = new SkeletonData()); } }

		/// <summary>This object's own skeleton, made on first use.</summary>
		public Skeleton skeleton { get { return madeSkeleton ?? (madeSkeleton = new Skeleton(dataAsset)); } }
	}

	/// <summary>A skeleton with an AnimationState that each frame's Update advances by deltaTime times timeScale.</summary>
	public class SkeletonAnimation : SkeletonRenderer
	{
		[NonSerialized] AnimationState madeState;

		public float timeScale = 1f;

		/// <summary>This object's own animation state, made on first use.</summary>
		public AnimationState state { get { return madeState ?? (madeState = new AnimationState(dataAsset)); } }

		void Update() { madeState?.update(Time.deltaTime * timeScale); }
	}

	public static class SkeletonExtensions
	{
		/// <summary>Tints the skeleton; the colour is kept on it.</summary>
		public static void SetColor(this Skeleton skeleton, Color32 color) { skeleton.color = color; }
	}
}
