/*
 * Start screen panel that centres on the camera when shown and asks Main for a blend transition to
 * the level overview.
 */
using UnityEngine;

using UnityEngine.UI;

public class Startpage : MonoBehaviour {

	public Main main;
	public StartPageButton startButton;
	
	public Text title;

	// Use this for initialization
	public void Awake () {
	
		main = GameObject.Find("Main").GetComponent<Main>();
	
	}
	
	public void openLevelOverview(){
		main.closeBlend("levelOverview");
	}
	
	private void onCloseBlend(){
		main.openLevelOverview();
	}
	
	public void showPanel(){
		// X and Y follow the camera, while Z is fixed at 0.
		transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
		gameObject.SetActive(true);
		startButton.setEnable(true);
	}
	
	public void hidePanel(){
		gameObject.SetActive(false);
		startButton.setEnable(false);
	}
}
