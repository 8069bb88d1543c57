/*
 * Sets the field of view of this camera and touchCamera as a linear function of screen height over
 * width, and publishes it and zoom limits through TouchController's statics. It also sorts the
 * screen into an AspecRatio bucket. Start runs once: it sets up both cameras, enables
 * LevelController, classifies the screen and zooms fully out. Update repeats the field-of-view
 * step whenever the screen size changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetCameraFieldOfView : MonoBehaviour
{
	public enum AspecRatio
	{
		_9_16 = 0,
		_9_15 = 1,
		_10_16 = 2,
		_10_15 = 3,
		_3_4 = 4,
		_1_2 = 5,
		_1_19 = 6
	}

	public Camera touchCamera;
	/// <summary>
	/// Static, so the bucket chosen by GetScreenAspectRatio is shared by all instances and can be
	/// read without a reference.
	/// </summary>
	public static AspecRatio myAspectRatio;
	private Camera cam;
	private float kolicnik;
	private float lastHeight;
	private float lastWidth;

	private void Start()
	{
		cam = GetComponent<Camera> ();

		int displayWidth		= Screen.width;
		int displayHeight		= Screen.height;


		float ratio = (float)displayHeight / displayWidth;

		// Example: a 1080 by 1920 portrait screen gives ratio 1.778 and FOV about 75.960175 *
		// 1.778 + 7.0199 = 142.1.
		float FOV = 75.960175f * ratio + 7.0198717f;

		cam.fieldOfView = FOV;
		touchCamera.fieldOfView = FOV;
		GetComponent<LevelController> ().enabled = true;

		TouchController.StartFieldOfView = FOV;
		// This is set before GetScreenAspectRatio runs, so that method's last branch can still
		// lower the limit to 0 on screens wider than 2732 pixels.
		TouchController.maxZoomZ = 4;


		GetScreenAspectRatio ();
		TouchController.instance.SetClampBetween ();
		TouchController.instance.ZoomOutAndDisableZoom ();
	}

	private void Update()
	{
		// lastHeight and lastWidth start at 0, so the first Update always takes this branch.
		if(lastHeight != Screen.height || lastWidth != Screen.width)
		{
			int displayWidth		= Screen.width;
			int displayHeight		= Screen.height;

			float ratio = (float)displayHeight / displayWidth;

			float FOV = 75.960175f * ratio + 7.0198717f;


			if (cam != null)
			{
				cam.fieldOfView = FOV;
			}
			TouchController.StartFieldOfView = FOV;
			lastHeight = Screen.height;
			lastWidth = Screen.width;

			TouchController.instance.SetClampBetween ();
		}
	}


	/// <summary>
	/// Buckets height/width into the AspecRatio enum, checked from widest down, so each branch only
	/// sees ratios below the previous threshold.
	/// </summary>
	private void GetScreenAspectRatio()
	{
			int displayWidth		= Screen.width;
			int displayHeight		= Screen.height;

		kolicnik = (float)displayHeight / displayWidth;

		if (kolicnik >= 2.1f) {
			myAspectRatio = AspecRatio._1_2;
		} else if (kolicnik >= 1.84f) {
			myAspectRatio = AspecRatio._1_19;
		} else if (kolicnik > 1.71f) {
			myAspectRatio = AspecRatio._9_16;
		} else if (kolicnik > 1.61f) {
			myAspectRatio = AspecRatio._9_15;
		} else if (kolicnik > 1.51f) {
			myAspectRatio = AspecRatio._10_16;
		} else if (kolicnik > 1.41f) {
			myAspectRatio = AspecRatio._10_15;
		} else {
			myAspectRatio = AspecRatio._3_4;
			if (displayWidth > 2732)
				TouchController.maxZoomZ = 0.0f;
		}		

		// Pinch zoom speed scales with height/width, e.g. 1.778 gives 0.00711 units per pixel of
		// finger spread.
		TouchController.perspectiveZoomSpeed = kolicnik * 0.004f;
	}
}
