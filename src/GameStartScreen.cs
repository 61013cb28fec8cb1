/*
 * Sets up and runs the pre-game screen. Start applies the colour theme for gameBase.gameName,
 * localises the title when content data is loaded, shows only the icon matching the game and tints
 * decorations. Closing stops the tutorial and closes the pinhole into prepareGame, which hides
 * this screen, prepares the scene and after 0.4 s reopens the pinhole with setToPreparePosition as
 * its continuation.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameStartScreen : MonoBehaviour 
{
	public GameBase gameBase;
	public GameStartButton startButton;
	public Text title; 
	public Transform iconHolder;
	public Transform decoHolder;

	public SpriteRenderer renderer;

	public Tutorial tutorial;

	public Image bg;
	
	
	void Start () 
	{

		ColorTheme.setColorTheme(gameBase.gameName);

		setStartbutton(false);

		if(ContentData.xmlData != null)
		{
			title.text = ContentData.getLabelText("title_"+gameBase.gameName).ToUpper();
		}

		foreach(Transform child in iconHolder)
		{
			// The match ignores case, so a child named "pingpong" matches "PingPong".
			if(child.name.ToLower() == gameBase.gameName.ToLower())
			{
				child.gameObject.SetActive(true);

			}else{

				child.gameObject.SetActive(false);

			}
			
		}
		

		bg.color = ColorTheme.bgColor;
		renderer.color = ColorTheme.mainColor;

		if(decoHolder)
		{
			foreach(Transform child in decoHolder)
			{
				SpriteRenderer itemRenderer = child.GetComponent<SpriteRenderer>();

				if(itemRenderer)
				{
					itemRenderer.color = ColorTheme.tutorialColor;
				}

			}
		}



		if(tutorial)
		{
			tutorial.init();
		}
	}

	public void resetPanel()
	{
		startButton.setEnable(true);

		gameObject.SetActive(true);
	}
	
	public void closePanel()
	{
		
		if(tutorial)
			tutorial.stopTutorial();

		Pinhole.close(prepareGame);
	}
	
	void prepareGame()
	{
		gameObject.SetActive(false);
		gameBase.prepareScene();

		InvokeRepeating("showGame", 0.4f, 0);
		
	}

	void showGame()
	{
		Pinhole.open(gameBase.setToPreparePosition);
	}


    public void setStartbutton(bool enable)
	{
		startButton.setEnable(enable);
	}

}
