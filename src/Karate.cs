using UnityEngine;


/// <summary>
/// Runs two sets, first against hein and then against hinnerk, and counts how many sets Cyralia wins
/// to pick the medal and podium order.
/// </summary>
public class Karate : MonoBehaviour 
{
	public GameBase gameBase;
	public GameObject UIHolder;

	public FighterLabel cyraliaResultLabel;
	public FighterLabel rivalResultLabel;

	public Fighter cyralia;
	public RivalFighter hein;
	public RivalFighter hinnerk;

	public RivalFighter currentRival;
	
	public float gridWidth =2.65f;
	
	private int setCount;
	/// <summary>
	/// Number of sets Cyralia won, 0 to 2; setPodium maps 0, 1 and 2 to bronze, silver and gold.
	/// </summary>
	private int result;

	public bool fightEnable = true;

	private string gameName;
	
	private int heinDiv;
	private int hinnerkDiv;

	void Start ()
	{
		UIHolder.SetActive(false);	
		fightEnable = false;
		currentRival = hein;

		hinnerk.gameObject.SetActive(false);

		cyralia.rival = hein;

		gameName = "Karate";

}
	
	public void showUI()
	{
		cyralia.setStartPosition();
		currentRival.setStartPosition();
	}
	
	public void closeGame()
	{
		UIHolder.SetActive(false);	
	}

		
	public void prepareFight()
	{
		SoundFX.playSound("startBeep", "SFX");
		LeanTween.delayedCall(gameObject, 2.5f, moveToIdle);
	}

	
	/// <summary>
	/// Called 2.5 s after the start beep; only here is fightEnable switched on and the rival's
	/// attack loop started.
	/// </summary>
	public void moveToIdle()
	{
		cyralia.moveToIdle();
		currentRival.moveToIdle();

		fightEnable = true;
		
		currentRival.startAttack();
		
		UIHolder.SetActive(true);	

		
	}

	public void startFight()
	{
		// The camera is frozen for the bout so the fighters' fixed grid positions stay on screen.
		if(Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>())
		{
			Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>().enabled = false;
		}

	}
	
	public void setRivalScore()
	{
		// A set ends when either side reaches 5 points; the end is delayed 0.8 s so the applause
		// and last score label can play first.
		if(currentRival.score == 5)
		{
			fightEnable = false;
			SoundFX.playSound("applause", "SFX"); 
			LeanTween.delayedCall(gameObject, 0.8f, setFinishSet);
		}

		SoundFX.playSound("beep", "SFX"); 

		rivalResultLabel.setScore(currentRival.score);

	
	}
	
	public void setCyraliaScore()
	{
		if(cyralia.score == 5)
		{
			fightEnable = false;
			SoundFX.playSound("applause", "SFX"); 
			LeanTween.delayedCall(gameObject, 0.8f, setFinishSet);
		}

		SoundFX.playSound("beep", "SFX"); 
		// Cyralia's label waits 0.15 s after the beep.
		LeanTween.delayedCall(gameObject, 0.15f, animCyraliaScore);
	}

	void animCyraliaScore()
	{
		cyraliaResultLabel.setScore(cyralia.score);
	}
	
	
	/// <summary>
	/// Both score gaps are stored per rival, for example Cyralia 5 and hein 3 gives heinDiv 2 and
	/// hein.cyraliaDiv -2, so setPodium can rank rivals by how they did.
	/// </summary>
	void setFinishSet()
	{ 	
		fightEnable = false;

		if(currentRival == hein)
		{ 
			heinDiv = cyralia.score-currentRival.score;
			hein.cyraliaDiv = currentRival.score-cyralia.score;
		}
		
		if(currentRival == hinnerk)
		{	
			hinnerkDiv = cyralia.score-currentRival.score;
			hinnerk.cyraliaDiv = currentRival.score-cyralia.score;
		}
	

		// A drawn set is not possible, since each set stops at 5, so the other branch always means
		// the rival won.
		if(cyralia.score > currentRival.score)
		{
			result++;
		}

		cyralia.stopFight();
		currentRival.stopFight();
		
		if(cyralia.score > currentRival.score)
		{
			cyralia.setEndAnim(true);
			currentRival.setEndAnim(false);
		
		}else{
		
			cyralia.setEndAnim(false);
			currentRival.setEndAnim(true);
		}

		setCount++;

		// After the second set the podium follows; otherwise the next set is set up against
		// hinnerk.
		if(setCount == 2)
		{

			InvokeRepeating("setPodium", 1.5f, 0);

			SoundFX.playSound("endApplaus", "SFX"); 
		}else{

			LeanTween.delayedCall(gameObject, 1.5f, closeSet);
		}
		
		
	}

