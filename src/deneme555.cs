/*
 * Records the object's position and the pointer's world point when pressed. Pressed and Draging
 * both project the pointer at the object's own depth.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class deneme555 : MonoBehaviour
{
    Vector3 startPosition;
    Vector3 startMousePosition;
    bool moveEnabled = false;

    public void Pressed()
    {
        moveEnabled = true;
        startPosition = transform.position;
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        startMousePosition = Camera.main.ScreenToWorldPoint(pos);
    }

    public void Relese()
    {
        // Sets moveEnabled to true, the same value that Pressed sets.
        moveEnabled = true;
    }


    public void Draging()
    {
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 mousePosition = Camera.main.ScreenToWorldPoint(pos);
    }
}
