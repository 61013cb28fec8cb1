/*
 * Each physics step, casts a ray down from the player and, on the CameraTrack hit, zooms and
 * centres the orthographic camera midway between the player and that ground point.
 */
using UnityEngine;

public class CameraBehaviour1 : MonoBehaviour {

	private GameObject player;
	private EdgeCollider2D camTrackColl;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player");
		camTrackColl = GameObject.Find("CameraTrack").GetComponent<EdgeCollider2D>();
	}
	
	void FixedUpdate () {
		var hits = Physics2D.RaycastAll(player.transform.position, Vector2.down, 100f);
		for (var i = 0; i < hits.Length; i++)
		{
			if (hits[i].transform.gameObject.name == "CameraTrack")
			{
				float distanceToPlayer = player.transform.position.y - hits[i].point.y;

				// Size is 0.6 of the player's height above the track, floored at 4: 10 units gives
				// 6, while 5 units gives 3, which is raised to 4.
				GetComponent<Camera>().orthographicSize = distanceToPlayer * 0.6f;

				if (GetComponent<Camera>().orthographicSize < 4)
				{
					GetComponent<Camera>().orthographicSize = 4;
				}

				Vector3 camTarget = Vector3.Lerp(player.transform.position, hits[i].point, 0.5f);
				transform.position = new Vector3(camTarget.x + 3, camTarget.y + 2.5f, -10);
			}
		}
	}
}
