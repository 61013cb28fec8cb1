// Stand-in for ProCamera2D: the camera component, and the transitions whose pinhole takes a fixed
// time before its Ended handler is called. There is one pinhole: a transition that starts replaces
// the one running, whose Ended handler then doesn't fire. Nothing is drawn.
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
		float left = -1f;
		bool entering;

		void Awake() { Instance = this; }

		public void TransitionExit() { left = duration; entering = false; }

		public void TransitionEnter() { left = duration; entering = true; }

		void Update()
		{
			if (left < 0f || (left -= Time.deltaTime) >= 0f) return;
			Action ended = entering ? OnTransitionEnterEnded : OnTransitionExitEnded;
			if (ended != null) ended();
		}
	}
}
