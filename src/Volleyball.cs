/*
 * Runs a two-set volleyball match, first against hein and then against hinnerk, where a set ends
 * when either side reaches 5 points. VolleyballBall awards the points and calls the score methods
 * here. The fifth point stops play and schedules setFinishSet. After the first set, that closes
 * the set through a pinhole transition, then resetSet, openNewSet and restart lead to the next
 * serve. After the second set it builds the podium instead. result counts sets won and picks the
 * medal.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;


public class Volleyball : MonoBehaviour {
	public GameBase gameBase;
	public GameObject UIHolder;
	public PongLabel cyraliaResultLabel;
	public PongLabel rivalResultLabel;
	public float gridWidth = 2.65f;
	public bool fightEnable = true;
	public VolleyballBall ball;
	public VolleyballPlayer cyralia;
	public VolleyballRival hein;
	public VolleyballRival hinnerk;
	public VolleyballRival currentRival;
	int setCount;
	int result;
	int heinDiv;
	int hinnerkDiv;



	void Start () {
		UIHolder.SetActive (false);
		fightEnable = false;
		currentRival = hein;
		hinnerk.gameObject.SetActive (false);
		cyralia.rival = hein;
	}
	
	public void showUI() {
		UIHolder.SetActive (true);
	}

	public void closeGame() {
		UIHolder.SetActive (false);
	}

	public void prepareFight() {
		moveToIdle ();
	}

	public void moveToIdle() {
		Debug.Log ("MoveToIdle");
		currentRival.moveToIdle ();
		fightEnable = true;
		UIHolder.SetActive (true);
		ball.service ();
	}

	public void startFight() {
		// Disables the ProCamera2D component on the main camera when it has one.
		ProCamera2D proCam =  Camera.main.GetComponent<ProCamera2D>();
		if (proCam) {
			proCam.enabled = false;
		}
	}

	public void setRivalScore() {
		// Reaching 5 clears fightEnable, which also keeps VolleyballBall from scheduling another
		// serve after this point.
		if (currentRival.score == 5) {
			fightEnable = false;
			currentRival.followBall = false;
			SoundFX.playSound ("applause", "SFX");
			LeanTween.delayedCall (gameObject, 0.8f, setFinishSet);
		}
		SoundFX.playSound ("mildApplause", "SFX");
		rivalResultLabel.setScore (currentRival.score);
	}

	public void setCyraliaScore() {
		if (cyralia.score == 5) {
			fightEnable = false;
			currentRival.followBall = false;
			SoundFX.playSound ("applause", "SFX");
			LeanTween.delayedCall (gameObject, 0.8f, setFinishSet);
		}
		SoundFX.playSound ("mildApplause", "SFX");
		LeanTween.delayedCall (gameObject, 0.15f, animCyraliaScore);
	}

	void animCyraliaScore() {
		cyraliaResultLabel.setScore (cyralia.score);
	}

	void setFinishSet() {
		fightEnable = false;
		// Stores the point margin for each rival from both sides, e.g. a 5-3 win gives heinDiv 2
		// and hein.cyraliaDiv -2.
		if (currentRival == hein) {
			heinDiv = cyralia.score - currentRival.score;
			hein.cyraliaDiv = currentRival.score - cyralia.score;
		}
		if (currentRival == hinnerk) {
			hinnerkDiv = cyralia.score - currentRival.score;
			hinnerk.cyraliaDiv = currentRival.score - cyralia.score;
		}
		if (cyralia.score > currentRival.score) {
			result ++;
		}
		cyralia.stopFight ();
		currentRival.stopFight ();
		if (cyralia.score > currentRival.score) {
			cyralia.setEndAnim (true);
			currentRival.setEndAnim (false);
		} else {
			cyralia.setEndAnim (false);
			currentRival.setEndAnim (true);
		}
		setCount ++;
		if (setCount == 2) {
			// setPodium is resolved by name here, so renaming it breaks this call.
			InvokeRepeating ("setPodium", 1.5f, 0f);
			SoundFX.playSound ("endApplaus", "SFX");
			SoundFX.playSound ("mildApplause", "SFX");
		} else {
			LeanTween.delayedCall (gameObject, 1.5f, closeSet);
		}
	}

	public void setPodium() {
		UIHolder.SetActive (false);
		// Main is looked up by name and may be absent; the podium is then still built, but no
		// medal is registered.
		Main main = null;
		if (GameObject.Find("Main")) {
			main = GameObject.Find ("Main").GetComponent<Main> ();
		}
		// Rivals are ordered by their own set score, with a tie putting Hein first. hein.score
		// keeps its first-set value because hein is only deactivated afterwards. With result 1,
		// Cyralia stands between them; hein 5 and hinnerk 3 gives Hein, Cyralia, Hinnerk.
		if (result == 0) {
			if (hein.score >= hinnerk.score) {
				gameBase.runningInList.Add ("Hein");
				gameBase.runningInList.Add ("Hinnerk");
			}
			else if (hinnerk.score > hein.score) {
				gameBase.runningInList.Add ("Hinnerk");
				gameBase.runningInList.Add ("Hein");
			}
			gameBase.runningInList.Add ("Cyralia");
			if (main) {
				main.registerMedal ("Volleyball", "BronzeMedal");
			}
		} if (result == 1) {
			string medal = "SilverMedal";
			if (hein.score >= hinnerk.score) {
				gameBase.runningInList.Add ("Hein");
				gameBase.runningInList.Add ("Cyralia");
				gameBase.runningInList.Add ("Hinnerk");
			}
			else if (hinnerk.score > hein.score) {
				gameBase.runningInList.Add ("Hinnerk");
				gameBase.runningInList.Add ("Cyralia");
				gameBase.runningInList.Add ("Hein");
			}
			if (main) {
				main.registerMedal ("Volleyball", medal);
			}
		} if (result == 2) {	
			gameBase.runningInList.Add ("Cyralia");
			if (hein.score >= hinnerk.score) {
				gameBase.runningInList.Add ("Hein");
				gameBase.runningInList.Add ("Hinnerk");
			}
			else if (hinnerk.score > hein.score) {
				gameBase.runningInList.Add ("Hinnerk");
				gameBase.runningInList.Add ("Hein");
			}
			if (main) {
				main.registerMedal ("Volleyball", "GoldMedal");
			}
		}
		gameBase.preparePodium ();
	}

	void closeSet() {
		UIHolder.SetActive (false);
		Pinhole.close (resetSet);
	}

	void resetSet() {
		// Only the player is reset here. The new rival is switched in with its label zeroed, and
		// the camera is recentred on x and y while keeping its depth.
		cyralia.reset ();
		cyralia.rival = hinnerk;
		currentRival.gameObject.SetActive (false);
		currentRival = hinnerk;
		currentRival.gameObject.SetActive (true);
		Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
		rivalResultLabel.setScore (0);
		cyraliaResultLabel.setScore (0);
		LeanTween.delayedCall (gameObject, .5f, openNewSet);
	}

	void openNewSet() {
		cyralia.moveToIdle ();
		currentRival.moveToIdle ();
		ball.setToDefaultPosition ();
		Pinhole.open (null);
		ball.setToDefaultPosition ();
		LeanTween.delayedCall (gameObject, .4f, restart);
	}

	void restart() {
		showUI ();
		UI.showPanel ();
		SoundFX.playSound ("startBeep", "SFX");
		cyralia.moveable = true;
		// moveToIdle, which serves the ball, runs 2.5 s after the start beep.
		LeanTween.delayedCall (gameObject, 2.5f, moveToIdle);
	}
}
