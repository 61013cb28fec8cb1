/*
 * Poses a three-joint arm by setting the z angle of each joint between a low and a high pose,
 * driven by a single value passed to liftArm.
 */
using UnityEngine;

public class SportGym_ArmMovementSecondary : MonoBehaviour
{
	public GameObject arm01;
	public GameObject arm02;
	public GameObject arm03;
	public GameObject hand;

	// arms are always parented to `arm01` - this is the original rotation position
	float[] armPositionLow, armPositionMiddle, armPositionHigh;

	// Use this for initialization
	void Awake ()
	{
		// Per-joint z angles in degrees for arm01, arm02 and arm03; Awake starts the arm in the
		// low pose.
		armPositionLow = new float[]{-45,-30,-40};
		armPositionHigh = new float[]{20,20,45};

		//the middle position is the same as the original rotation position

		arm01.transform.localRotation = Quaternion.Euler(arm01.transform.localRotation.eulerAngles.x, arm01.transform.localRotation.eulerAngles.y, armPositionLow[0]);
		arm02.transform.localRotation = Quaternion.Euler(arm02.transform.localRotation.eulerAngles.x, arm02.transform.localRotation.eulerAngles.y, armPositionLow[1]);
		arm03.transform.localRotation = Quaternion.Euler(arm03.transform.localRotation.eulerAngles.x, arm03.transform.localRotation.eulerAngles.y, armPositionLow[2]);
	}

	public void liftArm(float value)
	{
		// Each joint's angle comes from Utils.convertRange, taking the value from the range 0..1
		// into that joint's low-to-high span. The x and y rotation of each joint are kept as they
		// are.
		float[] arm = new float[]{0,0,0};

		arm[0] = Utils.convertRange(0,1,armPositionLow[0],armPositionHigh[0], value);
		arm[1] = Utils.convertRange(0,1,armPositionLow[1],armPositionHigh[1], value);
		arm[2] = Utils.convertRange(0,1,armPositionLow[2],armPositionHigh[2], value);

		arm01.transform.localRotation = Quaternion.Euler(new Vector3(arm01.transform.localRotation.eulerAngles.x, arm01.transform.localRotation.eulerAngles.y, arm[0]));
		arm02.transform.localRotation = Quaternion.Euler(new Vector3(arm02.transform.localRotation.eulerAngles.x, arm02.transform.localRotation.eulerAngles.y, arm[1]));
		arm03.transform.localRotation = Quaternion.Euler(new Vector3(arm03.transform.localRotation.eulerAngles.x, arm03.transform.localRotation.eulerAngles.y, arm[2]));
	}

}
