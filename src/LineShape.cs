/*
 * Counts trigger entries for one shape and, once every collider has been entered, hides the trail
 * objects the colliders recorded and shows slika. A static count shared by all shapes triggers the
 * level's zoomOut when it reaches pieces, while DeleteTrails restarts only this shape's count.
 */
using UnityEngine;

public class LineShape : MonoBehaviour
{
	public GameObject slika;
	public GameObject[] colliders;

	public int pieces;
	/// <summary>
	/// Shared by every LineShape, and each instance's Start sets it back to zero.
	/// </summary>
	public static int allPiecesCounter;

	int localCounter;

	// Start is called before the first frame update
	void Start()
	{
		localCounter = 0;
		allPiecesCounter = 0;
	}

	// Update is called once per frame
	void Update()
	{

	}
	public void Enter()
	{
		localCounter++;

		// With three colliders, the third Enter completes the shape.
		if(colliders.Length <= localCounter)
		{
			Finish();
			allPiecesCounter++;
			if(allPiecesCounter >= pieces)
			{
				GameObject.FindGameObjectWithTag("level").GetComponent<Animator>().SetTrigger("zoomOut");
			}
		}
	}
	public void Finish()
	{
		foreach(GameObject collider in colliders)
		{
			if(collider.GetComponent<OnTriggerEnterEvent>().otherObj!=null)
			{
				collider.GetComponent<OnTriggerEnterEvent>().otherObj.SetActive(false);
			}
		}
		slika.SetActive(true);
	}
	public void DeleteTrails()
	{
        localCounter = 0;
        foreach (GameObject collider in colliders)
        {
            if (collider.GetComponent<OnTriggerEnterEvent>().otherObj != null)
            {
                collider.GetComponent<OnTriggerEnterEvent>().otherObj.SetActive(false);
            }
        }
    }
	public void EnableColliders()
	{
           Collider[] colliders = GetComponentsInChildren<Collider>();
           foreach (Collider collider in colliders)
           {
               collider.enabled = true;
           }
	}
}
