/*
 * Checks that objects are dropped onto this trigger in a set order. On mouse release, overlapping
 * the expected entry of correctObjects moves the shared index forward, and overlapping any other
 * object plays an error sound.
 */
using UnityEngine;

public class TriggerEnterError : MonoBehaviour {

    public GameObject[] correctObjects;
    private bool wrongObjEntered;
    private bool correctObjEntered;

    private bool checkMouseUp = true;

    /// <summary>
    /// Static, so every instance shares the progress; once every correct object is matched,
    /// triggers are ignored.
    /// </summary>
    public static int correctObjectIndex;

    // Use this for initialization
    void Start () {
        // Each instance's Start resets the shared index to the first object.
        correctObjectIndex = 0;
    }
	
	// Update is called once per frame
	void Update () {
        // Only a release is judged. OnTriggerExit clears both flags, so an object moved away
        // before release is not judged.
        if (Input.GetMouseButtonUp(0)) {
            if(wrongObjEntered && !correctObjEntered)
            {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.ERROR);
                wrongObjEntered = false;
                correctObjEntered = false;
            }
            else if(!wrongObjEntered && correctObjEntered)
            {
                correctObjectIndex++;
                 wrongObjEntered = false;
                correctObjEntered = false;
            }
        }
	}


    void OnTriggerEnter(Collider other)
    {
        if (correctObjectIndex >= correctObjects.Length)
            return;
        // Example: when the index is 1, only correctObjects[1] counts as right; entering
        // correctObjects[0] again counts as wrong.
        if (other.gameObject != correctObjects[correctObjectIndex])
        {
            wrongObjEntered = true;
            correctObjEntered = false;
        }
        else
        {
            wrongObjEntered = false;
            correctObjEntered = true;
        }
    }

    public void CheckMouseUp(bool check)
    {
        checkMouseUp = check;
    }

    void OnTriggerExit(Collider other)
    {
        wrongObjEntered = false;
        correctObjEntered = false;
    }
}
