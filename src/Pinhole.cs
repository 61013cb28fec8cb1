/*
 * Plays a camera transition out of or into a screen and calls the stored callback when it ends;
 * each open or close call overwrites the one shared callback.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
 
public class Pinhole : MonoBehaviour {

	public delegate void Callback();
	public static Callback callback;
 
	public static void close(Callback cb){
		callback = cb;
		UI.hidePanel();
		ProCamera2DTransitionsFX.Instance.TransitionExit();
		ProCamera2DTransitionsFX.Instance.OnTransitionExitEnded = setCallback;
		SoundFX.playSound("blend", "GUISounds");
		BundleSettings.destroyLoadingIndicator();
	}

	public static void open(Callback cb){
		callback = cb;
		ProCamera2DTransitionsFX.Instance.TransitionEnter();
		ProCamera2DTransitionsFX.Instance.OnTransitionEnterEnded = setCallback;
		SoundFX.playSound("blend", "GUISounds");
	}

	private static void setCallback(){
		// A null callback is skipped.
		if(callback != null){
			callback();
		}
	}

}
