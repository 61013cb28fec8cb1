/*
 * Runs a two-set table tennis match, first against Hein and then against Hinnerk, and awards a
 * medal by sets won. prepareFight and restart play a start beep, and 2.5 seconds later moveToIdle
 * enables play and serves. setRivalScore and setCyraliaScore end a set at 5 points. setFinishSet
 * records the margin and the win, then either closes the set through the pinhole (closeSet,
 * resetSet, openNewSet, restart) or calls setPodium after the second set. setCount and result
 * persist across both sets.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class Pong : MonoBehaviour
{
    public GameBase gameBase;
    public GameObject UIHolder;
    public PongLabel cyraliaResultLabel;
    public PongLabel rivalResultLabel;
    public PongBall ball;
    public PongPlayer cyralia;
    public PongRival hein;
    public PongRival hinnerk;
    public PongRival currentRival;
    public float gridWidth = 2.65f;
    public bool fightEnable = true;

    /// <summary>
    /// setCount counts finished sets; result counts the sets Cyralia won, from 0 to 2.
    /// </summary>
    private int setCount;
    private int result;
    /// <summary>
    /// Point margins per rival from Cyralia's view, stored when each set ends.
    /// </summary>
    private int heinDiv, hinnerkDiv;

    // Use this for initialization
    void Start()
    {
        UIHolder.SetActive(false);
        fightEnable = false;
        // Hein is the first opponent; Hinnerk stays hidden until resetSet swaps him in.
        currentRival = hein;
        hinnerk.gameObject.SetActive(false);
        cyralia.rival = hein;
    }

    public void showUI()
    {
        UIHolder.SetActive(true);
    }

    public void closeGame()
    {
        UIHolder.SetActive(false);
    }

    public void prepareFight()
    {
        SoundFX.playSound("startBeep", "SFX");
        LeanTween.delayedCall(this.gameObject, 2.5f, moveToIdle);
    }

    public void moveToIdle()
    {
        cyralia.moveToIdle();
        currentRival.moveToIdle();
        fightEnable = true;
        UIHolder.SetActive(true);
        ball.service();
    }

    public void startFight()
    {
        ProCamera2D proCamera2D = Camera.main.GetComponent<ProCamera2D>();
        if (proCamera2D)
        {
            proCamera2D.enabled = false;
        }
    }

    public void setRivalScore()
    {
        // Exactly 5 ends the set; the score is still shown, and the mild applause plays as it does
        // for any point.
        if (currentRival.score == 5)
        {
            fightEnable = false;
            SoundFX.playSound("applause", "SFX");
            // fightEnable goes off at once so play stops, while setFinishSet waits 0.8 seconds.
            LeanTween.delayedCall(this.gameObject, 0.8f, setFinishSet);
        }
        SoundFX.playSound("mildApplause", "SFX");
        rivalResultLabel.setScore(currentRival.score);
    }

    public void setCyraliaScore()
    {
        if (cyralia.score == 5)
        {
            fightEnable = false;
            SoundFX.playSound("applause", "SFX");
            LeanTween.delayedCall(this.gameObject, 0.8f, setFinishSet);
        }
        SoundFX.playSound("mildApplause", "SFX");
        // Cyralia's label updates 0.15 seconds after the point, whereas the rival's label updates
        // at once.
        LeanTween.delayedCall(this.gameObject, 0.15f, animCyraliaScore);
    }

    void animCyraliaScore()
    {
        cyraliaResultLabel.setScore(cyralia.score);
    }

    void setFinishSet()
    {
        fightEnable = false;
        if (currentRival == hein)
        {
            // Stores the point margin from each side's view, e.g. 5 to 3 gives 2 for Cyralia and -2
            // for the rival.
            heinDiv = cyralia.score - currentRival.score;
            hein.cyraliaDiv = currentRival.score - cyralia.score;
        }
        if (currentRival == hinnerk)
        {
            hinnerkDiv = cyralia.score - currentRival.score;
            hinnerk.cyraliaDiv = currentRival.score - cyralia.score;
        }
        // A tied set counts as a loss for Cyralia, both here and in the end animations.
        if (cyralia.score > currentRival.score)
        {
            result++;
        }
        cyralia.stopFight();
        currentRival.stopFight();
        if (cyralia.score > currentRival.score)
        {
            cyralia.setEndAnim(true);
            currentRival.setEndAnim(false);
        }
        else
        {
            cyralia.setEndAnim(false);
            currentRival.setEndAnim(true);
        }
        setCount++;
        // After the second set, the podium follows in 1.5 seconds; after the first, the next set
        // is prepared.
        if (setCount == 2)
        {
            
            InvokeRepeating("setPodium", 1.5f, 0.0f);
            SoundFX.playSound("endApplaus", "SFX");
            SoundFX.playSound("mildApplause", "SFX");
        }
        else
        {
            LeanTween.delayedCall(this.gameObject, 1.5f, closeSet);
        }
    }

    public void setPodium()
    {
        UIHolder.SetActive(false);
        Main main = null;

        // Main is optional here: without it the medal is not registered, but the podium still
        // runs.
        if (GameObject.Find("Main"))
        {
            main = GameObject.Find("Main").GetComponent<Main>();
        }

        // result is the number of sets Cyralia won: 0 gives bronze, 1 silver and 2 gold. The
        // rivals are ordered by the score each reached in his own set, with a tie going to Hein;
        // for example, no sets won with Hein 5 and Hinnerk 5 gives Hein, Hinnerk, Cyralia.
        if (result == 0)
        {
            
            if (hein.score >= hinnerk.score)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Hinnerk");
            }
            else if (hinnerk.score > hein.score)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Hein");
            }
            gameBase.runningInList.Add("Cyralia");

            if (main)
            {
                main.registerMedal("PingPong", "BronzeMedal");
            }
        }

        if (result == 1)
        {
            string medal = "SilverMedal";
            if (hein.score >= hinnerk.score)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Cyralia");
                gameBase.runningInList.Add("Hinnerk");
            }
            else if (hinnerk.score > hein.score)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Cyralia");
                gameBase.runningInList.Add("Hein");
            }
            if (main)
            {
                main.registerMedal("PingPong", medal);
            }
        }

        if (result == 2)
        {
            
            gameBase.runningInList.Add("Cyralia");
            if (hein.score >= hinnerk.score)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Hinnerk");
            }
            else if (hinnerk.score > hein.score)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Hein");
            }

            if (main)
            {
                main.registerMedal("PingPong", "GoldMedal");
            }
        }

        gameBase.preparePodium();
    }

    void closeSet()
    {
        UIHolder.SetActive(false);
        // resetSet runs as the pinhole's close callback, so the rival swap happens while the
        // screen is covered.
        Pinhole.close(resetSet);
    }

    void resetSet()
    {
        cyralia.reset();
        // The player's rival reference changes together with currentRival, so the player and this
        // class agree on the opponent.
        cyralia.rival = hinnerk;

        currentRival.gameObject.SetActive(false);
        currentRival = hinnerk;
        currentRival.gameObject.SetActive(true);

        // The camera snaps back to the origin and keeps its depth.
        Camera.main.transform.position = new Vector3(0f, 0f, Camera.main.transform.position.z);
        rivalResultLabel.setScore(0);
        cyraliaResultLabel.setScore(0);

        LeanTween.delayedCall(this.gameObject, 0.5f, openNewSet);
    }

    void openNewSet()
    {
        cyralia.moveToIdle();
        currentRival.moveToIdle();
        ball.setToDefaultPosition();
        // The pinhole opens without a callback; the delayed restart carries the sequence on.
        Pinhole.open(null);
        ball.setToDefaultPosition();
        LeanTween.delayedCall(this.gameObject, 0.4f, restart);
    }

    void restart()
    {
        showUI();        
        UI.showPanel();
        SoundFX.playSound("startBeep", "SFX");
        // Player movement is re-enabled, then the 2.5-second countdown leads to moveToIdle, which
        // serves the ball.
        cyralia.moveable = true;
        LeanTween.delayedCall(this.gameObject, 2.5f, moveToIdle);
    }
}
