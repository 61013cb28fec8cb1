/*
 * Runs a two-set fencing match, with the player facing hein and then hinnerk, and ranks all three
 * for the podium. prepareFight beeps and, after 2.5 s, moveToIdle enables fighting and starts the
 * rival. A set ends when either side reaches 5. setFinishSet records the score gap and the result,
 * then either passes to the second rival through closeSet, resetSet, openNewSet and restart, or
 * goes to setPodium. fightEnable is the shared gate checked by both fencers and the input handler.
 */
using UnityEngine;

using Com.LuisPedroFonseca.ProCamera2D;

public class Fencing : MonoBehaviour {
	
	public GameBase gameBase;
	public GameObject UIHolder;
	public FencerLabel cyraliaResultLabel;
	public FencerLabel rivalResultLabel;
	
	public Fencer cyralia;
	public RivalFencer hein;
	public RivalFencer hinnerk;
	public RivalFencer currentRival;
	
	private int setCount;
	/// <summary>
	/// Number of sets the player won, from 0 to 2, which sets the medal.
	/// </summary>
	private int result; // win = +1
	
	/// <summary>
	/// World units per grid cell; fencers convert between cell and X with it.
	/// </summary>
	public float gridWidth = 2.65f;
	
	public bool fightEnable = true;
	
	private string gameName;
	
	private int heinDiv;
	private int hinnerkDiv;
	
	
	
	// Use this for initialization
	void Start () {
		UIHolder.SetActive(false);
		fightEnable = false;
		currentRival = hein;
		hinnerk.gameObject.SetActive(false);
		cyralia.rival = hein;
		gameName = "Fencing";
	
	}
	
	public void showUI(){
		cyralia.setStartPosition();
		currentRival.setStartPosition();
	}
	
	public void closeGame(){
		UIHolder.SetActive(false);
	}
	
	public void prepareFight(){
		
		SoundFX.playSound ("startBeep", "SFX");
		LeanTween.delayedCall(gameObject, 2.5f, moveToIdle);
	}
	
	public void moveToIdle(){
		cyralia.moveToIdle();
		currentRival.moveToIdle();
		
		fightEnable = true;
		
		currentRival.startAttack();
		UIHolder.SetActive(true);
		
	}
	
	
	public void startFight(){
		ProCamera2D proCamera2D = Camera.main.GetComponent<ProCamera2D> ();
		if(proCamera2D){
			proCamera2D.enabled = false;
		}
		
	}
	
	public void setRivalScore(){
		// The exact == check ends the set on the fifth point. Clearing fightEnable at once blocks
		// further actions before the delayed finish.
		if(currentRival.score == 5){
			fightEnable = false;
			SoundFX.playSound ("applause", "SFX");
			LeanTween.delayedCall(gameObject, 0.8f, setFinishSet);
			
		}
	SoundFX.playSound ("beep", "SFX");
		rivalResultLabel.setScore(currentRival.score);
	}
	
	public void setCyraliaScore(){
		if(cyralia.score == 5){
			fightEnable = false;
			SoundFX.playSound ("applause", "SFX");
			LeanTween.delayedCall(gameObject, 0.8f, setFinishSet);
		}
		SoundFX.playSound ("beep", "SFX");
		// Delays the label pop to match the hit animation that the attack schedules 0.15 s later.
		LeanTween.delayedCall(gameObject, 0.15f, animCyraliaScore);
	}
	
	private void animCyraliaScore(){
		cyraliaResultLabel.setScore(cyralia.score);
	}
	
