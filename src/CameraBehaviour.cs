/*
 * Each physics step, centres the camera between the Player and the CameraTrack point below it and
 * sets its depth from their height gap.
 */
using UnityEngine;


public class CameraBehaviour : MonoBehaviour {

    private GameObject player;
    private EdgeCollider2D camTrackColl;

	void Start () {
        player = GameObject.Find("Player");
        camTrackColl = GameObject.Find("CameraTrack").GetComponent<EdgeCollider2D>();
	}
  
    void FixedUpdate() {

        RaycastHit2D[] hit = Physics2D.RaycastAll(player.transform.position, Vector2.down, 100f);

        //Schaut welcher Collider getroffen wurde
        for (int i = 0; i < hit.Length; i++) {

            if (hit[i].transform.gameObject.name == "CameraTrack") {
                //Berechnungen für die Position
                float heightDif = player.transform.position.y - hit[i].point.y;                     //Wie stark wird rein-/rausgezoomt?

                Vector3 betweenPosition = Vector3.Lerp(player.transform.position, hit[i].point, 0.5f);
                // z is -0.65 times the gap, clamped to -15..-5: a gap of 10 gives -6.5, a gap of 4
                // gives -5.
                this.transform.position = new Vector3( betweenPosition.x + 3f, betweenPosition.y + 2.5f, Mathf.Clamp(-5 * heightDif * 0.13f, -15f, -5f));
            }
        }
    }
}
