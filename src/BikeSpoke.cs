/*
 * Copies the target's local Z rotation every frame, with X and Y kept at zero.
 */
using UnityEngine;

public class BikeSpoke : MonoBehaviour {

	public Transform target;
	
	
	void Update () {
	
		float targetZ = target.localEulerAngles.z;
		Vector3 angles = new Vector3(0,0,targetZ);
		transform.localEulerAngles = angles;
	
	}
}
