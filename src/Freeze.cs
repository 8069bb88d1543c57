/*
 * A component whose Start and Update are both empty, so it adds no behaviour of its own.
 */
using UnityEngine;

public class Freeze : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
