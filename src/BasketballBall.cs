/*
 * Ball in play for Basketball: prepare parks it with physics off, startShot applies the throw, and
 * the first goal trigger, ShotBehaviour contact or exit past the right screen edge reports a
 * result through setResult, after which stopShot schedules destroyBall to hand over the next ball.
 */
using UnityEngine;

public class BasketballBall : MonoBehaviour {
    
    public Rigidbody2D body;
    public Collider2D coll;
    public Basketball basketball;
    public GameObject shadow;

    private bool hit;
    private bool missed;
    void Update () {
        // Does not check hit or missed; repeats stop because setResult disables this component.
        if (this.transform.position.x > Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)).x) {
            missed = true;
            basketball.setResult(false);
        }

    }

    public void prepare() {
        this.transform.position = new Vector3(-2.12f,-0.39f,  0);
        body.simulated = false;
        body.velocity = new Vector3 (0, 0);
        // init takes the shadow's parent as the ball and then detaches it, so it must run while
        // the shadow is still the ball's child.
        shadow.GetComponent<ShadowBehaviourBasketball>().init();
        shadow.SetActive(false);
    }

    public void startShot(Vector2 force) {
        body.simulated = true;
        this.gameObject.SetActive(true);
        shadow.SetActive(true);
        body.AddRelativeForce(force * 0.9f);
    }

    public void moveShot(Quaternion rota) {
        if (this){
            this.transform.rotation = UnityEngine.Quaternion.Slerp(this.transform.rotation, rota, 8 * Time.deltaTime);
        }
    }

    public void stopShot(bool hit) {
        // A hit is destroyed after 2 s, a miss after 1 s.
        if (hit) {
            LeanTween.value(gameObject, Color.white, new Color(1,1,1,0), 0.8f).setOnUpdate((UnityEngine.Color val) => { }).setDelay(1.2f);
            LeanTween.delayedCall(2f, destroyBall);
        }
        if (!hit) {
            LeanTween.value(gameObject, Color.white, new Color(1, 1, 1, 0), 0.8f).setOnUpdate((UnityEngine.Color val) => { });
            LeanTween.delayedCall(1f, destroyBall);
        }
    }

    void destroyBall() {
        Destroy(this.gameObject);
        Destroy(shadow);
        Destroy(this);   
        basketball.setNewThrowActive();
    }

    void OnTriggerEnter2D(Collider2D coll) {
        // hit and missed make the first outcome final, so a ball scores or misses once.
        if (coll.gameObject.name == "Goal" && !hit && !missed) {
            hit = true;
            basketball.setResult(true);
            basketball.animateNet();           
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.name == "ShotBehaviour" && !hit && !missed) {
            missed = true;
            basketball.setResult(false);            
        }
        if (
            coll.gameObject.name == "Board" 
            || coll.gameObject.name == "Ring" 
            || coll.gameObject.name == "ShotBehaviour" 
            || coll.gameObject.name == "Ring am Korb"){
                    // Volume is 0.05 times speed, capped at 1: speed 10 gives 0.5.
                    float vol = Mathf.Clamp(body.velocity.magnitude * 0.05f, 0f, 1f);
                    SoundFX.setVolume(vol, "ballHitGround", "SFX");
                    SoundFX.playSound("ballHitGround", "SFX");

        }
    }

}
