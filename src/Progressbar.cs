/*
 * Shows one loading overlay at a time through static state: add instantiates the prefab, finds its
 * named parts, themes them via ColorTheme and scales the holder in. A tween moving the trigger's x
 * from 0 to 100 paces the percent. setPercent fills the bars, and at 100 it fades out, calls the
 * callback and destroys the overlay. trigger must be set by Awake before add runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Progressbar : MonoBehaviour 
{

	public delegate void Callback();
	public static Callback callback;

	private static GameObject instance, holder;
	private static Transform icons;
	private static Image face;
	private static Image progressBase, progressbar;
	private static Image progressBaseWorld, progressbarWorld;

	private static float currentPercent, fakePercent, fakeSpeed;
	private static bool fadeToEnd, isFakeLoading;

	private static GameObject currentInstance, trigger;

	void Awake () {
		trigger = transform.Find ("trigger").gameObject;
	}

	/// <summary>
	/// cb must not be null, since onFadeOut calls it unchecked. With loadingFake the tween alone
	/// drives the bar; otherwise real setPercent calls drive it, capped by the tween.
	/// </summary>
	public static void add (Callback cb, string targetName, bool loadingFake) {
		callback = cb;
		isFakeLoading = loadingFake;
		fakeSpeed = 0.5F;
		instance = Instantiate(Resources.Load("UI/Progressbar")) as GameObject;
		instance.name = "progressbar";
		currentInstance = instance;

		setItems(instance.transform);
		// Starts at zero scale so fadeIn grows it over 0.25 s.
		holder.transform.localScale = new Vector3(0, 0, 0);
		setIcon(targetName);
		instance.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
		UICamera.add();
		startLoad();
		fadeIn();
	}

	public static void remove () {
		if(currentInstance){
			Destroy(currentInstance);
			UICamera.remove();
		}
	}

	private static void setItems(Transform parentTransform){
		foreach(Transform child in parentTransform){
			if(child.name == "progressbar"){ progressbar = child.GetComponent<Image>(); }
			if(child.name == "progressBase"){ progressBase = child.GetComponent<Image>(); }

			if(child.name == "progressbarWorld"){ progressbarWorld = child.GetComponent<Image>(); }
			if(child.name == "progressBaseWorld"){ progressBaseWorld = child.GetComponent<Image>(); }

			if(child.name == "face"){ face = child.GetComponent<Image>(); }
			if(child.name == "holder"){ holder = child.gameObject; }
			if(child.name == "icons"){ icons = child; }
			setItems(child);
		}
	}

	private static void setIcon(string targetName){

		progressBase.gameObject.SetActive(true);
		progressbar.gameObject.SetActive(true);

		progressBaseWorld.gameObject.SetActive(false);
		progressbarWorld.gameObject.SetActive(false);

		// Medal targets hide both bars and the face, keep the previous theme and lengthen the
		// tween to 1.5 s.
		if(targetName.ToLower() == "goldmedal" || targetName.ToLower() == "silvermedal" || targetName.ToLower() == "bronzemedal"){
			progressBase.gameObject.SetActive(false);
			progressbar.gameObject.SetActive(false);
			face.gameObject.SetActive(false);
			fakeSpeed = 1.5F;
		}else{ ColorTheme.setColorTheme (targetName.ToLower ()); }
		// Case-sensitive, unlike the other checks, so only exactly levelOverview or startpage
		// switch to the World bars.
		if(targetName == "levelOverview" || targetName == "startpage"){
			progressBase.gameObject.SetActive(false);
			progressbar.gameObject.SetActive(false);
			progressBaseWorld.gameObject.SetActive(true);
			progressbarWorld.gameObject.SetActive(true);

		}

		progressBase.color = ColorTheme.baseColor;
		progressbar.color = ColorTheme.progressColor;
		face.color = ColorTheme.mainColor;

		// Only the icon named like the lowercased target stays active; with no match all icons are
		// hidden.
		foreach(Transform icon in icons){

			if(icon.name != targetName.ToLower()){
				icon.gameObject.SetActive(false);
			}else{
				icon.gameObject.SetActive(true);
			}
		}
	}

	private static void fadeIn(){
		LeanTween.scale(holder, new Vector3(1, 1, 1), 0.25F).setEase(LeanTweenType.easeOutQuad);
	}

	private static void fadeOut(){
		LeanTween.scale(holder, new Vector3(0, 0, 0), 0.25F).setEase(LeanTweenType.easeOutQuad).setOnComplete(onFadeOut).setDelay(0.15f);
	}

	private static void onFadeOut(){
		callback();
		deleteItem ();
	}

	private static void startLoad () {
		setPercent (0);
		fadeToEnd = false;
		fakeLoading ();
	}

	public static void setPercent (float percent) {
		float realPercentage = percent;
		if(!isFakeLoading){
			// && binds tighter than ||. While this holds, the bar shows the smaller of real and
			// tween percent: real 80 with the tween at 40 shows 40.
			if (fakePercent < 100F || percent <= 100F && fakePercent < 150F) {
				currentPercent = percent;
				realPercentage = percent;
				if(fakePercent < percent) realPercentage = fakePercent;
			}
			// Real loading finished first, so setFakePercent now forwards the tween's value and
			// the bar runs on to 100 and fades out.
			if(percent >= 100F && fakePercent < 100F) fadeToEnd = true;
		}
		progressbar.fillAmount = realPercentage / 100; progressbarWorld.fillAmount = realPercentage / 100; if(realPercentage >= 100){ fadeOut(); }
    }

	private static void fakeLoading () {
        trigger.transform.localPosition = new Vector3(0, 0, 0);

		if (isFakeLoading) { 
			LeanTween.moveLocalX (trigger, 100, fakeSpeed).setOnUpdate (getFakePercent);
		} else {
			LeanTween.moveLocalX (trigger, 100, 1).setOnUpdate (setFakePercent).setOnComplete (onSetFakeLoadingComplete); 
		}
	}

	private static void setFakePercent(float value){
		fakePercent = value;
		if (fadeToEnd) { 
			Progressbar.setPercent(value);
		}
	}

	private static void onSetFakeLoadingComplete(){
		// Setting fakePercent above 100 keeps later setPercent calls from setting fadeToEnd again.
		if (currentPercent >= 100) {
			fakePercent = 101;
			fadeToEnd = true;
		}
	}

	private static void getFakePercent (float value) {
		Progressbar.setPercent (value);
	}

	public static void loadMoreApps () {
		trigger.transform.localPosition = new Vector3(0, 0, 0);
		// Feeds the trigger tween's value to setPercent over 20 s.
		LeanTween.moveLocalX(trigger, 100, 20).setOnUpdate(readTriggerPosition);
	}

	public static void readTriggerPosition (float value) {
		Progressbar.setPercent(value);
	}

	public static void deleteItem () {
		Destroy (instance);
		UICamera.remove ();
	}

}
