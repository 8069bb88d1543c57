using UnityEngine;

/// <summary>
/// Holds an array of points and has no behaviour yet.
/// </summary>
public class BallBıologyMove : MonoBehaviour
{
    public GameObject[] poınts;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
