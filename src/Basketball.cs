/*
 * Runs the basketball mini-game for Cyralia against two robots whose scores are drawn once in
 * Start. A press records the touch point, dragging aims the ball and sizes the indicator, and
 * release plays the throw while the ball rides the hand bone until mouseU fires it. The ball
 * reports back through setResult, animateNet and setNewThrowActive, and balls[0] is the ball put
 * in play. When the list empties, place, medal and podium order go to gameBase and Main.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

public class Basketball : MonoBehaviour {

    public GameObject ballPrefab;
    public BasketballIndicator indicator;
    public GameObject net;
    public AnimationCurve netScaleCurve;

    public GameBase gameBase;

    public Text UiSignHinnerkResult;              //UI-Element: HintnerkRoboter-Results
    public Text UiSignHinnerkPosition;            //UI-Element: HinnerkRoboter-Position
    public Text UiSignHeinResult;                 //UI-Element: HeinRoboter-Result
    public Text UiSignHeinPosition;               //UI-Element: HeinRoboter-Position
    public Text UiSignCyraliaResult;                //UI-Element: Cyralia-Result
    public Text UiSignCyraliaPosition;              //UI-Element: Cyralia-Position

    public SkeletonAnimation animArm;           
    public SkeletonAnimation animBody;
    public SkeletonAnimation animLegs;

    public List<GameObject> balls;

    /// <summary>
    /// shotenabled gates mouseD and alternates in mouseU; setUpShot lets updateShot show the
    /// indicator once per shot.
    /// </summary>
    private bool shotenabled;
    private bool setUpShot;

    /// <summary>
    /// inThrow blocks pressing, releasing and aiming until setNewThrowActive; inStartThrow keeps
    /// the ball on the hand bone during the wind-up.
    /// </summary>
    private bool throwable;
    private bool inThrow;
    private bool inStartThrow;

    private BasketballBall ball;
    private Vector3 startTouchPos;
    private Vector3 ballToHandOffset;
    private Vector3 touchPos = new Vector3(-1000,-1000,-1000);

    int[] possibleResults = {2,4,5,7};          //Array mit verschiedenen Wurfpunkten
    int result;                                 //Ergebnis des Spielers (Cyralia)
    int resultHinnerk;                          //Ergebnis des Roboters (Hinnerk)
    int resultHein;                             //Ergebnis des Roboters (Hein)
    float distance;
    float scaleFactor;                          //Umrechnungsfaktor für Bildschirmauflösungen

    Bone handBone;
    UnityEngine.Vector2 force;


    void Start () {
        shotenabled = true;
        setUpShot = false;
        inThrow = false;
        // Scales pixel drags to a 1536-pixel-high reference: on a 768-pixel screen the factor is
        // 2.
        scaleFactor = 1536f / Screen.height;

        // index is 0 to 3. Hein takes the neighbour below, or index 1 when Hinnerk drew index 0,
        // so the robots never tie: Hinnerk 2 gives Hein 4, Hinnerk 7 gives Hein 5.
        int index = UnityEngine.Random.Range(0, 4);
        resultHinnerk = possibleResults[index];    //Wählt Punktzahl für Hinnerk
        UiSignHinnerkResult.text = resultHinnerk.ToString();    //Setzt den UI-Text auf die ausgewählte Punktzahl
        if (index >= 1) { index--; } else { index++; }  
        resultHein = possibleResults[index];       //Wählt Punktzahl für Hein
        UiSignHeinResult.text = resultHein.ToString();          //Setzt den UI-Text auf die ausgewählte Punktzahl
        UiSignCyraliaResult.text = "0";                           //Fietes-Punktzahl wird auf "0" gesetzt, bevor er trifft
        UiSignCyraliaPosition.text = "3.";                        //Setzt die aktuell in UI angezeigeten Platzierung direkt auf "3."
        // Must run before the indicator line reads ball; Start needs at least one entry in balls.
        setCurrentShot();

        indicator.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y + 0.6f, ball.transform.position.z);
        Camera.main.orthographic = true;
        Camera.main.orthographicSize = 5;
        handBone = animBody.skeleton.FindBone("hand_right");
	}

    //Fährt die Ergebnisanzeigen (UI-Elemente) im richtigen Moment von unten nach oben ein.
    public void prepare() {
        LeanTween.delayedCall(0.5f, tweenInUi);
    }

    private void tweenInUi() {
        //Position von Hinnerk wird auf "2." gesetzt, falls von der Punktzahl der zweite Platz ist
        if (resultHein > resultHinnerk) {
            // Hein leads only when Hinnerk drew 2; only the runner-up label is written here.
            UiSignHinnerkPosition.text = "2.";
        } else {
            UiSignHeinPosition.text = "2.";
        }
        
        //Fährt die Result-Schilder ein
        Vector2 pos = UiSignHeinResult.transform.parent.GetComponent<RectTransform>().anchoredPosition;
        // Signs rise 300 units in 0.3 s at 0.15 s steps; tweenOutUi drops them 450.
        LeanTween.move(UiSignHeinResult.transform.parent.GetComponent<RectTransform>(), new Vector2(pos.x, pos.y +300), 0.3f).setEase(LeanTweenType.easeOutCubic);
        pos = UiSignHinnerkResult.transform.parent.GetComponent<RectTransform>().anchoredPosition;
        LeanTween.move(UiSignHinnerkResult.transform.parent.GetComponent<RectTransform>(), new Vector2(pos.x, pos.y + 300), 0.3f).setDelay(0.15f).setEase(LeanTweenType.easeOutCubic);
        pos = UiSignCyraliaResult.transform.parent.GetComponent<RectTransform>().anchoredPosition;
        LeanTween.move(UiSignCyraliaResult.transform.parent.GetComponent<RectTransform>(), new Vector2(pos.x, pos.y + 300), 0.3f).setDelay(0.3f).setEase(LeanTweenType.easeOutCubic);
    }

    //Fährt die Ergebnisanzeigen (UI-Elemente) im richtigen Moment von unten oben nach raus (nachdem die letzte Kugel geworfen wurde)
    private void tweenOutUi() {
        LeanTween.moveY(UiSignHeinResult.transform.parent.GetComponent<RectTransform>(), UiSignHeinResult.transform.parent.GetComponent<RectTransform>().anchoredPosition.y - 450, 0.3f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.moveY(UiSignHinnerkResult.transform.parent.GetComponent<RectTransform>(), UiSignHinnerkResult.transform.parent.GetComponent<RectTransform>().anchoredPosition.y - 450, 0.3f).setDelay(0.2f).setEase(LeanTweenType.easeInCubic);
        LeanTween.moveY(UiSignCyraliaResult.transform.parent.GetComponent<RectTransform>(), UiSignCyraliaResult.transform.parent.GetComponent<RectTransform>().anchoredPosition.y - 450, 0.3f).setDelay(0.4f).setEase(LeanTweenType.easeInCubic);
    }

    private void setCurrentShot() {
		// ball.prepare parks the ball at its start point with physics off; the flags reset so the
		// next press can aim.
		ball = balls [0].GetComponent<BasketballBall> ();
		ball.GetComponent<SpriteRenderer> ().sortingOrder = 17;
        ball.gameObject.SetActive(true);
        ball.prepare();
        shotenabled = true;
        setUpShot = false;
    }

    private void startShot() {
        // Only x is set: the ball applies it with AddRelativeForce, so the rotation from moveShot
        // gives the direction. A 300 px drag on a 768 px screen scales to 600 and is capped at
        // 575, then multiplied by a factor kept within 1 to 2.2 and by 2.5.
        UnityEngine.Vector2 force = new UnityEngine.Vector2(Mathf.Clamp(this.distance * scaleFactor, 0,575), 0);
        force.x *= Mathf.Clamp(Utils.convertRange(0f, 420f, 2.2f, 1f, force.x), 1f, 2.2f);
        this.force = force * 2.5f;

        ball.startShot(this.force);
        SoundFX.playSound("throw", "SFX");
        touchPos = new Vector3(-1000,-1000,-1000);
    }

    void Update () {
        if (Input.GetMouseButtonDown(0) && !inThrow){
            // Presses within the left 10% and top 15% of the screen are ignored; mouse y counts up
            // from the bottom.
            if (Input.mousePosition.x > Screen.width * 0.1f || Input.mousePosition.y < Screen.height * 0.85f) {
                    mouseD();

                    animBody.timeScale = 1;
                    animBody.state.SetAnimation(0, "basketball_00_idle_oben_body", false);
                    animArm.timeScale = 1;
                    animArm.state.SetAnimation(0, "basketball_00_idle_oben_arm", false);
                    if (ball)
                    {
                        LeanTween.moveY(ball.gameObject, ball.transform.position.y + 0.6f, 0.2f);

                    }
            }
        }
        if (Input.GetMouseButtonUp(0) && !inThrow) {
            if (throwable) {
                // mouseU fires the ball 0.5 s later; until then Update carries the ball with the
                // hand bone at the offset measured here, so it does not jump.
                LeanTween.delayedCall(0.5f, mouseU);
                inStartThrow = true;
                ballToHandOffset = ball.transform.position - transform.TransformPoint(new Vector3(handBone.worldX, handBone.worldY, 0));
                
                animBody.timeScale = 0.85f;
                animBody.state.SetAnimation(0, "basketball_02_throw_body", false);
                animArm.timeScale = 0.85f;
                animArm.state.SetAnimation(0, "basketball_02_throw_arm", false);
                animLegs.gameObject.SetActive(true);
                animLegs.timeScale = 0.85f;
                animLegs.state.SetAnimation(0, "basketball_02_throw_legs", false);

                // Idle animations loop again after 0.8 s, while inThrow stays set.
                LeanTween.delayedCall(0.8f, resetAnimation);
                inThrow = true;
            }
        }
        if (Input.GetMouseButton(0)) {
            if (Input.mousePosition.x > Screen.width * 0.1f || Input.mousePosition.y < Screen.height * 0.85f) {
                if (!inThrow) {
                    updateShot();
                }
            }
        }
        if (inStartThrow) {
            ball.transform.position = transform.TransformPoint(new Vector3(handBone.worldX, handBone.worldY, 0)) + ballToHandOffset;
        }
	}

    private void resetAnimation() {
        animBody.state.SetAnimation(0, "basketball_00_idle_unten_body", true);
        animArm.state.SetAnimation(0, "basketball_00_idle_unten_arm", true);
        animLegs.gameObject.SetActive(false);
    }

    private void updateShot() {
        touchPos = Input.mousePosition;
        // pull runs from the current touch back to the start, so dragging down-left aims up-right:
        // a drag from (500, 400) to (400, 300) gives pull (100, 100), 45 degrees and a distance of
        // about 141 px.
        UnityEngine.Vector3 pull = startTouchPos - touchPos;
        float angle = Mathf.Clamp(Mathf.Atan2(pull.y, pull.x) * 57.29578f, 0f, 90f);
        UnityEngine.Quaternion rota = UnityEngine.Quaternion.Euler(0f, 0f, angle);
        this.distance = UnityEngine.Vector3.Distance(this.touchPos, this.startTouchPos);
        if (angle < 0f)
        {
            angle += 360f;
        }
        ball.moveShot(rota);
        if (!setUpShot){
            setUpShot = true;
            indicator.showIndicator();
            throwable = true;
        }
        // The indicator gets half the capped length, at most 287.5.
        indicator.setIndicator(rota, Mathf.Clamp(this.distance * scaleFactor, 0f, 575f) / 2f);
    }

    private void mouseD() {
        // throwable is set here and cleared in setResult.
        if (shotenabled) {
            throwable = true;
            startTouchPos = Input.mousePosition;
        }
    }
    /// <summary>
    /// A call with shotenabled clear only sets it again, so the flag alternates between calls.
    /// </summary>
    void mouseU() {
        inStartThrow = false;
        if (shotenabled) {
            shotenabled = false;
            if (throwable) {
                startShot();
                indicator.gameObject.SetActive(false);
            }

        } else shotenabled = true;
    }

    /// <summary>
    /// Cyralia can tie a robot; if the top score is shared no branch matches and the labels keep
    /// their text.
    /// </summary>
    private void setPositions() {
        if ((resultHein > resultHinnerk) && (resultHein > result)) {    //Wenn Hein mehr Punkte hat als Cyralia & Hinnerk...
            UiSignHeinPosition.text = "1.";                             //ändert sich die Platzierung auf dem UI
            if (resultHinnerk > result) {
                UiSignHinnerkPosition.text = "2.";
                UiSignCyraliaPosition.text = "3.";
            } else {
                UiSignCyraliaPosition.text = "2.";
                UiSignHinnerkPosition.text = "3.";
            }

        } else if ((resultHinnerk > resultHein) && (resultHinnerk > result)) {
            UiSignHinnerkPosition.text = "1.";
            if (resultHein > result) {
                UiSignHeinPosition.text = "2.";
                UiSignCyraliaPosition.text = "3.";
            } else {
                UiSignCyraliaPosition.text = "2.";
                UiSignHeinPosition.text = "3.";
            }
        } else if ((result > resultHein) && (result > resultHinnerk)) {
            UiSignCyraliaPosition.text = "1.";
            if (resultHein > resultHinnerk) {
                UiSignHeinPosition.text = "2.";
                UiSignHinnerkPosition.text = "3.";
            } else {
                UiSignHinnerkPosition.text = "2.";
                UiSignHeinPosition.text = "3.";
            }
        }
    }

    public void setNewThrowActive() {      //Eine Kugel wird zerstört und die nächste aus der Liste der Bälle ausgewählt
        // Called from the ball's destroyBall; with an empty list nothing happens and inThrow stays
        // set, blocking input after the last throw.
        if (balls.Count > 0) {
            inThrow = false;
            setCurrentShot();
        }
    }

    //Setzt die Spielpunkte für die verschiedenen Kugeln fest
    public void setResult(bool hit) {
        // Disabling the ball stops its Update, which would otherwise report a miss each frame the
        // ball is past the right screen edge.
        ball.stopShot(hit);
        ball.enabled = false;
        throwable = false;

        if (hit) {
            result += 3;                                //Bei Treffer hier: Punkte werden addiert
            SoundFX.playSound("hitApplause", "SFX");
            UiSignCyraliaResult.text = result.ToString(); //Result-Schild wird ausgewechselt
            setPositions();                             //Schild für die Platzierung wird angepasst
        } else {
            SoundFX.playSound("missAudience", "SFX");   //Besatzung wird enttäuscht wenn nicht getroffen wird
        }
        // setNewThrowActive later makes the new first entry the ball in play.
        balls.RemoveAt(0);

        //Nach dem letztem Wurf:
        if (balls.Count == 0) {
            tweenOutUi();
            // Final applause starts at volume 0 and fades to 0.38.
            SoundFX.setVolume(0f, "finalApplaus", "SFX");
            SoundFX.playSound("finalApplaus", "SFX");
            SoundFX.fadeToVolume(0.38f, 2, "finalApplaus", "SFX");

            // Cyralia's place is 1 plus the number of robots that are strictly ahead, so a tie
            // counts in Cyralia's favour.
            int pos = 1;
            if (resultHein > result)
                pos += 1;
            if (resultHinnerk > result)
                pos += 1;

            string type;

            // E.g. result 6, Hein 4, Hinnerk 7: only Hinnerk is ahead, so pos is 2 and the medal
            // is silver.
            if (pos == 1) {
                type = "GoldMedal";
            } else if (pos == 2) {
                type = "SilverMedal";
            } else 
                type = "BronzeMedal";

            // Builds the podium order around Cyralia: anyone ahead is inserted before him, anyone
            // behind is appended. On equal scores, none of the Hinnerk branches matches and
            // Hinnerk is left out of the list.
            gameBase.runningInList.Add("Cyralia");
            // Appends without clearing runningInList first.
            if (resultHein > result)               
                gameBase.runningInList.Insert(0, "Hein");
            else
                gameBase.runningInList.Add("Hein");
            // With result 6, Hein 4, Hinnerk 7 the list is Cyralia, Hein, then Hinnerk is inserted
            // at 0: Hinnerk, Cyralia, Hein.
            if ((resultHinnerk > result) 
				&& (resultHinnerk > resultHein))          
                gameBase.runningInList.Insert(0, "Hinnerk");
            else if ((resultHinnerk > result)
                    && (resultHinnerk < resultHein) || (resultHinnerk < result) 
					&& (resultHinnerk > resultHein))   
                gameBase.runningInList.Insert(1, "Hinnerk");
            else if ((resultHinnerk < result)
					&& (resultHinnerk < resultHein)) {      
                gameBase.runningInList.Add("Hinnerk");
            }

            gameBase.cyraliaPosition = pos;

            // Needs a scene object named Main carrying a Main component.
            var main = GameObject.Find("Main").GetComponent<Main>();
            main.registerMedal("Basketball", type);

            // preparePodium is invoked by name; 0.5 s after it the camera turns perspective,
            // undoing the orthographic setting from Start.
            Invoke("preparePodium", 1.5f);
        }
    }

    void preparePodium() {
        gameBase.preparePodium();
        LeanTween.delayedCall(0.5f, setCamera);
    }

    void setCamera() {
        Camera.main.orthographic = false;
    }

    //Lässt die netzförmige Toranzeige ein wenig "wackeln"...
    public void animateNet() {
        // Both tweens take the current scale as base: X grows 0.08 after 0.25 s, Y 0.15 at once,
        // each over 0.5 s shaped by netScaleCurve.
        LeanTween.scaleX(net, net.transform.localScale.x + 0.08f, 0.5f).setEase(netScaleCurve).setDelay(0.25f);
        LeanTween.scaleY(net, net.transform.localScale.y + 0.15f, 0.5f).setEase(netScaleCurve);
    }
}
