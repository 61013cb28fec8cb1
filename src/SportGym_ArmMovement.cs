using UnityEngine;

/// <summary>
/// Moves the player's arm and body so that the ribbon stick follows the input point. The body is
/// only dragged along once the point goes beyond the arm's reach.
/// </summary>
public class SportGym_ArmMovement : MonoBehaviour
{
	public GameObject cyraliaBody;
	public GameObject arm01;
	public GameObject arm02;
	public GameObject arm03;
	public GameObject hand;
	public GameObject stick;
	public GameObject stickEnd;
	public GameObject inputGameObject;
	public SportGym_ArmMovementSecondary secondaryArm;

	public AnimationCurve bodyMovementMultiplier;
	public Spine.Unity.SkeletonAnimation spineAnim;

	bool inRadius;
	bool inStop;

	float distance, lastDistance, maxRadius, minRadius;
	float secondaryArmValue;
	float armLiftvalue;
	float playFastSoundCounter;

	float[] armStretched;
	float[] armCrunched;

	float moveArmToYPos;

	Vector3 stretchedOffset;
	Vector3 armToBodyOffset;

	Vector3 lastInputPosition;


	void Awake()
	{
		armStretched = new float[]{0,0,0};
		// Angles in degrees per arm joint. Crunched applies at minRadius, stretched at maxRadius.
		armCrunched = new float[]{120,-85,-85};

		// offset between the end of the `stick` and the position of the first armGameObject
		stretchedOffset = stickEnd.transform.position-arm01.transform.position;

		// offset between the first armGameObject and the cyraliaBody
		armToBodyOffset = arm01.transform.position - cyraliaBody.transform.position;

		// set arm and body according to initial mouse position
		lastInputPosition = inputGameObject.transform.position;
		// Places arm and body so the stick end lies on the input point at startup.
		arm01.transform.position = inputGameObject.transform.position - stretchedOffset;
		cyraliaBody.transform.position = arm01.transform.position - armToBodyOffset;

		// initial arm distance
		lastDistance = Vector3.Distance(inputGameObject.transform.position, arm01.transform.position);

		// distance between mouse cursor and first arm gameObject. This distance triggers the beginning of the movement of the arms and the cyraliaBody
		maxRadius = lastDistance;

		// play idle anim
        spineAnim.state.SetAnimation(0,"band_01_move_legs", true);
        spineAnim.timeScale = 0;
	}

	void OnEnable()
	{
		startNewArmLift();
		// The secondary arm tween starts paused and is resumed only while the screen is pressed.
		LeanTween.pause(secondaryArm.gameObject);
	}

