/*
 * Narrows the camera viewport on screens wider than 16:9 and records that in a static flag.
 */
using UnityEngine;

public class ascpectTest : MonoBehaviour
{
    public static bool pomerioKameru = false;
    void Awake()
    {
        float targetaspect = 16.0f / 9.0f; //16:9
        float windowaspect = (float)Screen.width / Screen.height;
        Debug.Log("windowaspect: "+ windowaspect);
        // Windows below 1.79 keep the full viewport; past this point scaleheight is at least about
        // 1.007, so the pillarbox branch is the one taken.
        if (windowaspect < 1.79f)
        {
            return;
        }

        float scaleheight = windowaspect / targetaspect;
        Camera camera = GetComponent<Camera>();
        if (scaleheight < 1.0f)
        {
            Debug.Log("letterbox");
            Rect rect = camera.rect;

            rect.width = 1f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1 - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else
        {
            pomerioKameru = true;
            Debug.Log("pillarbox");
            // Example: a 2560x1080 window has aspect 2.370, which gives scaleheight 1.333, a width
            // of 0.75 and an x of 0.125, centring a 16:9 image.
            float scalewidth = 1 / scaleheight;
            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1f;
            rect.x = (1 - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = (rect);
        }
    }
}
