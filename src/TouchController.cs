/*
 * Controls the level camera from mouse and touch input. It handles two-finger pinch zoom while
 * mouse button 1 is held, scroll-wheel zoom, and press, release and click events forwarded to
 * ObjectClickEvents found by raycast; MoveCamera does drag panning. Pinch zoom keeps camera z
 * between 0 (fully out) and 4, and x and y stay inside bounds measured by SetClampBetween and
 * applied by ClampBaseOnViewport. oldPosition serves both as the drag anchor and as the stop
 * signal for the GoToPosition glide, while korutinaPocela blocks pinch zoom during that glide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine;

public class TouchController : MonoBehaviour
{

	public static float StartFieldOfView;
	public static float maxZoomZ;

	GameObject pressed;
	public static bool isZooming;
	public Camera touchCamera;
	private Camera camera;
	public static bool zoomEnabled;
	public static TouchController instance;
	public static bool interactable = true;

	// zoom speed
	public float cameraZoomSpeed;
	public static float perspectiveZoomSpeed;

	public Vector3 direction;
	float distance;

	public bool locked = false;
    private bool korutinaPocela = false;

	//Clamp
	float clampBetweenX;
	float clampBetweenY;

	//MoveCamera
	Vector3 oldPosition;

	// Use this for initialization
	private void Awake()
	{
		oldPosition = Vector3.zero;
		// An anchor whose x and y are zero means no drag is in progress. z is 8 minus the camera
		// z, the depth used for screen-to-world conversions in this class.
		oldPosition.z = 8 - transform.position.z;

		instance = this;
		camera = GetComponent<Camera> ();
		zoomEnabled = true;
		interactable = true;
	}

	public void SetInteractable(bool isInteractable)
	{
		interactable = isInteractable;
	}

	bool IsMiniGameOpened()
	{
		if (BackgroundController.instance != null && BackgroundController.instance.opened != null)
			return true;

		if (BackgroundControllerMuzickoLvl1.instance != null && BackgroundControllerMuzickoLvl1.instance.opened != null)
			return true;
		return false;
	}

	bool IsPressedOnBackground()
	{
		if (pressed.GetComponent<BackgroundController> () != null
		    || pressed.GetComponent<BackgroundControllerMuzickoLvl1> () != null
		    || pressed.GetComponent<ObjectClickEvents> () != null
		)
			return true;
		return false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetMouseButton (1) && zoomEnabled && !IsMiniGameOpened() && HintWithAssets.hintPlaying == -1)
		{
			// Pinch zoom is allowed only when nothing is pressed or the pressed object is a
			// background or clickable object.
			if (pressed == null || (pressed.GetComponent<BackgroundController> () != null || pressed.GetComponent<BackgroundControllerMuzickoLvl1> () != null || pressed.GetComponent<ObjectClickEvents> () != null ) )
			{
				if (!Level.doorOpened && !LevelController.instance.LevelUIDialogs.activeSelf)
				{
					// The first qualifying frame only records the pinch midpoint and spread; later
					// frames zoom, except while GoToPosition is gliding.
					if (!isZooming)
					{
						isZooming = true;
						TakeZoomDirection();
						return;
					}
                    else if (!korutinaPocela)
					{
						Zoom();
					}
					return;
				}
			}
		}

		if (Input.mouseScrollDelta.y != 0f && zoomEnabled && !IsMiniGameOpened() && HintWithAssets.hintPlaying == -1 && !Level.doorOpened && !LevelController.instance.LevelUIDialogs.activeSelf)
		{
			if(Input.mouseScrollDelta.y > 0f)
			{
				Vector3 pos = camera.transform.position; 
				pos.z += cameraZoomSpeed * Time.deltaTime; 
				// Example: z 3.9 plus a step of 0.2 gives 4.1, which is clamped to 4, so the move
				// below is skipped and scrolling in stops at the limit.
				if(pos.z > 4f)
				{
					pos.z = 4f;
				}

				Vector3 mouseScreenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, pos.z);
				Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mouseScreenPos);
				Debug.Log (pos.z);

				if(pos.z < 4f)
				{
					// pos only supplies the depth for ScreenToWorldPoint and the limit test; the
					// camera moves toward the world point under the mouse, computed with
					// Camera.main.
					camera.transform.position = Vector3.MoveTowards(camera.transform.position, mouseWorldPos, cameraZoomSpeed * Time.deltaTime);
				}
			}
			else if(Input.mouseScrollDelta.y < 0f)
			{
				Vector3 pos = camera.transform.position; 			
				pos.z -= cameraZoomSpeed * Time.deltaTime;

				if(pos.z < 0)
				{
					pos.z = 0;
				}
				camera.transform.position = Vector3.MoveTowards(camera.transform.position, Vector3.zero, cameraZoomSpeed * Time.deltaTime);
			}
		}
		else
		{
			// Any frame that takes neither zoom path ends the pinch, so the next pinch records a
			// fresh midpoint.
			isZooming = false;

			if (Input.GetMouseButtonUp (1) && !LevelController.instance.LevelUIDialogs.activeSelf)
			{
				oldPosition = Vector3.zero;
				oldPosition.z = 8 - transform.position.z;
			}

			if (Input.GetMouseButtonDown(0) 
                && !LevelController.instance.LevelUIDialogs.activeSelf)
			{
				oldPosition = Vector3.zero;
				oldPosition.z = 8 - transform.position.z;

				// pressed stays set until the left button is released, so release and click go to
				// the object hit at press time.
				pressed = Ray ();
				if(pressed != null && pressed.GetComponent<ObjectClickEvents>() != null)
				{
					if (interactable)
						pressed.GetComponent<ObjectClickEvents> ().onPressedEvent.Invoke ();
				}
			}
			else if (Input.GetMouseButtonUp (0) && pressed != null && !LevelController.instance.LevelUIDialogs.activeSelf)
			{
				oldPosition = Vector3.zero;
				// A tap on the level's background moves a showing tutorial on to its next dialog.
				if (IsPressedOnBackground ())
					Tutorial.clickOnBackground = true;

				if(pressed.GetComponent<ObjectClickEvents>() != null)
				{
					if (interactable)
						pressed.GetComponent<ObjectClickEvents> ().onRelesedEvent.Invoke ();
					// A click fires only if the release ray hits the same object as the press.
					if (pressed == Ray ()) {
						if (interactable)
						pressed.GetComponent<ObjectClickEvents> ().onClick.Invoke ();
					}
					pressed = null;
				}
			}
		}
	}

	public GameObject Ray()
	{
		RaycastHit hit;
		// Hits are limited to 30 units from the camera.
		if (Physics.Raycast (camera.ScreenPointToRay (Input.mousePosition + Vector3.forward * 90.71f), out hit, 30f)) {

			return hit.transform.gameObject;
		}
		return null;
	}

	void TakeZoomDirection()
	{
        // Reads touch 1 as well, so it needs two touches.
        if (Input.touchCount > 1) {
            Vector3 initialPos1 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 8 - transform.position.z);
            Vector3 worldPos1 = touchCamera.ScreenToWorldPoint(initialPos1);

            Vector3 initialPos2 = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y, 8 - transform.position.z);
            Vector3 worldPos2 = touchCamera.ScreenToWorldPoint(initialPos2);

            // direction is the world midpoint of the two touches. distance is their spread in
            // screen pixels, since both points share one depth.
            direction = Vector3.Lerp (worldPos1, worldPos2, 0.5f);

            distance = Vector3.Distance (initialPos1, initialPos2);
        }
	}

	void Zoom()
	{
        if (Input.touchCount > 1) {
            Vector3 initialPos1 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y,8 - transform.position.z);

            Vector3 initialPos2 = new Vector3(Input.GetTouch(1).position.x, Input.GetTouch(1).position.y,8 - transform.position.z);

            float newDistance = Vector3.Distance(initialPos1, initialPos2);
            Vector3 newPos = transform.position;

            if(newDistance > distance && transform.position.z < 4f)
            {   //zumiranje bliza
                // The move is the per-frame change in spread times perspectiveZoomSpeed. Example:
                // a spread growing from 300 to 350 pixels at a speed of 0.00711 moves the camera
                // 0.356 units toward the midpoint.
                newPos = Vector3.MoveTowards(transform.position , direction, (newDistance-distance) * perspectiveZoomSpeed);
                newPos = ClampBaseOnViewport(newPos);
            }
            else if(newDistance < distance && transform.position.z > 0)
            {   //odlazak dalja
                newPos = Vector3.MoveTowards(transform.position , Vector3.zero, (distance-newDistance) * perspectiveZoomSpeed);
                newPos = ClampBaseOnViewport(newPos);
            }

            // Stored every frame, so each step uses only the change in spread since the previous
            // frame.
            distance = newDistance;
            newPos.z = Mathf.Clamp(newPos.z, 0, 4f);
            transform.position = newPos;
        }
	}

	public void Lock(bool isLocked)
	{
		locked = isLocked;
	}

	public void ZoomOutAndDisableZoom(float deley)
	{
		if (!locked)
			Invoke("ZoomOutAndDisableZoom", deley);
	}

	public void ZoomOutToZeroPosition()
	{
		// Snaps to the origin only when a HintWithAssets instance exists and its object is not
		// named 2(Clone).
		if (HintWithAssets.instance != null && HintWithAssets.instance.transform.gameObject.name != "2(Clone)")
			transform.position = Vector3.zero;
	}

	public void ZoomOutAndDisableZoom()
	{
        

        oldPosition = Vector3.zero;

		if (instance != null) {
			StartCoroutine (GoToPosition (Vector3.zero, 0.2f));
		}
		// Zoom is disabled at once, while the glide to the origin runs over the following frames.
		zoomEnabled = false;
	}

	public void SetZoomEnabled(bool isEnabled)
	{
		zoomEnabled = isEnabled;
	}

	public void EnableZoomAfter(float sec)
	{
		Invoke ("SetZoomTrue", sec);
	}

	public void DisableZoomAfter(float sec)
	{
		Invoke ("SetZoomFalse", sec);
	}

	void SetZoomTrue()
	{
		zoomEnabled = true;
	}

	void SetZoomFalse()
	{
		zoomEnabled = false;
	}

	public IEnumerator GoToPosition(Vector3 pos, float step)
	{
        korutinaPocela = true;      //ovaj flag sproecava da se yoom pokrene dok je kamera u transitionu

        pos = ClampBaseOnViewport (pos);
		// step is per frame and not scaled by time, so 0.2 covers 1 unit in 5 frames. The glide
		// stops early once oldPosition changes, for example when a left press sets its z to 8
		// minus the camera z.
		while (transform.position != pos && oldPosition == Vector3.zero) {
			transform.position = Vector3.MoveTowards (transform.position, pos, step);
			yield return null;
		}
		oldPosition = Vector3.zero;
        korutinaPocela = false;
		yield return null;
    }

	public void SetClampBetween()
	{
		// Measures the half-width and half-height of the view 8 units in front of the camera at
		// its current position; ClampBaseOnViewport uses these as the outer bounds.
		Vector3 bottomLeft = camera.ViewportToWorldPoint (new Vector3 (0f, 0f, 8));

		if (instance != null) {
			clampBetweenX = transform.position.x - bottomLeft.x;
			clampBetweenY = transform.position.y - bottomLeft.y;
		}
	}

	public Vector3 ClampBaseOnViewport(Vector3 position)
	{
		// The visible half-extents come from the camera's current position, not from the position
		// being clamped.
		Vector3 min = camera.ViewportToWorldPoint (new Vector3 (0f, 0f, 8 - transform.position.z));

		float viewportWidth = transform.position.x - min.x;
		float viewportHeight = transform.position.y - min.y;

		// Example: clampBetweenX 5 and a current half-width of 3 allow x from -2 to 2; when the
		// half-width equals clampBetweenX, x is pinned to 0.
		position.x = Mathf.Clamp(position.x, -clampBetweenX + viewportWidth, clampBetweenX - viewportWidth);
		position.y = Mathf.Clamp(position.y, - clampBetweenY +  viewportHeight, clampBetweenY - viewportHeight);

		return position;
	}



	public void MoveCamera()
	{
		// No panning happens at z 0, the fully zoomed-out position.
		if (transform.position.z == 0)
			return;

		if (AssetBar.selected == null && !isZooming && zoomEnabled)
		{
			// With an anchor set, the camera moves opposite to the pointer's world movement, so
			// the scene follows the finger, and the anchor then moves to the new point.
			if (oldPosition.x != 0 || oldPosition.y != 0)
			{
                if (Input.touchCount > 0)
                {
                    Debug.Log("Tester3");
                    Vector3 initialPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 8 - transform.position.z);
                    Vector3 worldPos = touchCamera.ScreenToWorldPoint(initialPos);
                    Vector3 distance = (worldPos - oldPosition);     //ovaj je pomereno
                    distance.z = 0;

                    Vector3 newPos = transform.position - distance;


                    newPos = ClampBaseOnViewport(newPos);

                    transform.position = newPos;
                    oldPosition = worldPos;
                }
                else
                {
                    Vector3 initialPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 8 - transform.position.z);
                    Vector3 worldPos = touchCamera.ScreenToWorldPoint(initialPos);
                    Vector3 distance = (worldPos - oldPosition);     //ovaj je pomereno
                    distance.z = 0;

                    Vector3 newPos = transform.position - distance;

                    newPos = ClampBaseOnViewport(newPos);

                    transform.position = newPos;
                    oldPosition = worldPos;
                }
			}
			else
			{
                // Without an anchor, a single touch or the held left button sets one. An anchor
                // that lands exactly at world x 0, y 0 still counts as none on the next frame.
                if (Input.touchCount == 1)
                {
					Vector3 initialPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 8 - transform.position.z);
					oldPosition = touchCamera.ScreenToWorldPoint(initialPos);
				}
				else if (Input.GetMouseButton (0)) {
					Vector3 initialPos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 8 - transform.position.z);
					oldPosition = touchCamera.ScreenToWorldPoint (initialPos);
				}
			}
		}
	}

}
