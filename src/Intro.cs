using UnityEngine;
using System.Collections;

/// <summary>
/// The start, in the boot scene: reads the bundle data, whose setData calls startIntro; the intro
/// loads the Framework, starts Main there and opens the start page when it has run its time.
/// </summary>
public class Intro : MonoBehaviour {

	private const float duration = 2f;

	void Start () {
		BundleSettings.setData();
	}

	public void startIntro(){
		StartCoroutine(loadFramework());
	}

	private IEnumerator loadFramework(){
		float startTime = Time.time;
		AsyncOperation operation = Application.LoadLevelAdditiveAsync("Framework");
		while(!operation.isDone){
			yield return null;
		}
		Main.instance.init();
		while(Time.time - startTime < duration){
			yield return null;
		}
		Main.onFirstOpen();
		gameObject.SetActive(false);
	}
}