	public void setPodium()
	{
		UIHolder.SetActive(false);

		Main mainObj = GameObject.Find("Main").GetComponent<Main>();
		
		// With no set won Cyralia is last, and the rival with the larger cyraliaDiv, the wider winning
		// margin, is ranked first; a tie puts hein ahead.
		if(result == 0)
		{	
			if(hein.cyraliaDiv >= hinnerk.cyraliaDiv)
			{
				gameBase.runningInList.Add("Hein");
				gameBase.runningInList.Add("Hinnerk");
				
			}else{
				
				gameBase.runningInList.Add("Hinnerk");
				gameBase.runningInList.Add("Hein");
			}
			
			gameBase.runningInList.Add("Cyralia");

			mainObj.registerMedal(gameName, "BronzeMedal");
		}
	
		
		// With one set won Cyralia is always second; the rival with the higher score from their set
		// ranks above him, and a tie favours hein.
		if(result == 1)
		{

			string medal = "SilverMedal";

			if(hein.score >= hinnerk.score)
			{
				gameBase.runningInList.Add("Hein");
				gameBase.runningInList.Add("Cyralia");
				gameBase.runningInList.Add("Hinnerk");
				
			}else if(hinnerk.score > hein.score)
			{
				
				gameBase.runningInList.Add("Hinnerk");
				gameBase.runningInList.Add("Cyralia");
				gameBase.runningInList.Add("Hein");
			}

			mainObj.registerMedal(gameName, medal);
			
		}
		
		if(result == 2)
		{
			
			mainObj.registerMedal(gameName, "GoldMedal");

			gameBase.runningInList.Add("Cyralia");
			
			if(hein.cyraliaDiv >= hinnerk.cyraliaDiv)
			{
				
				gameBase.runningInList.Add("Hein");
				gameBase.runningInList.Add("Hinnerk");
				
			}else{
				
				gameBase.runningInList.Add("Hinnerk");
				gameBase.runningInList.Add("Hein");
			}
			
		}

		
	    gameBase.preparePodium();
		
	}
	
	
	void closeSet() 
	{

		UIHolder.SetActive(false);
		Pinhole.close(resetSet);
		
	}
	
	
	
	/// <summary>
	/// Swaps the active rival to hinnerk while the pinhole is closed, so the change of opponent is
	/// not visible.
	/// </summary>
	void resetSet() 
	{
		cyralia.reset();

		cyralia.rival = hinnerk;
		currentRival.gameObject.SetActive(false);;
		currentRival = hinnerk;
		currentRival.gameObject.SetActive(true);;

		Camera.main.transform.position = new Vector3(0,0, Camera.main.transform.position.z);

		// Both labels are set back to 0 for the new set.
		rivalResultLabel.setScore(0);
		cyraliaResultLabel.setScore(0);
		
		LeanTween.delayedCall(gameObject, 0.5f, openNewSet);

	}
	
	
	void openNewSet()
	{
		Pinhole.open(null);
		LeanTween.delayedCall(gameObject, 0.4f, restart);
	}
	
	
	void restart()
	{
		UI.showPanel();	
		SoundFX.playSound("startBeep", "SFX");
		LeanTween.delayedCall(gameObject, 2.5f, moveToIdle);

	}


}
