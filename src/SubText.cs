using UnityEngine;

/// <summary>
/// Has no behaviour; attaching it only marks the object.
/// </summary>
public class SubText : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
