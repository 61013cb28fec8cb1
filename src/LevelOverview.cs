/*
 * Level-select panel that works through the LevelButton children of buttonHolder. It applies
 * medals from the settings, unlocks the buttons of a bought bundle, and switches button input on
 * and off together with the panel's visibility. A chosen game name is passed to Main.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelOverview : MonoBehaviour {

	public Main main;
	public Transform buttonHolder;
	
	public BundlePreviewPanel bundlePreviewPanel;

	// Use this for initialization
	public void Awake () {
	
		// Looks up the object named "Main" at Awake, replacing any reference set in the inspector.
		main = GameObject.Find("Main").GetComponent<Main>();
	
	}
	
	public void selectGame(LevelButton levelButton, string gameName){
		main.setNewGame(gameName);
		
	}
	
	/// <summary>
	/// Each entry needs string values for buttonName and medalName. A button's object name is
	/// matched to them ignoring case, so several matching entries each call setMedal in list order.
	/// </summary>
	public void setLevelButton(List<Hashtable> levelButtonSettings){
		foreach (Transform child in buttonHolder) {
			LevelButton lvlButton = child.GetComponent<LevelButton>();
			if(lvlButton){
				foreach (Hashtable hashtable in levelButtonSettings) {
					string buttonName = (string)hashtable["buttonName"];
					string medalName = (string)hashtable["medalName"];
					if(lvlButton.name.ToLower() == buttonName.ToLower()){
						lvlButton.setMedal(medalName);
					}
				}
			}
			 
		}
	}
	
	public void showPanel(){
	
		gameObject.SetActive(true);
		enableButtons(true);
	
	}
	
	public void hidePanel(){
	
		gameObject.SetActive(false);
		enableButtons(false);
	
	}
	
	public void unlockLevel(string bundleName){
		foreach (Transform child in buttonHolder) {
			LevelButton lvlButton = child.GetComponent<LevelButton>();
			if(lvlButton){
				// Unlike the medal match, this name check is case-sensitive.
				if(lvlButton.bundleName == bundleName){
					lvlButton.unlockButton();
				}
			}
		}
		// Hides the preview panel even when no button matched.
		bundlePreviewPanel.gameObject.SetActive(false);
	}
	
	private void enableButtons(bool enable){
		foreach (Transform child in buttonHolder) {
			LevelButton lvlButton = child.GetComponent<LevelButton>();
			if(lvlButton){
				lvlButton.setEnable(enable);
			}
		}
	}
	
}
