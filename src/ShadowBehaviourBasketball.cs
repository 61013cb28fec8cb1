/*
 * Keeps a ball's shadow on a fixed ground line: init detaches it from the ball and sets y to -2.9,
 * and Update follows the ball's x and shrinks the shadow with the ball's height.
 */
using UnityEngine;

public class ShadowBehaviourBasketball : MonoBehaviour {

    private Transform ball;
    private SpriteRenderer ballRenderer;
    private SpriteRenderer sRenderer;
    private float shadowYPos = -2.5f;


    public void init() {
        ball = this.transform.parent.transform;
        ballRenderer = ball.gameObject.GetComponent<SpriteRenderer>();
        sRenderer = GetComponent<SpriteRenderer>();
        transform.parent = null;
        this.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        this.transform.position = new Vector3(ball.transform.position.x, shadowYPos - 0.4f, ball.transform.position.z);

    }

    void Update() {
        if (ball) {
            // Ball y is clamped to -3.5..0.5 before mapping; once the ball is destroyed the check
            // fails and updates stop.
            float scale = Mathf.Clamp(ball.transform.position.y, -3.5f, 0.5f);

            scale = Utils.convertRange(shadowYPos, 0.5f, 0.35f, 0f, scale);
            this.transform.localScale = new Vector3(scale, scale * 0.3f, scale);
            this.transform.position = new Vector3(ball.transform.position.x, this.transform.position.y, transform.position.z);

        }

    }
}
