/*
 * Guards a bundle purchase behind a sum of two random numbers. showPanel stores the bundle ID and
 * builds the task, and each digit button calls setNumber. Once enough digits are typed, a right
 * answer calls purchaseBundle and a wrong one shakes the task and makes a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ParentalGate : MonoBehaviour
{

	public BundlePreviewPanel bundlePreviewPanel;
	public GameObject taskHolder;
	public Text taskLabel, resultLabel;
	
	private int result, currentResult, currentBundleID;
	private string resultString;
	private bool enable = true;

	public void setCase(){
		enable = true;
		currentResult = 0;
		resultString = String.Empty;
		// Int Random.Range excludes the upper bound, so operands are 9 to 19 and sums 18 to 38,
		// always two digits.
		int val1 = UnityEngine.Random.Range (9, 20);
		int val2 = UnityEngine.Random.Range (9, 20);
		result = val1 + val2;

		taskLabel.text = val1 + " + " + val2 + " =";
		resultLabel.text = "__";
	}

	public void setNumber(int num){
		if(!enable) return;
		int multiplicator = num;
		// The first digit counts as tens: tapping 2 then 7 gives 20 + 7 = 27.
		if(currentResult == 0) multiplicator = num * 10;
		resultString += num.ToString();
		currentResult += multiplicator;
		resultLabel.text = resultString;

		if(resultString.Length >= result.ToString().Length){
			if(currentResult == result){
			   bundlePreviewPanel.purchaseBundle(currentBundleID);
			}else{
				float xPos = taskHolder.transform.localPosition.x;
				// After the 0.38 s shake, input is locked for 0.7 s until setCase re-enables it.
				LeanTween.moveLocalX(taskHolder, xPos - 70, 0.1F).setEase(LeanTweenType.easeInOutQuad).setOnComplete( () => { LeanTween.moveLocalX(taskHolder, xPos + 70, 0.1F).setEase(LeanTweenType.easeInQuad).setOnComplete( () => { LeanTween.moveLocalX(taskHolder, xPos - 35, 0.08F).setEase(LeanTweenType.easeInQuad).setOnComplete( () => {  LeanTween.moveLocalX(taskHolder, xPos + 35, 0.06F).setEase(LeanTweenType.easeInQuad).setOnComplete( () => { LeanTween.moveLocalX(taskHolder, xPos, 0.04F).setEase(LeanTweenType.easeInQuad).setOnComplete( () => { LeanTween.cancel(taskHolder); enable = false; LeanTween.delayedCall(0.7F, setCase);});});});});});
			}
		}
	}

	public void showPanel(int bundleID){
		currentBundleID = bundleID;
		setCase ();
		this.gameObject.SetActive (true);
	}

	public void hidePanel(){
		this.gameObject.SetActive (false);
	}
}
