/*
 * Runs a two-set tennis match in which cyralia plays hein first and then hinnerk. Start hides the
 * UI and hides hinnerk. prepareFight waits 2.5 s, and then moveToIdle enables play and serves. The
 * ball reports each point through setRivalScore or setCyraliaScore, and a score of exactly 5 on
 * either side ends the set through setFinishSet. After the first set, a chain of delayed calls
 * (closeSet, resetSet, openNewSet, restart) swaps in hinnerk and serves again. After the second
 * set, setPodium ranks all three players and registers a medal, while fightEnable decides whether
 * the ball re-serves after a point.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tennis : MonoBehaviour
{
    public GameBase gameBase;
    public GameObject UIHolder;
    public TennisLabel cyraliaResultLabel;
    public TennisLabel rivalResultLabel;
    public TennisBall ball;
    public TennisPlayer cyralia;
    public TennisRival hein;
    public TennisRival hinnerk;
    public TennisRival currentRival;
    public float gridWidth = 2.65f;
    public bool fightEnable = true;

    /// <summary>
    /// setCount counts finished sets, and the match ends when it reaches 2.
    /// </summary>
    private int setCount = 0;
    private int result = 0;
    /// <summary>
    /// lastRan keeps the previous applause roll, so two rolls of 0 never happen in a row.
    /// </summary>
    private int lastRan;
    private int heinDiv;
    private int hinnerkDiv;


    void Start()
    {       
        UIHolder.SetActive(false);
        fightEnable = false;
        // hein is the rival for the first set; hinnerk stays hidden until resetSet swaps him in.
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
        // After the 2.5 s start beep, moveToIdle poses the rival, shows the UI and serves.
        LeanTween.delayedCall(gameObject, 2.5f, moveToIdle);
    }

    public void moveToIdle()
    {
        currentRival.moveToIdle();
        fightEnable = true;
        UIHolder.SetActive(true);
        ball.service();
    }

    public void startFight()
    {
        // Turns off the ProCamera2D component on the main camera when one is attached.
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D proCamera2D = Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
        if (proCamera2D)
        {
            proCamera2D.enabled = false;
        }
    }

    public void playApplause()
    {
        // With int bounds the upper bound is excluded, so ran is 0, 1 or 2, and a 0 right after a
        // 0 becomes 1. For example, with lastRan 0 and a roll of 0, mildApplause_01 plays.
        // mildApplause_02 plays only when ran is 0, the rival has fewer than 5 points and cyralia
        // has at most 5.
        int ran = Random.Range(0,3);
        if (ran == 0 && lastRan == 0)     
        {
            ran = 1;
        }
        if (currentRival.score < 5 && cyralia.score <= 5)
        {
            if (ran == 0 && currentRival.score < 5 && cyralia.score <= 5)
            {
                SoundFX.playSound("mildApplause_02", "SFX");
            } else
            {
                SoundFX.playSound("mildApplause_01", "SFX");
            }
        } else
        {
            SoundFX.playSound("mildApplause_01", "SFX");
        }
        lastRan = ran;
    }

    public void setRivalScore()
    {
        // A score of exactly 5 stops play at once, which keeps the ball from re-serving, and
        // schedules setFinishSet 0.8 s later; the applause for the point still plays.
        if (currentRival.score == 5)
        {
            fightEnable = false;
            SoundFX.playSound("applause", "SFX");
            LeanTween.delayedCall(gameObject, 0.8f, setFinishSet);
        }
        playApplause();
        rivalResultLabel.setScore(currentRival.score);
        currentRival.moveToDefaultPosition();
    }

    public void setCyraliaScore()
    {
        if (cyralia.score == 5)
        {
            fightEnable = false;
            SoundFX.playSound("applause", "SFX");
            LeanTween.delayedCall(gameObject, 0.8f, setFinishSet);
        }
        playApplause();
        // Cyralia's label updates 0.15 s after the point, while the rival's label updates at once.
        LeanTween.delayedCall(gameObject, 0.15f, animCyraliaScore);
        currentRival.moveToDefaultPosition();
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
            // Stores each score gap: positive div means cyralia won that set, cyraliaDiv holds the
            // opposite sign on the rival.
            heinDiv = cyralia.score - currentRival.score;
            hein.cyraliaDiv = currentRival.score - cyralia.score;
        }
        if (currentRival == hinnerk)
        {
            hinnerkDiv = cyralia.score - currentRival.score;
            hinnerk.cyraliaDiv = currentRival.score - cyralia.score;
        }

        if (cyralia.score > currentRival.score)
        {
            // result counts sets won by cyralia, 0 to 2, and picks the medal in setPodium.
            result++;
        }

        // Both sides stop input and pending tweens before the end animations are set; the rival is
        // shown winning whenever cyralia's score is not higher.
        cyralia.stopFight();
        currentRival.stopFight();
        if (cyralia.score > currentRival.score)
        {
            cyralia.setEndAnim(true);
            currentRival.setEndAnim(false);
        } else
        {
            cyralia.setEndAnim(false);
            currentRival.setEndAnim(true);
        }
        setCount++;
        // After the second finished set the podium follows in 1.5 s; after the first, closeSet
        // starts the swap to hinnerk.
        if (setCount == 2)
        {
            InvokeRepeating("setPodium", 1.5f, 0);
            SoundFX.playSound("endApplaus", "SFX");
            SoundFX.playSound("mildApplause", "SFX");
        } else
        {
            LeanTween.delayedCall(gameObject, 1.5f, closeSet);
        }
    }

    public void setPodium()
    {
        UIHolder.SetActive(false);
        // Main is optional: without an object named Main the ranking is still built, but no medal
        // is registered.
        Main main = null;
        if(GameObject.Find("Main")){
            main = GameObject.Find("Main").GetComponent<Main>();
        }

        print(result);
        // The rivals are ordered by their own set scores, with hein first on a tie. hein keeps his
        // score because resetSet resets only cyralia. For example, result 0 with hein at 5 and
        // hinnerk at 3 gives Hein, Hinnerk, Cyralia and a bronze medal.
        if (result == 0)
        {
            if (hein.score >= hinnerk.score)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Hinnerk");
            } else if(hinnerk.score > hein.score)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Hein");
            }
            gameBase.runningInList.Add("Cyralia");
            if (main)
            {
                main.registerMedal("Tennis", "BronzeMedal");
            }
        }
        if (result == 1)
        {
            // One set won puts cyralia between the two rivals.
            string medal = "SilverMedal";
            if (hein.score >= hinnerk.score)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Cyralia");
                gameBase.runningInList.Add("Hinnerk");
            } else if(hinnerk.score > hein.score)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Cyralia");
                gameBase.runningInList.Add("Hein");
            }

            if (main)
            {
                main.registerMedal("Tennis", medal);
            }
        }
        if (result == 2)
        {
            gameBase.runningInList.Add("Cyralia");
            if (hein.score >= hinnerk.score)
            {
                gameBase.runningInList.Add("Hein");
                gameBase.runningInList.Add("Hinnerk");
            } else if(hinnerk.score > hein.score)
            {
                gameBase.runningInList.Add("Hinnerk");
                gameBase.runningInList.Add("Hein");
            }

            if (main)
            {
                main.registerMedal("Tennis", "GoldMedal");
            }
        }        
        gameBase.preparePodium();
    }

    void closeSet()
    {
        UIHolder.SetActive(false);
        // resetSet is passed to Pinhole.close as its callback.
        Pinhole.close(resetSet);
    }

    /// <summary>
    /// Reached only after the first set. It resets cyralia's position and score, makes hinnerk the
    /// visible current rival, recenters the camera and sets both labels to zero.
    /// </summary>
    void resetSet()
    {
        cyralia.reset();
        cyralia.rival = hinnerk;
        
        currentRival.gameObject.SetActive(false);
        currentRival = hinnerk;
        currentRival.gameObject.SetActive(true);
        // The camera's z is kept, so only x and y return to the origin.
        Camera.main.transform.position = new Vector3(0, 0, Camera.main.transform.position.z);
        rivalResultLabel.setScore(0);
        cyraliaResultLabel.setScore(0);
        LeanTween.delayedCall(gameObject, 0.5f, openNewSet);
    }

    void openNewSet()
    {

        cyralia.moveToIdle();
        currentRival.moveToIdle();
        ball.setToDefaultPosition();
        Pinhole.open(null);
        ball.setToDefaultPosition();
        LeanTween.delayedCall(gameObject, 0.4f, restart);
    }

    void restart()
    {   
        showUI();  
        UI.showPanel();      
        SoundFX.playSound("startBeep", "SFX");
        // stopFight cleared moveable at the end of the set, so input is turned back on before the
        // next serve.
        cyralia.moveable = true;
        LeanTween.delayedCall(gameObject, 2.5f, moveToIdle);
    }
}
