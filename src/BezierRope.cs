using UnityEngine;

public class BezierRope : MonoBehaviour {

    public Transform hammer;
    private LineRenderer lRenderer;
    private float[] pos;
    private float dist;
    private float maxDist;

    void Start () {
        lRenderer = this.GetComponent<LineRenderer>();
        lRenderer.sortingOrder = 119;
        maxDist = GetComponent<DistanceJoint2D>().distance;
        pos = new float[50];
    }

    void Update() {

        dist = Vector3.Distance(this.transform.position, hammer.transform.position);

        for (int i = 0; i < 50; i++) {

            // Stretches the 50 points over dist / 0.3 local units along the rope's own x axis.
            // The last line of Update then turns that axis toward the hammer.
            float x = Utils.convertRange(0, 50, 0, dist * (1f /0.3f), i);
            // A damped sine whose amplitude goes from 0 when taut (dist ≥ maxDist) up to 0.3 when
            // slack. At x = 1.5 the code divides by zero.
            float y = Mathf.Sin(7f * (x - 1.5f)) * Utils.convertRange(maxDist, 0f, 0, 0.3f, Mathf.Clamp(dist, 0, maxDist)) / (x - 1.5f);
            lRenderer.SetPosition(i, new Vector3(x, y, 0));
        }

        transform.right = hammer.transform.position - this.transform.position;
    }
}
