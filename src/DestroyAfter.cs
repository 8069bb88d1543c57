using UnityEngine;

public class DestroyAfter : MonoBehaviour {

    public float delay = 1;

    // Use this for initialization
    void Start()
    {
        // The object is destroyed delay seconds after its first frame.
        Destroy(gameObject, delay);
    }

}
