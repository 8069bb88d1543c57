/*
 * On enable, sets the LoadingCameraGplay field of view linearly from height over width. A
 * 1920x1080 landscape screen (ratio 0.5625) gives about 49.7.
 */
using UnityEngine;

public class LoadingFormGplay : MonoBehaviour
{
    private void OnEnable()
    {
        float yScreen = (float)Screen.height / Screen.width;

        // y = 75.960175x + 7.0198717
        float fieldOfView = 75.960175f * yScreen + 7.0198717f;

        GameObject.Find("LoadingCameraGplay").GetComponent<Camera>().fieldOfView = fieldOfView;
    }
}
