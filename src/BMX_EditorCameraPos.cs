/*
 * Runs in edit and play mode: each frame casts 100 units down from player and, for every hit on an
 * object named CameraTrack, zooms from the height gap and centres the camera between player and
 * hit, 3 right and 2.5 up; the last such hit processed wins.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BMX_EditorCameraPos : MonoBehaviour {

    public GameObject player;
    public EdgeCollider2D camTrackColl;
    
	// Update is called once per frame
	void Update () {

        Debug.Log("Hallo");
        RaycastHit2D[] hit = Physics2D.RaycastAll(player.transform.position, Vector2.down, 100);

        //Schaut welcher Collider getroffen wurde
        for (int i = 0; i < hit.Length; i++) {

            if (hit[i].transform.gameObject.name == "CameraTrack") {
                //Berechnungen für die Position
                float heightDif = player.transform.position.y - hit[i].point.y; //Wie stark wird rein-/rausgezoomt?

                // Size is 0.6 times the gap, at least 4: a gap of 10 gives 6, a gap of 5 gives 4.
                this.GetComponent<Camera>().orthographicSize = heightDif * 0.6f;
                if (this.GetComponent<Camera>().orthographicSize < 4) {
                    this.GetComponent<Camera>().orthographicSize = 4;
                }

                Vector3 betweenVec = Vector3.Lerp(player.transform.position, hit[i].point, 0.5f);
                this.transform.position = new Vector3(betweenVec.x + 3f, betweenVec.y + 2.5f, -10f);
            }
        }
    }
}
