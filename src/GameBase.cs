/*
 * Runs one event from start screen to podium, acting only on the event components that are
 * assigned and branching on gameName. The start screen, or a replay, calls prepareScene and then
 * setToPreparePosition, which schedules prepareGame and startGame. startGame sets gameEnable, and
 * from then on Update turns input into movement for the runners or the kayak. Finishers reported
 * through addRunningInItem fill runningInList; once three have arrived a medal is registered and
 * preparePodium closes the pinhole into setPodium, which reopens it onto the podium. runningInList
 * is shared, and the event components can also fill it themselves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameBase : MonoBehaviour 
{

	public Kayak kayak;
	public Fencing fencing;
	public Pong pong;
	public HighDiving highDiving;
	public Volleyball volleyball; 
	public Tennis tennis;
	
	/// <summary>
	/// Unassigned event fields stay null, and each method below acts only on the ones that are set.
	/// </summary>
	public GameController bmx;
	public KanuBehaviour kanu;
	public HammerwurfBehaviour diskus;
	public TrampolinBehaviour trampolin;
	public PointBehaviour sportgym;
	public Weitsprung longjump;
	public Basketball basketball;

	public Karate karate;

	/// <summary>
	/// gameName selects the camera setup, the input branch in Update and the key passed to
	/// registerMedal.
	/// </summary>
	public string gameName; 

	public Pistol pistol;
	public Character cyralia;
	public Character hein;
	public Character hinnerk;
	public List<Character> rivals;

	public Podium podium;
	
	public GameObject scene;
	public GameStartScreen gameStartScreen;

	public RaceResultPanel raceResultPanel;
	public RideResultPanel rideResultPanel;

	[HideInInspector]
	public int chrashCount;
	[HideInInspector]
	public int cyraliaPosition;
	[HideInInspector]
	public bool mouseIsDown;
	
	/// <summary>
	/// Set by startGame and cleared when the medal is decided; Update reads input and moves racers
	/// only while it is true.
	/// </summary>
	private bool gameEnable;
	private bool move;

	[HideInInspector]
	public bool stopClick;
	
	[HideInInspector]
	public List<string> runningInList = new List<string>();



	void Start () 
	{ 

		transform.position = new Vector3(0f, 0f, 0f);

		// Centres the camera on x and y but keeps its depth.
		Camera.main.transform.position = new Vector3(0f, 0f, Camera.main.transform.position.z);

		// With Main.replayGame the start screen is skipped: the scene is prepared at once and
		// setToPreparePosition runs after one second.
		if(!Main.replayGame)
		{

			scene.SetActive(false);

		}else{
			
			gameStartScreen.gameObject.SetActive(false);
			prepareScene();
			InvokeRepeating("setToPreparePosition", 1, 0);
		}

		podium.gameObject.SetActive(false);

		if(	gameName == "Kayak" ||
			gameName == "HighDiving" ||
			gameName == "Fencing" || 
			gameName == "PingPong" || 
			gameName == "Volleyball" || 
			gameName == "Tennis" || 
			gameName == "Karate")
		
		{

			Camera.main.orthographic = true;
			Camera.main.orthographicSize = 7.68f;
		}

		// Checked after the name list, so these components set the orthographic size to 5.
		if(kanu || diskus || sportgym || longjump)
		{
			Camera.main.orthographic = true;
			Camera.main.orthographicSize = 5f;
		}

		if(trampolin)
		{
			// Trampolin only changes the field of view and leaves the projection as it is.
			Camera.main.fieldOfView = 53.5f;
		}
	
	}


	public void ativateGame()
	{
		gameStartScreen.setStartbutton(true);
	}


	public void deativateGame()
	{
		
		if(pistol)
		{
			Destroy(pistol.gameObject);
		}

		if(fencing)
		{
			fencing.closeGame();
		}

		if(karate)
		{
			karate.closeGame();
		}

		if(pong)
		{
			pong.closeGame();
		}

		
		if(tennis)
		{
			tennis.closeGame();
		}
		
		if(volleyball)
		{
			volleyball.closeGame();
		}

		if(highDiving)
		{
			highDiving.closeGame();
		}

		// Only when a CameraBehaviour is on the main camera is it removed and the drag camera
		// reactivated.
		if(bmx && Camera.main.GetComponent<CameraBehaviour>())
		{
			Destroy(Camera.main.GetComponent<CameraBehaviour>());	
			CameraDrag.setGameObjectActive(true);
		}


		gameStartScreen.setStartbutton(false);
		
		// Both loops fade to silence over 0.15 s.
		SoundFX.fadeToVolume(0f, 0.15f, "atmo", "SFX");
		SoundFX.fadeToVolume(0f, 0.15f, "gameApplaus", "SFX");

	}
	
	
	
	public void prepareScene()
	{
		scene.SetActive(true);
		
		if(bmx)
		{
			bmx.prepare();
		}

		if(longjump)
		{
			longjump.prepare();
		}

		if(kanu)
		{
			kanu.prepare();
		}
		

		if(basketball)
		{
			basketball.prepare();
		}


		// Every event except ShotPut starts the applause loop here.
		if(gameName != "ShotPut")
		{
			SoundFX.playSound("gameApplaus", "SFX");
		}
		
		
		
	}
	
	
	
	public void setToPreparePosition()
	{
	
		// From here on the start screen no longer exists.
		Destroy(gameStartScreen.gameObject);

		if(pistol)
		{
			pistol.moveIn();
		}
		
		if(highDiving)
		{
			highDiving.startDive();
		}

		if(kayak)
		{
			kayak.showResultPanel();
		}
		
		if(fencing)
		{
			fencing.showUI();
			// Duel events prepare fighters after 0.5 s and start play after 1 s, so prepareGame
			// always precedes startGame.
			LeanTween.delayedCall(gameObject, 0.5f, prepareGame); 
			LeanTween.delayedCall(gameObject, 1f, startGame);
		}

		if(karate)
		{
			karate.showUI();
			LeanTween.delayedCall(gameObject, 0.5f, prepareGame); 
			LeanTween.delayedCall(gameObject, 1f, startGame);
		}

		if(pong)
		{
			pong.showUI();
			LeanTween.delayedCall(gameObject, 0.5f, prepareGame); 
			LeanTween.delayedCall(gameObject, 1f, startGame);
		}
		
		if(tennis)
		{
			tennis.showUI();
			LeanTween.delayedCall(gameObject, 0.5f, prepareGame); 
			LeanTween.delayedCall(gameObject, 1f, startGame);
		}

		if(volleyball)
		{
			volleyball.showUI();
			LeanTween.delayedCall(gameObject, 0.5f, prepareGame); 
			LeanTween.delayedCall(gameObject, 1f, startGame);
		}

		if(trampolin)
		{
			trampolin.prepare();
			// Trampolin skips prepareGame and starts after 0.5 s.
			LeanTween.delayedCall(gameObject, 0.5f, startGame);
		}

		if(sportgym)
		{
			sportgym.prepare();
		}
		
		UI.showPanel();	
	}
	
	
	/// <summary>
	/// Adds a finisher to the order; once three have finished the medal is taken from cyraliaPosition
	/// and the podium follows.
	/// </summary>
	public void addRunningInItem(string itemName)
	{
		

		if(raceResultPanel)
		{
			// Each finisher's end time is stamped before the count check.
			raceResultPanel.setEndTime(itemName);
			
		}
	

		runningInList.Add(itemName);

		if(runningInList.Count >= 3)
		{

			// If cyraliaPosition is not 1 to 3 no medal name is set.
			string trophe = string.Empty;

			if(cyraliaPosition == 1)
			{
				trophe = "GoldMedal";
			}
			
			if(cyraliaPosition == 2)
			{
				trophe = "SilverMedal";
			}

			if(cyraliaPosition == 3)
			{
				trophe = "BronzeMedal";
			}

			if(GameObject.Find("Main"))
			{
				GameObject.Find("Main").GetComponent<Main>().registerMedal(gameName, trophe);
			}
		


			gameEnable = false;
			

			
			// A race panel lengthens the wait before the podium from 1.5 s to 5.5 s.
			float delay = 1.5f;

			if(raceResultPanel)
			{
				delay = 5.5f;
			}
			Invoke("preparePodium", delay);
			
		}
		

		// In Ride, once the three have finished, the list is rebuilt from panel results, with lower
		// being better; Cyralia above both rivals is bronze, at or below both is gold.
		if(gameName == "Ride" && runningInList.Count >= 3)
		{
			runningInList = new List<string>();

			
			string trophe = string.Empty;
			
			// The four conditions cover every combination of results, so exactly one order is
			// built; for example Cyralia 12, Hein 10, Hinnerk 15 gives silver and Hein, Cyralia,
			// Hinnerk.
			if(rideResultPanel.resultCyralia > rideResultPanel.resultHein && rideResultPanel.resultCyralia <= rideResultPanel.resultHinnerk)
			{
				trophe = "SilverMedal";

				runningInList.Add("Hein");
				runningInList.Add("Cyralia");
				runningInList.Add("Hinnerk");

			}

			if(rideResultPanel.resultCyralia > rideResultPanel.resultHinnerk && rideResultPanel.resultCyralia <= rideResultPanel.resultHein)
			{
				trophe = "SilverMedal";

				runningInList.Add("Hinnerk");
				runningInList.Add("Cyralia");
				runningInList.Add("Hein");

			}

			// For example Cyralia 20, Hein 10, Hinnerk 15 gives bronze and Hein, Hinnerk, Cyralia.
			if(rideResultPanel.resultCyralia > rideResultPanel.resultHinnerk && rideResultPanel.resultCyralia > rideResultPanel.resultHein)
			{
				trophe = "BronzeMedal";

				// Rivals with equal results put Hinnerk ahead of Hein.
				if(rideResultPanel.resultHein < rideResultPanel.resultHinnerk)
				{
					runningInList.Add("Hein");
					runningInList.Add("Hinnerk");
				
				}else{

					runningInList.Add("Hinnerk");
					runningInList.Add("Hein");

				}

				runningInList.Add("Cyralia");

			}


			// For example Cyralia 10, Hein 10, Hinnerk 15 gives gold, then Hein before Hinnerk.
			if(rideResultPanel.resultCyralia <= rideResultPanel.resultHinnerk && rideResultPanel.resultCyralia <= rideResultPanel.resultHein)
			{
				trophe = "GoldMedal";
				runningInList.Add("Cyralia");

				if(rideResultPanel.resultHein < rideResultPanel.resultHinnerk)
				{
					runningInList.Add("Hein");
					runningInList.Add("Hinnerk");
				
				}else{

					runningInList.Add("Hinnerk");
					runningInList.Add("Hein");

				}
				


			}
			
			// Main is found by name; without a GameObject called Main no medal is registered.
			if(GameObject.Find("Main"))
			{
				GameObject.Find("Main").GetComponent<Main>().registerMedal(gameName, trophe);
			}
		


			gameEnable = false;
	
			InvokeRepeating("preparePodium", 1.5f, 0);

		}
		
			
	}

	public void setCrashCount()
	{
		// Keeps a running total and passes it to the ride panel when one is assigned.
		chrashCount++;
		
		if(rideResultPanel)
		{
			rideResultPanel.countCrashes(chrashCount);
		}
	}

	public void preparePodium()
	{
		if(raceResultPanel)
		{
			raceResultPanel.hideDisplays();
		}

		if(rideResultPanel)
		{
			rideResultPanel.hideDisplays();
		}




		// setPodium is passed to Pinhole.close as its continuation instead of being called here.
		Pinhole.close(setPodium);

		SoundFX.stopSound("atmo", "SFX");
	}

	void setPodium()
	{

		Debug.Log("SetPodium");

		if(bmx)
		{
			// BMX puts the camera back at the origin at depth -10.
			Camera.main.transform.position = new Vector3(0f, 0f, -10f);

			CameraDrag.setGameObjectActive(true);

		}

		if(kanu || diskus || sportgym || longjump || basketball || bmx){
			// These events are returned to an orthographic size of 7.68.
			Camera.main.orthographicSize = 7.68f;
		}
		
		
		// The podium sits 10 units in front of the camera wherever it stopped; trampolin overrides
		// this with the origin.
		podium.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 10); 

		if(trampolin)
		{
			podium.transform.position = new Vector3(0f, 0f, 0f);
		}


		podium.gameObject.SetActive(true);
		
		// runningInList must hold the final order by now, as setPositions receives it directly.
		podium.setPositions(runningInList);
		
		scene.SetActive(false);
		
		// The pinhole reopens 0.4 s after the podium replaces the scene.
		InvokeRepeating("showPodium", 0.4f, 0);
	}
		
	void showPodium()
	{
		Pinhole.open(null);
	}

	
	
	public void prepareGame(){
		
		if(cyralia)
		{
			cyralia.prepare();
		}

		if(hein)
		{
			hein.prepare();
		}
		
		if(hinnerk)
		{
			hinnerk.prepare();
		}
		
		if(fencing)
		{
			fencing.prepareFight();
		}

		if(karate)
		{
			karate.prepareFight();
		}

		if(pong)
		{
			pong.prepareFight();
		}
		
		if(tennis)
		{
			tennis.prepareFight();
		}

		if(volleyball)
		{
			volleyball.prepareFight();
		}
	}
	
	
	
	public void startGame(){

		gameEnable = true;

		// Hurdle and Ride move Cyralia automatically; in tap events she starts only on the first
		// input in Update.
		if(gameName == "Hurdle" || gameName == "Ride")
		{
			cyralia.autoMove();
		}

		if(kayak)
		{
			kayak.startMove();
		}

		if(hein)
		{
			hein.autoMove();
		}
		
		if(hinnerk)
		{
			hinnerk.autoMove();
		}

		if(fencing)
		{
			fencing.startFight();
		}
		
		if(karate)
		{
			karate.startFight();
		}

		
		if(pong)
		{
			pong.startFight();
		}
		
		if(tennis)
		{
			tennis.startFight();
		}

		if(volleyball)
		{
			volleyball.startFight();
		}
		
		if(bmx)
		{
			bmx.startBMX();
		}

		if(kanu)
		{
			kanu.startGame();
		}
		
		
		if(raceResultPanel)
		{
			raceResultPanel.setStartTime();
		}

		if(rideResultPanel)
		{
			rideResultPanel.fadeInResults();
		}


	}

	IEnumerator setStopClick()
	{

		// stopClick is set after the end of the current frame and 200 more frames.
		yield return new WaitForEndOfFrame();
	
		int i;
		
		for (i = 0; i < 200; i++) 
		{
			yield return null;
		}
		
		stopClick = true; 


	}
	
	
	void Update () 
	{
		
		if(gameEnable)
		{
			
			// Tap events use cyralia, hein and hinnerk without null checks, so all three must be
			// assigned.
			if(gameName == "Dash" || gameName == "Swim" || gameName == "Bike")
			{
				
				// Builds on devices read touches while the editor reads the mouse; both set
				// mouseIsDown and feed Cyralia's speed.
				if(!Application.isEditor)
				{
					
					if (Input.touchCount > 0)
					{
						foreach (Touch touch in Input.touches)
						{
								if(touch.phase == TouchPhase.Began)
								{
									
									move = true;
									
									if(!cyralia.hasStarted)
									{
										cyralia.startMove();
									}
									
									mouseIsDown = true;
									cyralia.setSpeed();
								}
								
								
								if(touch.phase == TouchPhase.Ended)
								{
									mouseIsDown = false;
									
									cyralia.setLastClickTime();
								}
						}	
					}
					
				}else{
					
					if(Input.GetMouseButtonDown(0))
					{
						
						move = true;

							if(!cyralia.hasStarted)
							{
								cyralia.startMove();
							}
							
							mouseIsDown = true;
							cyralia.setSpeed();
					}
					
				
					if(Input.GetMouseButtonUp(0))
					{
						mouseIsDown = false;
						
						cyralia.setLastClickTime();
						
					}
				}

				
				// Runs every frame whether or not there was input this frame.
				cyralia.decelerate(); 
				cyralia.setPosition();
			
				
				
				if(cyralia.enableToMove)
				{
					cyralia.move();
				}
				
				if(hein.enableToMove)
				{
					hein.move();
				}
				
				if(hinnerk.enableToMove)
				{
					hinnerk.move();
				}
				
				
			} 
			else if(gameName == "Hurdle" || gameName == "Ride")
			{
				
				cyralia.setPosition();
				
				
				if(cyralia && !cyralia.finished)
				{
					cyralia.move();
				}
				
				if(hein && !hein.finished)
				{
					hein.move();
				}
				
				if(hinnerk && !hinnerk.finished)
				{
					hinnerk.move();
				}
				
				
				// A click only jumps while Cyralia's collider is enabled.
				if (Input.GetMouseButtonDown(0) && cyralia.coll.enabled)
				{
					cyralia.jumpOverHundle();
				}
				
				
			}else if(gameName == "Kayak" && !kayak.finished)
			{

				// The kayak gets the press state each frame until it finishes.
				if(Input.GetMouseButtonDown(0)){

					kayak.setMouseOffset();
					mouseIsDown = true;
				}
				
				if(Input.GetMouseButtonUp(0))
				{
					mouseIsDown = false;
				}

				if(!kayak.finished)
				{
					kayak.move(mouseIsDown);
				}
			}
		}


		// Runs while the game is stopped too, so the camera keeps following once Cyralia has
		// finished.
		if(gameName == "Bike" && cyralia.finished)
		{
			cyralia.syncCamera();
		}
		
	}
	
}
