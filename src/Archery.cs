/*
 * Runs an archery round of three shots. The player drags back from a touch point to aim, and
 * releasing inside the aiming window fires the current arrow with a force scaled by drag length.
 * Update passes drag input to rotateShot only while the pointer is down, and OnPointerUp hands off
 * to startShot. Each shot ends in setResult, either with zero points through a collision on this
 * object or through the public call with points. Two rival scores are rolled at Start, and after
 * the third shot the totals decide the medal and the order written into gameBase.runningInList.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Archery : MonoBehaviour, IPointerDownHandler, IPointerUpHandler                     {

	public GameBase gameBase;
	public GameObject center;
	public ArcheryIndicator indicator;
	public Transform shotHolder;
	public Transform button;

	public System.Collections.Generic.List<GameObject> shots;

	public GameObject signHinnerk;
	public GameObject signHein;
	public GameObject signCyralia;
	public CyraliaArchery cyralia;
	public Text labelHinnerk;
	public Text labelHein;
	public Text labelCyralia;

	private ArcheryArrow shot;
	private bool pointerIsDown = false;
	bool touchMoved;
	/// <summary>
	/// Gates pointer input. It is cleared when a release fires a shot, and set again when a shot is
	/// cancelled or the next arrow is readied.
	/// </summary>
	bool shotEanble = true;
	/// <summary>
	/// Lets OnCollisionEnter2D record only one miss per shot; setShot re-arms it.
	/// </summary>
	bool resultEnable = true;
	float distance = 0f;
	Vector3 startPos;
	float scaleFactor;

	int result;
	int resultHinnerk;
	int resultHein;
	int shotCount;
	bool setToPosition;
	bool throwAway;
	public System.Collections.Generic.List<string> runningInList = new System.Collections.Generic.List<string>();
	Vector2 force;
	public System.Collections.Generic.List<float> positions = new System.Collections.Generic.List<float>();
	/// <summary>
	/// An x of -1000 means no drag anchor yet; rotateShot replaces it with the first pointer
	/// position it sees.
	/// </summary>
	Vector3 touchPos = new Vector3(-1000f, -1000f, -1000f);

	void Start () {
		startPos = shotHolder.transform.position;
		// Scales screen pixels to a 1536-pixel-high reference so drag lengths match across
		// screens; on a 768-pixel screen the factor is 2.
		scaleFactor = 1536f/Screen.height;
		signCyralia.SetActive (false);

		// Integer Random.Range excludes the maximum, so Hinnerk gets 2 to 19 and Hein 2 to 20. A
		// clash drops Hein to 1, so the rivals never tie, which the ranking in setResult relies
		// on.
		resultHinnerk = Random.Range (2, 20);
		labelHinnerk.text = resultHinnerk.ToString();
		resultHein = Random.Range (2, 21);
		if (resultHein == resultHinnerk) resultHein = 1;
		labelHein.text = resultHein.ToString();
		setCurrentShot ();
	}

	void setCurrentShot() {
		// Indexes by shotCount, so shots needs at least three entries, and setResult must
		// increment shotCount before resetShot calls this.
		shot = shots[shotCount].GetComponent<ArcheryArrow>();
		shot.prepare ();
		cyralia.resetIdle ();
	}

	void startShot() {
		if (indicator.gameObject.activeSelf) {
			// The scaled drag is clamped to 250..650, giving a horizontal force of 625 to 1625. A
			// 200-pixel drag on a 768-pixel screen scales to 400 and yields 1000. A drag of 1 or
			// less cancels the shot.
			if (distance > 1f) {
				float dist = distance * scaleFactor;
				if (dist > 650f) {
					dist = 650f;
				}
				if (dist < 250f) {
					dist = 250f;
				}
				force = new Vector2 (dist * 2.5f, 0);
				cyralia.setShot ();
				setShot ();
				touchPos = new Vector3(-1000f, -1000f, -1000f);
			} else {
				cyralia.resetIdle ();
				shotEanble = true;
				setToPosition = false;
			}
		} else {
			cyralia.resetIdle ();
			shotEanble = true;
			setToPosition = false;
		}
		distance = 0f;
	}

	void setShot() {
		resultEnable = true;
		shot.startShot (force);
		SoundFX.playSound ("throw", "SFX");
	}

	/// <summary>
	/// The aim comes from the vector pointing from the current pointer back to the anchor, shifted
	/// by 90 degrees into 0..360. Pulling straight left gives 0 degrees, then 270, which is inside
	/// the 260..315 window. Pulling left and slightly up gives about -20, then 250, which disarms
	/// the aim. Angles above 315 leave the state unchanged.
	/// </summary>
	void rotateShot() {
		if (touchPos.x < -100f) {
			touchPos = Input.mousePosition;
		}
		Vector3 dir = touchPos - Input.mousePosition;
		float angle = Mathf.Atan2 (dir.y, dir.x) * Mathf.Rad2Deg;
		Quaternion rota = Quaternion.Euler (0, 0, angle);
		distance = Vector3.Distance (Input.mousePosition, touchPos);
		float correctedAngle = angle - 90f;
		if (correctedAngle < 0f) {
			correctedAngle += 360;
		}
		if (correctedAngle <= 315f && correctedAngle >= 260f) {
			cyralia.rotateBody (rota, distance * scaleFactor/2f);
			shot.moveShot (rota);
			if (!setToPosition) {
				setToPosition = true;
				cyralia.prepareShot ();
				indicator.showIndicator ();
				throwAway = true;
			}
		} else if (correctedAngle < 260f && setToPosition) {
			setToPosition = false;
			cyralia.resetIdle ();
			indicator.hideIndicator ();
			throwAway = false;
		}
		indicator.setIndicator (rota, distance * scaleFactor/2f);
	}

	public void OnPointerDown (PointerEventData eventData)
	{
		if (shotEanble) {
			touchPos = new Vector3 (-1000f, -1000f, -1000f);
			touchMoved = false;
			pointerIsDown = true;
			distance = 0f;
			Vector3 pos = Camera.main.WorldToScreenPoint (shot.transform.position);
			cyralia.prepareShot ();
		}
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		if (shotEanble) {
			pointerIsDown = false;
			shotEanble = false;
			if (throwAway) {
				// Runs before the indicator is deactivated, because startShot reads the
				// indicator's activeSelf to tell whether the shot is armed.
				startShot ();
				indicator.gameObject.SetActive (false);
			} else {
				shotEanble = true;
			}
		}
	}

	void Update () {
		if (pointerIsDown) {
			rotateShot();
		}
	}

	void OnCollisionEnter2D (Collision2D coll) {
		if (resultEnable) {
			shot.stopShot ();
			resultEnable = false;
			setResult (0);
			SoundFX.playSound ("falling", "SFX");
		}
	}

	void resetShot() {
		setCurrentShot ();
		shotEanble = true;
		setToPosition = false;
	}

	public void setResult(int points) {
		shotCount++;
		result += points;
		shot.enable = false;
		if (points > 0) {
			SoundFX.playSound ("applaus", "SFX");
		} else {
			SoundFX.playSound ("failed", "SFX");
		}
		labelCyralia.text = result.ToString ();
		signCyralia.SetActive (true);
		if (shotCount == 3) {
			SoundFX.setVolume (0f, "finalApplaus", "SFX");
			SoundFX.playSound ("finalApplaus", "SFX");
			SoundFX.fadeToVolume (0.38f, 2f, "finalApplaus", "SFX");
		}
		if (shotCount < 3) {
			// Invoke finds methods by name, so renaming resetShot or preparePodium breaks these
			// delayed calls.
			Invoke ("resetShot", 1f);
		} else {
			string medal = "BronzeMedal";
			// The four conditions are mutually exclusive and cover every case, so exactly one
			// block sets the medal and the order, with ties going to Cyralia. For example, 12
			// points against Hein 15 and Hinnerk 9 adds Hein, Cyralia, Hinnerk with silver.
			if (result >= resultHein && result >= resultHinnerk) {
				medal = "GoldMedal";
				gameBase.runningInList.Add ("Cyralia");
				if (resultHein >= resultHinnerk) {
					gameBase.runningInList.Add ("Hein");
					gameBase.runningInList.Add ("Hinnerk");
				}
				else if (resultHinnerk > resultHein) {
					gameBase.runningInList.Add ("Hinnerk");
					gameBase.runningInList.Add ("Hein");
				}
				gameBase.cyraliaPosition = 1;
			} 
			if (result < resultHein && result >= resultHinnerk) {
				medal = "SilverMedal";
				gameBase.runningInList.Add ("Hein");
				gameBase.runningInList.Add ("Cyralia");
				gameBase.runningInList.Add ("Hinnerk");
				gameBase.cyraliaPosition = 2;
			}
			if (result >= resultHein && result < resultHinnerk) {
				medal = "SilverMedal";
				gameBase.runningInList.Add ("Hinnerk");
				gameBase.runningInList.Add ("Cyralia");
				gameBase.runningInList.Add ("Hein");
				gameBase.cyraliaPosition = 2;
			}
			if (result < resultHein && result < resultHinnerk) {
				medal = "BronzeMedal";
				if (resultHein >= resultHinnerk) {
					gameBase.runningInList.Add ("Hein");
					gameBase.runningInList.Add ("Hinnerk");
				}
				else if (resultHinnerk > resultHein) {
					gameBase.runningInList.Add ("Hinnerk");
					gameBase.runningInList.Add ("Hein");
				}
				gameBase.runningInList.Add ("Cyralia");
				gameBase.cyraliaPosition = 3;
			}
			Main main = GameObject.Find ("Main").GetComponent<Main> ();
			main.registerMedal ("Archery", medal);
			Invoke ("preparePodium", 1.5f);
		}
	}

	void preparePodium() {
		gameBase.preparePodium ();
	}
}
