using System.Collections;
using Com.LuisPedroFonseca.ProCamera2D;
using Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The stand-in's frame loop: Invoke, a coroutine, a LeanTween delayed call and a transition's
/// Ended handler each fire at their time.
/// </summary>
public class EngineTests {

	/// <summary>
	/// Notes the time at which each timed call arrives.
	/// </summary>
	public class Clock : MonoBehaviour {
		public float started, invoked = -1f, resumed = -1f, delayed = -1f, exited = -1f;

		void Start(){
			started = Time.time;
			Invoke("onInvoke", 0.5f);
			StartCoroutine(wait());
			LeanTween.delayedCall(0.75f, () => delayed = Time.time);
			ProCamera2DTransitionsFX fx = GetComponent<ProCamera2DTransitionsFX>();
			fx.TransitionExit();
			fx.OnTransitionExitEnded = () => exited = Time.time;
		}

		void onInvoke(){
			invoked = Time.time;
		}

		IEnumerator wait(){
			for(int i = 0; i < 30; i++) yield return null;
			resumed = Time.time;
		}
	}

	[Fact]
	public void timedCallsFireAtTheirTime(){
		Player.reset();
		Player.registerScene("Tiny", () => {
			GameObject go = new GameObject("clock");
			go.AddComponent<ProCamera2DTransitionsFX>();
			go.AddComponent<Clock>();
		});
		Player.loadScene("Tiny");
		Clock clock = GameObject.Find("clock").GetComponent<Clock>();
		Player.run(0.4f);
		Assert.Equal(-1f, clock.invoked);
		Player.run(1f);
		Assert.InRange(clock.invoked - clock.started, 0.48f, 0.52f);
		Assert.InRange(clock.resumed - clock.started, 0.48f, 0.52f);
		Assert.InRange(clock.delayed - clock.started, 0.73f, 0.76f);
		Assert.InRange(clock.exited - clock.started, 0.48f, 0.52f);
		Assert.Equal(0, Player.errors);
	}
}
