/*
 * Runs a three-attempt shot-put round against two rival marks. Pressing and dragging aims the shot
 * relative to the indicator, and releasing in the armed direction throws it after 1.16 s. Each
 * landing counts once and updates the best mark. After the third attempt, the round ranks Cyralia
 * against the two rivals and passes the names to gameBase, longest first. Distances are in world
 * units and shown as metres times 1.5.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShotPut : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public GameBase gameBase;
	public ShotPutIndicator indicator;
	public Transform shotHolder;
	public Transform button;
	public List<GameObject> shots;
	public GameObject signHinnerk;
	public GameObject signHein;
	public GameObject signCyralia;
	public CyraliaShotPut cyralia;
	public Text labelHinnerk;
	public Text labelHein;
	public Text labelCyralia;

	Shot shot;
	bool pointerIsDown;
	float distance;
	float result;
	Vector3 startPos;
	float scaleFactor;
	bool shotEanble = true;
	float xPosHinnerk;
	float xPosHein;
	float xPosCyralia = -1f;
	int shotCount;
	bool resultEnable = true;
	bool setToPosition;
	bool throwAway;
	Vector2 force;
	public List<string> runningInList = new List<string>();
	public List<float> positions = new List<float>();

	void Start () {

		startPos = shotHolder.transform.position;
		// Normalises pixel distances to a 1536-pixel-high screen; for example, a 768-pixel screen
		// gives 2.
		scaleFactor = 1536f / Screen.height;
		signCyralia.SetActive(false);

		xPosHinnerk = Random.Range(5f, 13.5f);
		signHinnerk.transform.localPosition = new Vector3(startPos.x + xPosHinnerk, signHinnerk.transform.localPosition.y, signHinnerk.transform.localPosition.z);
		// Example: 10 units gives the label "15.0m".
		labelHinnerk.text = (xPosHinnerk * 1.5f).ToString("F1") + "m";

		xPosHein = Random.Range(5f, 13.5f);

		// Pushes Hein a full unit away when within 0.5 of Hinnerk; for example, Hinnerk 8 and Hein
		// 8.3 becomes 9.
		if(xPosHein >= xPosHinnerk && xPosHein <= xPosHinnerk + 0.5f){

			xPosHein = xPosHinnerk + 1f;

		} 

		if(xPosHein <= xPosHinnerk && xPosHein >= xPosHinnerk - 0.5f){

			xPosHein = xPosHinnerk - 1f;
			
		} 

		signHein.transform.localPosition = new Vector3(startPos.x + xPosHein, signHein.transform.localPosition.y, signHein.transform.localPosition.z);
		labelHein.text = (xPosHein * 1.5f).ToString("F1") + "m";

		setCurrentShot();
		
	}

	void setCurrentShot(){

		// Needs at least three entries in shots, because shotCount is 0 to 2 when this runs.
		shot = shots[shotCount].GetComponent<Shot>();
		shot.prepare();
		shot.transform.localPosition = startPos;

		cyralia.resetIdle();

	}

	void startShot(){

		float dist = distance * scaleFactor;

		if(dist > 650){

			dist = 650;

		}

		// Capped at 650, the force peaks at 1215.5. AddRelativeForce applies it along the shot's
		// aimed rotation.
		force = new Vector2(dist * 1.87f, 0f);
		
		cyralia.setShot();
		// Invoke calls by method name, so renaming setShot breaks the throw without a compile
		// error.
		Invoke("setShot", 1.16f);

	}

	void setShot(){

		resultEnable = true;
		shot.startShot(force);
		SoundFX.playSound("throw", "SFX");

	}

	void rotateShot(){

		Vector3 directionVector = Camera.main.WorldToScreenPoint(indicator.transform.position);
		// The vector points from the pointer to the indicator, so dragging away from it sets the
		// aim.
		Vector3 directionToTarget = directionVector - Input.mousePosition;
		
		float angle = Mathf.Atan2(directionToTarget.y, directionToTarget.x) * Mathf.Rad2Deg;
		
		Quaternion desiredRotation = Quaternion.Euler(0, 0, angle);
		shot.transform.rotation = desiredRotation;
		
		distance = Vector3.Distance(Input.mousePosition, directionVector);

		indicator.setIndicator(desiredRotation, distance * scaleFactor / 2f);

		float rota = angle - 90f;

		if(rota < 0){

			rota = rota + 360f;

		}

		// Example: a pointer directly left of the indicator gives angle 0 and rota 270, which arms
		// the throw. A pointer directly right gives 180 and rota 90, which disarms it.
		if(rota < 365 && rota > 214){

			if(!setToPosition){

				setToPosition = true;

				cyralia.prepareShot();
				indicator.showIndicator();
				throwAway = true;

			}

		} else {

			if(setToPosition){

				setToPosition = false;

				cyralia.resetIdle();
				indicator.hideIndicator();
				throwAway = false;

			}

		}

	}

	public void OnPointerDown(PointerEventData eventData) {

		if(shotEanble){
		
			pointerIsDown = true;

			Vector3 screenPos = Camera.main.WorldToScreenPoint(shot.transform.position);

			cyralia.prepareShot();

		}

	}

	public void OnPointerUp(PointerEventData eventData) {

		if(shotEanble){

			pointerIsDown = false;
			shotEanble = false;

			// Releasing while not armed re-enables input so the player can drag again.
			if(throwAway){

				startShot();
				indicator.gameObject.SetActive(false);

			} else {

				shotEanble = true;

			}

		}

	}

	void Update () {

		if(pointerIsDown){

			rotateShot();

		}

	}

	void OnCollisionEnter2D(Collision2D coll) {

		// resultEnable keeps bounces from scoring twice; setShot re-arms it for the next throw.
		if(resultEnable){

			shot.stopShot();
			resultEnable = false;

			float result1 = coll.transform.position.x - startPos.x;
			result = coll.transform.localPosition.x - startPos.x;

			setResult();

			SoundFX.playSound("falling", "SFX");

		}

	}

	void resetShot(){

		setCurrentShot();

		shotEanble = true;
		setToPosition = false;

	}

	void setResult(){

		shotCount++;

		if(result >= xPosHein && result >= xPosHinnerk){

			SoundFX.playSound("applaus", "SFX");

		} else {

			SoundFX.playSound("failed", "SFX");

		}
	
		// Keeps the best attempt; the -1 start lets the first result replace it.
		if(result > xPosCyralia){

			xPosCyralia = result;

		}

		signCyralia.transform.localPosition = new Vector3(startPos.x + xPosCyralia, signCyralia.transform.localPosition.y, signCyralia.transform.localPosition.z);
		labelCyralia.text = (xPosCyralia * 1.5f).ToString("F1") + "m";

		signCyralia.SetActive(true);

		// The final applause fades in from silence to 0.38 over 2 s.
		if(shotCount == 2){

			SoundFX.setVolume(0, "finalApplaus", "SFX");
			SoundFX.playSound("finalApplaus", "SFX");
			SoundFX.fadeToVolume(0.38f, 2f, "finalApplaus", "SFX");

		}

		if(shotCount < 3){

			Invoke("resetShot", 1f);

		} else {

			positions.Add(xPosCyralia);
			positions.Add(xPosHein);
			positions.Add(xPosHinnerk);
			// Sorted ascending, so index 2 is the longest. Cyralia's place is 3 - i, for example 1
			// for the longest throw.
			positions.Sort();

			for(int i = 0; i < positions.Count; i++){

				float pos = positions[i];

				if(pos == xPosCyralia){

					gameBase.cyraliaPosition = (3 - i);

					runningInList.Add("Cyralia");

				}

				if(pos == xPosHein){
					
					runningInList.Add("Hein");
					
				}

				if(pos == xPosHinnerk){
					
					runningInList.Add("Hinnerk");
					
				}

			}

			// Walking backwards hands names to gameBase from longest to shortest.
			for(int i = runningInList.Count - 1; i >= 0; i--){

				gameBase.addRunningInItem(runningInList[i]);

			}

		}

	}

}
