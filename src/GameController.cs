/*
 * Runs the BMX race for Cyralia against two opponents. prepare hands the main camera to
 * CameraBehaviour and sets idle animations, startBMX unfreezes the three riders, and finish
 * computes Cyralia's place from the opponents' finished flags, fills gameBase.runningInList,
 * registers the medal with Main and after 1.5 s swaps to the podium and resets the camera. The
 * code treats opponent01 as Hinnerk and opponent02 as Hein.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using Spine;
using Spine.Unity;

public class GameController : MonoBehaviour {

    public GameBase gameBase;

    public bool started = false;
    public GameObject player;                       //For camerabehaviour-script
    public OpponentBehaviour opponent01;          //For progress of Opponents
    public OpponentBehaviour opponent02;
    public GameObject pistol;
    
    [HideInInspector]
	public List<string> positions = new List<string> ();

    public SkeletonAnimation animCyralia;             //Animations for all characters
    public SkeletonAnimation animHinnerk;
    public SkeletonAnimation animHein;

    private float time;

    public void prepare() {
        // Clears positions; when runningInList was assigned this same list by an earlier finish,
        // it is emptied too.
        positions.Clear();

        UnityEngine.Camera.main.gameObject.AddComponent<CameraBehaviour>();
        // ProCamera2D is disabled while the added CameraBehaviour moves the camera; preparePodium
        // removes that component again.
        UnityEngine.Camera.main.gameObject.GetComponent<ProCamera2D>().enabled = false;
        UnityEngine.Camera.main.transform.position = new Vector3(1.842f, 0.5008969f, -5);

        animCyralia.timeScale = 1f;
        animCyralia.state.SetAnimation(0, "mountainbike_00_idle", true);
        animHein.timeScale = 1f;
        animHein.state.SetAnimation(0, "mountainbike_00_idle", true);
        animHinnerk.timeScale = 1f;
        animHinnerk.state.SetAnimation(0, "mountainbike_00_idle", true);

        CameraDrag.setGameObjectActive(false);
    }


    public void startBMX() {
        started = true;
        // Clearing the constraints lets physics move the riders.
        player.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        opponent01.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        opponent02.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

        //Ton wird abgespielt damit Cyralia in Action kommt && Animation für alle Charakteren wird abgespielt - Reifen drehen sich
        SoundFX.playSound("bikeGravel", "SFX");
        // The spinning animations start only if the button is held at the moment startBMX runs.
        if (Input.GetMouseButton(0)) {
            SoundFX.playSound("bikeTreten", "SFX");
            animCyralia.state.SetAnimation(0, "mountainbike_01_spinning", true);
            animHinnerk.state.SetAnimation(0, "mountainbike_01_spinning", true);
            animHein.state.SetAnimation(0, "mountainbike_01_spinning", true);
        } else {
            SoundFX.playSound("bikeIdle", "SFX");
        }
    }

	public void finish() {
        // Finish ranking: each opponent already flagged finished is ahead of Cyralia.
        int pos = 1;
		if (opponent01.finished)
            pos += 1;

        if (opponent02.finished)
            pos += 1;

        SoundFX.setVolume(0f, "finalApplaus", "SFX");
        SoundFX.playSound("finalApplaus", "SFX");
        SoundFX.fadeToVolume(0.38f, 2, "finalApplaus", "SFX");

        string type;

        // E.g. only opponent01 finished: pos is 2, silver.
        if (pos == 1) {
            type = "GoldMedal";
        } else if (pos == 2) {
            type = "SilverMedal";
        } else type = "BronzeMedal";

        // This assumes positions holds every finisher in order. If Cyralia is second, positions must
        // already have two entries, with Cyralia among them.
        if (opponent01.finished && opponent02.finished)
            gameBase.runningInList = positions;
        // The assignment above shares one list object with positions, not a copy. Here opponent02,
        // Hein, has not finished and goes last after the first two finishers.
        if (opponent01.finished && !opponent02.finished) {
            gameBase.runningInList.Add(positions[0]);
            gameBase.runningInList.Add(positions[1]);
			gameBase.runningInList.Add ("Hein");
        }
        // Mirror case: Hinnerk is still racing and goes last.
        if (!opponent01.finished && opponent02.finished){
            gameBase.runningInList.Add(positions[0]);
            gameBase.runningInList.Add(positions[1]);
			gameBase.runningInList.Add ("Hinnerk");
        }
		// If both opponents are still racing, they are ordered by how far along x they are.
		if (!opponent01.finished && !opponent02.finished) {

            gameBase.runningInList.Add("Cyralia");
            // Cyralia first, then the opponent further right; at equal x the second test matches
            // and Hein goes before Hinnerk.
            if (opponent01.gameObject.transform.position.x > opponent02.gameObject.transform.position.x) {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Hein");
            }
            if (opponent01.gameObject.transform.position.x <= opponent02.gameObject.transform.position.x)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Hinnerk");
            }	

		}
        gameBase.cyraliaPosition = pos;
        // Needs a scene object named Main with a Main component.
        var main = GameObject.Find("Main").GetComponent<Main>();
        main.registerMedal("BMX", type);

        // Called by name after 1.5 s: removes CameraBehaviour, shows the podium, and 0.6 s later
        // unparents the camera and sets it to (0, 0, -10).
        Invoke("preparePodium", 1.5f);

        // pistol is optional; an unassigned reference is skipped.
        if (pistol) {
            pistol.SetActive(false);
        }
	}

    void preparePodium() {
        Destroy(Camera.main.gameObject.GetComponent<CameraBehaviour>());
        gameBase.preparePodium();
        LeanTween.delayedCall(0.6f, resetCamera);
    }

    void resetCamera() {
        Camera.main.transform.parent = null;
        Camera.main.transform.position = new Vector3(0, 0, -10);
    }
}
