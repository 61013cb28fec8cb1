/*
 * Pans an orthographic camera by dragging, with the mouse on desktop and the first touch on
 * mobile. Input handlers record world-space touch points: TouchBegan sets the anchor, TouchMoved
 * tracks the latest point, and TouchRelease adds a flick of inertia. LateUpdate then eases the
 * camera toward the mirrored drag target, clamps it, and tweens it back if it leaves the
 * horizontal band. The static enable flag gates all of this, and the static instance lets other
 * code reset or stop the drag.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
	[Range(0.0f, 30.0f)]
	public float speed = 5.0f; // limits speed of camera tracking.

	public Camera targetCamera; // the camera that will be controlled.
	
	private Touch touch;

	Vector3 currentTouchPosition = Vector3.zero; // the most recent touch position.
	Vector3 previousTouchPosition; // the second most recent touch position.

	/// <summary>
	/// Holds the inspector speed from Awake, because speed itself is later halved or zeroed on
	/// release.
	/// </summary>
	float maxSpeed;
	float xDistance;
	float yDistance;
	float xMirrorPosition;
	float yMirrorPosition;
	public float releaseFactor = 6f;

	public bool clamped;

	public bool scrollVertical = true;
	public bool scrollHorizontal = true; 
	Vector3 firstTouchPosition = Vector3.zero;

	Vector3 offset = Vector3.zero; // offset of primary touch position on X, Y plane relative to target's localPosition.
	Vector3 targetCameraPosition = Vector3.zero;

	float initialOrthographicSize;
	Vector2 yClamp;
	Vector2 xClamp;
	float difference;
	bool moveBack;
	
	/// <summary>
	/// Direction of the last camera move ("left"/"right", "top"/"bottom"), which sets the sign of
	/// the release inertia.
	/// </summary>
	string hDir = string.Empty;
	string vDir = string.Empty;

	static bool enable;

	public static CameraDrag instance;
	public static bool touchBegan = false;

	Vector3 lastCamPos;
	
	void Awake()
	{
		instance = this;
		touchBegan = false;
		// Must run before any release or setEnable changes speed, or the original value is lost.
		maxSpeed = speed;
		initialOrthographicSize = targetCamera.orthographicSize;
	}
	
	void Update()
	{
		if (enable)
		{
            if (!Application.isMobilePlatform)
            {
                // NOTE: behaviours below used for testing in browser and standalone.
                // Left click and Right click both supported.
                if (Input.GetMouseButtonDown(1))
                {
                    TouchBegan(Input.mousePosition);
                }

                if (Input.GetMouseButtonDown(0))
                {
                    TouchBegan(Input.mousePosition);
                }
                else if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
                {
                    if (touchBegan)
                    {
                        TouchRelease();
                    }
                }

                if (touchBegan)
                {
                    TouchMoved(Input.mousePosition);                                       
                }
            }
            else
            {
                OnSceeenTouch();
            }
		}
	}
	
	void OnSceeenTouch()
	{
		if (Input.touchCount > 0) // happens if there is at least one touch.
		{
			Touch onScreenTouch = Input.GetTouch(0);
			
			if (onScreenTouch.phase == TouchPhase.Began)
			{
				TouchBegan(onScreenTouch.position);
			}
			else if (onScreenTouch.phase == TouchPhase.Moved)
			{
				TouchMoved(onScreenTouch.position);
			}
			else if (onScreenTouch.phase == TouchPhase.Ended || onScreenTouch.phase == TouchPhase.Canceled)
			{
				TouchRelease();
			}
		}
	}

	/// <summary>
	/// Begins and releases at the same point, so current equals previous and the inertia is 0.
	/// Release therefore zeroes speed and offset, and any glide stops.
	/// </summary>
	public static void resetTouchPositions()
	{
		instance.TouchBegan(Input.mousePosition);
		instance.TouchRelease();
	}

	/// <summary>
	/// Turning off zeroes speed and offset, so the camera stays put if it is later re-enabled
	/// without a new touch.
	/// </summary>
	public static void setEnable(bool enabled)
	{
		enable = enabled;
		if (!enable)
		{
			instance.speed = 0;
			instance.offset.x = instance.offset.y = 0;
		}
	}

	/// <summary>
	/// Toggles the component itself, which stops Update and LateUpdate, separately from the static
	/// enable flag.
	/// </summary>
	public static void setGameObjectActive(bool active)
	{
		if (instance)
		{
			instance.enabled = active;		
		}
	}
	
	void LateUpdate()
	{
		if (enable)
		{	
			// Bounds are ±500 vertically and ±500 × aspect horizontally. With a 16:9 aspect, x is
			// clamped to about ±889.
			difference = 500f;

			if (difference > 0)
			{
				xClamp.x = -difference * targetCamera.aspect;
				xClamp.y = difference * targetCamera.aspect;
				yClamp.x = -difference;
				yClamp.y = difference;
			}
			else
			{
				xClamp.x = difference * targetCamera.aspect;
				xClamp.y = -difference * targetCamera.aspect;
				yClamp.x = difference;
				yClamp.y = -difference;
			}
			
			LerpToTouchPosition();
		}
	}
	
	Vector3 setTouchPoint(Vector2 screenTouchPosition)
	{
		// NOTE: for 3D, the camera's z position must be of the correct distance from the env., or the TouchProjection() returns the wrong projection.
		Vector3 screenPoint = new Vector3(screenTouchPosition.x, screenTouchPosition.y, -targetCamera.transform.position.z * 2f);
		return targetCamera.ScreenToWorldPoint(screenPoint);
	}
	
	/// <summary>
	/// All three points start equal, so the drag distance is 0. The mirror target then equals the
	/// current camera position, and nothing jumps on touch.
	/// </summary>
	void TouchBegan(Vector2 screenTouchPosition)
	{
		// The target's position is remembered. 
		// An offset is calculated between the touch's projected position and the target's position.
		LeanTween.cancel(gameObject);

		touchBegan = true;
		moveBack = false;
		speed = maxSpeed;
		targetCameraPosition = targetCamera.transform.position;
		lastCamPos = targetCamera.transform.position;
		previousTouchPosition = setTouchPoint(screenTouchPosition);
		firstTouchPosition = setTouchPoint(screenTouchPosition);
		currentTouchPosition = setTouchPoint(screenTouchPosition);
		offset = currentTouchPosition - targetCameraPosition;
	}
	
	void TouchMoved(Vector2 screenTouchPosition)
	{
		previousTouchPosition = currentTouchPosition;
		currentTouchPosition = setTouchPoint(screenTouchPosition);		
	}
	
	/// <summary>
	/// Inertia has the magnitude of the last frame's touch delta and is pushed in the drag
	/// direction. If the camera moved right, the touch moved left, so the inertia is negated. For
	/// example, a delta of 0.5 with releaseFactor 6 adds 3 units.
	/// </summary>
	void TouchRelease()
	{
		speed = maxSpeed / 2f;

		//fake inertia
		float xInertia = Mathf.Abs(currentTouchPosition.x - previousTouchPosition.x);
		if (hDir == "right")
		{
			xInertia = -xInertia;
		}

		float yInertia = Mathf.Abs(currentTouchPosition.y - previousTouchPosition.y);
		if (vDir == "bottom")
		{
			yInertia = -yInertia;
		}
		
		currentTouchPosition.x = currentTouchPosition.x + xInertia * releaseFactor;
		currentTouchPosition.y = currentTouchPosition.y + yInertia * releaseFactor;

		// This is only zero when the last frame had no movement. Speed 0 then makes the lerp
		// factor 0 and freezes the camera.
		if (Vector2.Distance(currentTouchPosition, previousTouchPosition) == 0)
		{
			speed = 0;
			offset.x = offset.y = 0;
		}
		
		touchBegan = false;
	}
	
	void LerpToTouchPosition()
	{
		targetCameraPosition = targetCamera.transform.position;

		xDistance = (currentTouchPosition.x) - (firstTouchPosition.x);
		yDistance = (currentTouchPosition.y) - (firstTouchPosition.y);

		// The target is the anchor minus (offset + drag), so the camera moves opposite the finger.
		// With the camera at 0, a touch at 2 and a drag of +3, the target is 2 − (2 + 3) = −3.
		xMirrorPosition = firstTouchPosition.x - (offset.x + xDistance);
		yMirrorPosition = firstTouchPosition.y - (offset.y + yDistance);
		
		float movespeed = speed;
		if (touchBegan)
		{
			// While a touch is held, the camera follows at 15. With smoothDeltaTime ≈ 0.0167, that
			// closes about 25% of the gap per frame.
			movespeed = 15f;			
		}

		targetCameraPosition.x = Mathf.Lerp(targetCameraPosition.x, xMirrorPosition, movespeed * Time.smoothDeltaTime);
		targetCameraPosition.y = Mathf.Lerp(targetCameraPosition.y, yMirrorPosition, movespeed * Time.smoothDeltaTime);
		targetCameraPosition.x = Mathf.Clamp(targetCameraPosition.x, xClamp.x, xClamp.y);
		targetCameraPosition.y = Mathf.Clamp(targetCameraPosition.y, yClamp.x, yClamp.y);

		// At a bound, the anchor and offset are rebased to the current touch, so dragging back
		// moves the camera immediately without first undoing the overshoot.
		if (clamped)
		{
			if (targetCameraPosition.x == xClamp.x || targetCameraPosition.x == xClamp.y)
			{
				firstTouchPosition.x = currentTouchPosition.x;
				offset.x = currentTouchPosition.x - targetCameraPosition.x;
			}

			if (targetCameraPosition.y == yClamp.x || targetCameraPosition.y == yClamp.y)
			{
				firstTouchPosition.y = currentTouchPosition.y;
				offset.y = currentTouchPosition.y - targetCameraPosition.y;
			}
		}

		float xResult = targetCameraPosition.x;
		float yResult = targetCameraPosition.y;

		if (!scrollHorizontal)
		{
			xResult = targetCamera.transform.position.x;
		}
		
		if (!scrollVertical)
		{
			yResult = targetCamera.transform.position.y;
		}

		Vector3 posResult = new Vector3(xResult, yResult, targetCamera.transform.position.z);

		// Outside x between −2 and 62, a released camera is not set directly. One easeOutQuart
		// tween is started to x = 60 if it is past 10, otherwise to 0. moveBack blocks further
		// moves until the next TouchBegan.
		if (!moveBack && (touchBegan || (posResult.x > -2f && posResult.x < 62f)))
		{
			targetCamera.transform.position = posResult;	
		}
		
		else if (!moveBack)
		{
			moveBack = true;

			float desiredX = 0f;
			if (posResult.x > 10f)
			{
				desiredX = 60f;
			}

			float time = 0.8f;
			LeanTween.moveLocalX(gameObject, desiredX, time).setEase(LeanTweenType.easeOutQuart);
		}
		
		if (targetCamera.transform.position.x > lastCamPos.x)
		{
			hDir = "right";
		}
		else
		{
			hDir = "left";
		}

		// An increasing y is recorded as "bottom", and TouchRelease negates the vertical inertia
		// on that value.
		if (targetCamera.transform.position.y > lastCamPos.y)
		{
			vDir = "bottom";
		}
		else
		{
			vDir = "top";
		}

		lastCamPos = targetCamera.transform.position;
	}
}
