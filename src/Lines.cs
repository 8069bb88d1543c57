/*
 * Spawns a linePrefab child at the pointer on press, keeps it under the pointer while moving, and
 * hides its mesh on release. OnMove and OnRelese need OnPress to have run first so that line is
 * set.
 */
using UnityEngine;

public class Lines : MonoBehaviour
{
    public GameObject linePrefab;
    private GameObject line;

    public void OnPress()
    {
        // The depth is this object's z minus the camera's z, so the point lands on this object's
        // plane.
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 targetPos1 = Camera.main.ScreenToWorldPoint(pos);
        targetPos1.z -= 0.01f;
        line = Instantiate(linePrefab, targetPos1, Quaternion.identity, transform);
        line.gameObject.name = "line";
    }
    public void OnMove()
    {
        Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 targetPos1 = Camera.main.ScreenToWorldPoint(pos); ;
        targetPos1.z -= 0.01f;
        line.transform.position = targetPos1;
    }


    public void OnRelese()
    {
        line.GetComponent<MeshRenderer>().enabled = false;
    }

}
