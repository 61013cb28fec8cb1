using UnityEngine;

public class TrampolinMoveX : MonoBehaviour {

    public float unitsPerSecond;

    private float extentX;

	void Awake () {
        extentX = GetComponent<SpriteRenderer>().bounds.extents.x;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.right * Time.deltaTime * unitsPerSecond);

        // When the sprite passes the right edge at x = 17, it wraps back to x = -15 to scroll
        // forever.
        if (transform.position.x + extentX > 17) //Player Outside screen range
        {
            transform.position = new Vector3(-15, transform.position.y, transform.position.z);
        }
	}
}