	void Update()
	{
		// distance between first arm gameObject and mouse cursor
		distance = Vector3.Distance(inputGameObject.transform.position, arm01.transform.position);

		// Delta of mouse position last position
		Vector3 delta = inputGameObject.transform.position - lastInputPosition;

		// mouse cursor outside of max radius or maxRadius not reached because mouse cursor is on the right side of first arm gameObject
		if(distance > maxRadius || inputGameObject.transform.position.x > arm01.transform.position.x-0.25f)
		{
			arm01.transform.position = new Vector3(arm01.transform.position.x + delta.x, arm01.transform.position.y + delta.y, arm01.transform.position.z + delta.z);
			cyraliaBody.transform.position = new Vector3(cyraliaBody.transform.position.x + delta.x, cyraliaBody.transform.position.y + delta.y, cyraliaBody.transform.position.z + delta.z);
			spineAnim.timeScale = 1;

			if(inRadius)
			{
				inRadius = false;
			}
        }
		// if maximal radius is not reached, but mouse cursor is inside of a certain radius, change arm rotation to mouse position
		else if(distance < maxRadius && distance > minRadius)
		{
			if(inputGameObject.transform.position.x < arm01.transform.position.x-0.25f)
			{
				// factor1 is 0 at minRadius and 1 at maxRadius. It blends each joint from crunched
				// to stretched.
				float factor1 = Utils.convertRange(minRadius, maxRadius, 0,1, distance);
				float[] arm = new float[]{0,0,0};

				// arm01 GO rotates to the mouse position
				arm01.transform.rotation = Quaternion.LookRotation(Vector3.forward,  inputGameObject.transform.position - arm01.transform.position);
				
				// arm02 and arm03 rotate to their specific positions
				arm[0] = arm01.transform.localRotation.eulerAngles.z + Utils.convertRange(0,1,armCrunched[0],armStretched[0], factor1);
				arm[1] = Utils.convertRange(0,1,armCrunched[1],armStretched[1], factor1);
				arm[2] = Utils.convertRange(0,1,armCrunched[2],armStretched[2], factor1);

				arm01.transform.localRotation = Quaternion.Euler(new Vector3(arm01.transform.localRotation.eulerAngles.x, arm01.transform.localRotation.eulerAngles.y, arm[0]));
				arm02.transform.localRotation = Quaternion.Euler(new Vector3(arm02.transform.localRotation.eulerAngles.x, arm02.transform.localRotation.eulerAngles.y, arm[1]));
				arm03.transform.localRotation = Quaternion.Euler(new Vector3(arm03.transform.localRotation.eulerAngles.x, arm03.transform.localRotation.eulerAngles.y, arm[2]));

				// hand rotates differently: it always looks at the mouse position
				hand.transform.rotation = Quaternion.LookRotation(Vector3.forward,  inputGameObject.transform.position - hand.transform.position);

				// adjust scale of stick to fit new rotation of hand
				stick.transform.localScale = new Vector3(stick.transform.localScale.x, Vector3.Distance(inputGameObject.transform.position, stick.transform.position), stick.transform.localScale.z);

				// after calculation of arm position adjust arm and body position

				float factor2 = Utils.convertRange(0,0.5f,0,1, Mathf.Abs(factor1-0.5f));
				factor2 = bodyMovementMultiplier.Evaluate(factor2);
				spineAnim.timeScale = factor2;
				SoundFX.setVolume(factor2*0.2f, "feet","SFX");

				arm01.transform.position = new Vector3(arm01.transform.position.x + delta.x*factor2 , arm01.transform.position.y + delta.y*factor2, arm01.transform.position.z + delta.z*factor2);
				cyraliaBody.transform.position = new Vector3(cyraliaBody.transform.position.x + delta.x*factor2, cyraliaBody.transform.position.y + delta.y*factor2, cyraliaBody.transform.position.z + delta.z*factor2);

				if(!inRadius)
				{
					inRadius = true;
				}
			}
		}

		// Release mutes both loops and pauses the secondary arm. A press resumes the arm and
		// restores the base loop volume.
		if(Input.GetMouseButtonUp(0))
		{
			LeanTween.pause(secondaryArm.gameObject);
			spineAnim.timeScale = 0;
			SoundFX.setVolume(0.0f, "baseMovement","SFX");
			SoundFX.setVolume(0.0f, "feet","SFX");
		}
		else if(Input.GetMouseButtonDown(0))
		{
			LeanTween.resume(secondaryArm.gameObject);
			SoundFX.setVolume(0.65f, "baseMovement","SFX");
		}

		// sound effect for fast movements of the stick
		if(Vector3.Distance(lastInputPosition, inputGameObject.transform.position) > 1.75f && playFastSoundCounter > 0.8f)
		{
			SoundFX.playSound("fastMovement","SFX");
			playFastSoundCounter = 0;
		}
		playFastSoundCounter += Time.deltaTime;

		// only necessary for calculation of position delta
		lastInputPosition = inputGameObject.transform.position;
		// lastDistance is written here but not read after Awake.
		lastDistance = distance;
	}

	void liftArm(float value)
	{
		armLiftvalue = value;
		secondaryArm.liftArm(value);
	}

	void startNewArmLift()
	{
		// Each tween goes from the current lift to a new random lift in 0..1 over 0.3 to 0.6
		// seconds, then chains itself again.
		LeanTween.value(secondaryArm.gameObject, liftArm, armLiftvalue, Random.Range(0f,1f), Random.Range(0.3f,0.6f)).setOnComplete(startNewArmLift);
	}

}
