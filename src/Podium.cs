/*
 * Shows the end-of-game podium: setPositions places the three characters at podium spots by
 * finishing order, starts their animations, fades in the end buttons and starts the celebration
 * sounds after 0.8 s. closePanel fades the applause and hands hidePanel to Pinhole.close, while
 * replayGame fades it and asks the Main object to replay. hidePanel and replayGame stop the same
 * four GUI sounds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Podium : MonoBehaviour
{

	public List<Transform> positions;
	public GameBase gameBase;
	public GameEndScreenButtons buttons;
	public CharacterFrontal cyralia;
	public CharacterFrontal hein;
	public CharacterFrontal hinnerk;

	public Image sky;


	// Use this for initialization
	void Start ()
	{
		sky.color = ColorTheme.skyColor; // set background color to (first) theme current color
	}

	/// <summary>
	/// Index i is both the finishing place and the index into positions, so positions needs at
	/// least as many entries as the list. Names match case-insensitively, and any other name is
	/// skipped but still uses up its index.
	/// </summary>
	public void setPositions(List<string> runningInList)
	{

		Camera.main.orthographic = false;
		for (int i = 0; i < runningInList.Count; i++) {
			string _name = runningInList [i];
			if (_name.ToLower () == "cyralia") {
				cyralia.transform.position = positions [i].position;
				cyralia.setAnimation (i);

			} else if (_name.ToLower () == "hein") {
				hein.transform.position = positions [i].position;
				hein.setAnimation (i);

			} else if (_name.ToLower () == "hinnerk") {
				hinnerk.transform.position = positions [i].position;
				hinnerk.setAnimation (i);
			}
		}

		buttons.fadeIn ();
		InvokeRepeating ("playSounds", 0.8f, 0);
	}

	public void playSounds ()
	{
		SoundFX.playSound ("tutorialAtmo", "GUISounds");
		SoundFX.playSound ("startFinalApplaus", "GUISounds");
		SoundFX.playSound ("fanfar", "GUISounds");
		InvokeRepeating ("loopAplaus", 2, 0);
	}

	public void loopAplaus ()
	{
		SoundFX.playSound ("loopFinalApplaus", "GUISounds");
	}

	public void stopSounds ()
	{
		// This fades over 0.15 s instead of stopping, and also fades gameApplaus on the SFX
		// channel, which the stopSound calls elsewhere in this class never touch.
		SoundFX.fadeToVolume (0, 0.15f, "loopFinalApplaus", "GUISounds");
		SoundFX.fadeToVolume (0, 0.15f, "gameApplaus", "SFX");	

	}

	public void closePanel ()
	{
		stopSounds ();
		Pinhole.close (hidePanel);
	}

	public void replayGame ()
	{
		CameraDrag.setEnable (false);
		stopSounds ();
		GameObject.Find ("Main").GetComponent<Main> ().replayLastGame ();
	

		SoundFX.stopSound ("tutorialAtmo", "GUISounds");
		SoundFX.stopSound ("startFinalApplaus", "GUISounds");
		SoundFX.stopSound ("loopFinalApplaus", "GUISounds");
		SoundFX.stopSound ("fanfar", "GUISounds");
	}

	void hidePanel ()
	{
		gameObject.SetActive (false);	

		GameObject.Find ("Main").GetComponent<Main> ().resetLevelOverview ();

		SoundFX.stopSound ("tutorialAtmo", "GUISounds");
		SoundFX.stopSound ("startFinalApplaus", "GUISounds");
		SoundFX.stopSound ("loopFinalApplaus", "GUISounds");
		SoundFX.stopSound ("fanfar", "GUISounds");
	}

	void onComplete ()
	{
		if (ContentData.xmlData != null)
			return;

		Pinhole.open (null);
	}
}
