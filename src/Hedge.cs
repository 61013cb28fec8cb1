/*
 * An empty behaviour whose Start and Update methods do nothing.
 */
using UnityEngine;

public class Hedge : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

}
