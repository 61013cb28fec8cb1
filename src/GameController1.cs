/*
 * Starts the race by setting the rigidbody constraints of the player and both opponents to None.
 * At the finish it turns the finish order into a placing, a medal and an ordered name list on
 * gameBase, then hands over to the podium. prepare adds the race camera component and disables the
 * existing 2D camera component before the race. finish reads positions, so the finishers must
 * already be appended to it. After 1.5 s it runs preparePodium, which schedules resetCamera
 * another 0.5 s later.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController1 : MonoBehaviour {

	public GameBase gameBase;

	public bool started;

	public GameObject player;
	public OpponentBehaviour opponent01;
	public OpponentBehaviour opponent02;

	[HideInInspector]
	public List<string> positions = new List<string>();

	private float time;

	// Use this for initialization
	void Start () {
		positions.Clear();

		Camera.main.orthographic = true;
		Camera.main.orthographicSize = 5.0f;
	}

	public void prepare()
	{
		Camera.main.gameObject.AddComponent<CameraBehaviour>();

		Camera.main.gameObject.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
	}

	public void startBMX()
	{
		started = true;

		player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
		opponent01.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
		opponent02.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
	}

	public void finish()
	{
		// The player's place is one plus the number of opponents already finished. For example, if
		// only opponent01 is done, the place is 2 and the medal is SilverMedal.
		int place = 1;

		if (opponent01.finished == true)
		{
			place += 1;
		}

		if (opponent02.finished == true)
		{
			place += 1;
		}

		//bmx-track-end-sound
		SoundFX.setVolume(0.0f, "finalApplaus", "SFX");
		SoundFX.playSound("finalApplaus", "SFX");
		SoundFX.fadeToVolume(0.38f, 2.0f, "finalApplaus", "SFX");

		string medalS = "";

		if (place == 1)
		{
			medalS = "GoldMedal";
		}
		else if (place == 2)
		{
			medalS = "SilverMedal";
		}
		else
		{
			medalS = "BronzeMedal";
		}

		// With both opponents done, the positions list object itself is handed to gameBase.
		// Otherwise names are appended, and with one opponent still riding, the first two
		// positions entries must exist.
		if (opponent01.finished == true && opponent02.finished == true)
		{
			gameBase.runningInList = positions;
		}

		if (opponent01.finished == true && opponent02.finished == false)
		{
			gameBase.runningInList.Add(positions[0]);
			gameBase.runningInList.Add(positions[1]);
			gameBase.runningInList.Add("Hein");
		}

		if (opponent01.finished == false && opponent02.finished == true)
		{
			gameBase.runningInList.Add(positions[0]);
			gameBase.runningInList.Add(positions[1]);
			gameBase.runningInList.Add("Hinnerk");
		}

		if (opponent01.finished == false && opponent02.finished == false)
		{
			gameBase.runningInList.Add("Cyralia");

			// Unfinished opponents are ranked by x, with the one further right first; if both have
			// equal x, neither name is added.
			if (opponent01.gameObject.transform.position.x > opponent02.gameObject.transform.position.x)
			{
				gameBase.runningInList.Add("Hinnerk");
				gameBase.runningInList.Add("Hein");
			}

			if (opponent01.gameObject.transform.position.x < opponent02.gameObject.transform.position.x)
			{
				gameBase.runningInList.Add("Hein");
				gameBase.runningInList.Add("Hinnerk");
			}
		}

		gameBase.cyraliaPosition = place;

		Main main = GameObject.Find("Main").GetComponent<Main>();
		main.registerMedal("BMX", medalS);

		Invoke("preparePodium", 1.5f);

		Debug.Log("Finished: " + place);
	}

	void preparePodium()
	{
		Destroy(Camera.main.gameObject.GetComponent<CameraBehaviour>());
		gameBase.preparePodium();
		LeanTween.delayedCall(0.5f, resetCamera);
	}

	void resetCamera()
	{
		Camera.main.transform.parent = null;
		Camera.main.orthographic = false;
	}
}
