// Stand-in for ProCamera2D: the camera component, and the transitions whose pinhole takes a fixed
// time before its Ended handler is called. Nothing is drawn.
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	public class ProCamera2D : MonoBehaviour
	{
		public static ProCamera2D Instance;

		void Awake() { Instance = this; }
	}

	public class ProCamera2DTransitionsFX : MonoBehaviour
	{
		/// <summary>How long a transition lasts, in seconds.</summary>
		public float duration = 0.5f;
		public Action OnTransitionExitEnded;
		public Action OnTransitionEnterEnded;
		public static ProCamera2DTransitionsFX Instance;
		float exitLeft = -1f, enterLeft = -1f;

		void Awake() { Instance = this; }

		public void TransitionExit() { exitLeft = duration; }

		public void TransitionEnter() { enterLeft = duration; }

		void Update()
		{
			if (exitLeft >= 0f && (exitLeft -= Time.deltaTime) < 0f && OnTransitionExitEnded != null) OnTransitionExitEnded();
			if (enterLeft >= 0f && (enterLeft -= Time.deltaTime) < 0f && OnTransitionEnterEnded != null) OnTransitionEnterEnded();
		}
	}

	/// <summary>ProCamera2D's own helpers; the game calls none of them.</summary>
	public static class Utils { }
}