	private void setFinishSet(){
		
		fightEnable = false;
		
		// cyraliaDiv is rival minus player: player 5 and rival 3 give -2, so a higher value means
		// that rival did better.
		if(currentRival == hein){
			heinDiv = cyralia.score - currentRival.score;
			hein.cyraliaDiv = currentRival.score - cyralia.score;
		}
		
		if(currentRival == hinnerk){
			hinnerkDiv = cyralia.score - currentRival.score;
			hinnerk.cyraliaDiv = currentRival.score - cyralia.score;
		}
		
		
		// A tied set does not count as a win.
		if(cyralia.score > currentRival.score){
			result ++;
		}
		
		cyralia.stopFight();
		currentRival.stopFight();
		
		if(cyralia.score > currentRival.score){
			cyralia.setEndAnim(true);
			currentRival.setEndAnim(false);
		}else{
			cyralia.setEndAnim(false);
			currentRival.setEndAnim(true);
		}
		
		setCount ++;
		
		// The second set leads to the podium; the first leads to the transition to hinnerk.
		if(setCount == 2){
			InvokeRepeating("setPodium", 1.5f, 0);
			SoundFX.playSound ("endApplaus", "SFX");
		}else{
			LeanTween.delayedCall(gameObject, 1.5f, closeSet);
		}
	}
	
	public void setPodium(){
		
		UIHolder.SetActive(false);
		
		Main main = GameObject.Find("Main").GetComponent<Main>();
		
		// No wins earns bronze. The rivals are ordered by cyraliaDiv, a tie puts hein first, and
		// the player comes third.
		if(result == 0){
			if(hein.cyraliaDiv >= hinnerk.cyraliaDiv){
				gameBase.runningInList.Add("Hein");
				gameBase.runningInList.Add("Hinnerk");
			}else{
				gameBase.runningInList.Add("Hinnerk");
				gameBase.runningInList.Add("Hein");
			}
			gameBase.runningInList.Add("Cyralia");
			main.registerMedal(gameName, "BronzeMedal");
		}
		
		// One win earns silver with the player in second place. The rivals are ordered by the
		// score each ended its own set with, and a tie puts hein first.
		if(result == 1){
			string medalName = "SilverMedal";
			if(hein.score >= hinnerk.score){
				gameBase.runningInList.Add("Hein");
				gameBase.runningInList.Add("Cyralia");
				gameBase.runningInList.Add("Hinnerk");
			}else if(hinnerk.score > hein.score){
				gameBase.runningInList.Add("Hinnerk");
				gameBase.runningInList.Add("Cyralia");
				gameBase.runningInList.Add("Hein");
			}
			main.registerMedal(gameName, medalName);
		}
			
			
		// Two wins earns gold with the player first, and the rivals are ordered by cyraliaDiv as
		// in the bronze case.
		if(result == 2){
			main.registerMedal(gameName, "GoldMedal");
			gameBase.runningInList.Add("Cyralia");
			if(hein.cyraliaDiv >= hinnerk.cyraliaDiv){
				gameBase.runningInList.Add("Hein");
				gameBase.runningInList.Add("Hinnerk");
			}else{
				gameBase.runningInList.Add("Hinnerk");
				gameBase.runningInList.Add("Hein");
			}
		}
		
		gameBase.preparePodium();
	}
	
	private void closeSet(){
		UIHolder.SetActive(false);
		// resetSet runs as the callback once the closing transition is done.
		Pinhole.close(resetSet);
	}
	
	private void resetSet(){
		// Only the player is reset here. The player is then aimed at hinnerk, the first rival is
		// hidden and the camera returns to X 0.
		cyralia.reset();
		cyralia.rival = hinnerk;
		currentRival.gameObject.SetActive(false);
		currentRival = hinnerk;
		currentRival.gameObject.SetActive(true);
		Camera.main.transform.position = new Vector3(0,0,Camera.main.transform.position.z);
		
		// Both badges pop to show 0 for the new set.
		rivalResultLabel.setScore(0);
		cyraliaResultLabel.setScore(0);
		
		LeanTween.delayedCall(gameObject, 0.5f, openNewSet);
		
	}
	
	private void openNewSet(){
		Pinhole.open(null);
		
		LeanTween.delayedCall(gameObject, 0.4f, restart);
	}
	
	
	private void restart(){
		UI.showPanel();
		SoundFX.playSound ("startBeep", "SFX");
		LeanTween.delayedCall(gameObject, 2.5f, moveToIdle);
	}
	
}
