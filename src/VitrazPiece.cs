/*
 * Lets a puzzle piece be selected by click or dragged onto a slot. Click stores the piece in the
 * static selected field shared by all pieces, so one piece is selected at a time. Press records
 * the pointer's world position, and Drag moves the piece by each pointer movement since then.
 * Release places or swaps the piece into the slot that the trigger helper otee last touched, then
 * returns the piece to startPos.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VitrazPiece : MonoBehaviour {
    public static GameObject selected = null;

    public int colorID;
    public Transform startPos;

    Vector3 oldPosition;

    public OnTriggerEnterEvent otee;

    public void Click() {
        VitrazCounter.instance.DeactivateAllAnimations();
        selected = gameObject;
        GetComponent<Animator>().SetBool("pulse", true);
        Debug.Log(selected.name);
        return;
    }

    public void Drag() {
        // Screen z is set to the piece's distance from the camera, so ScreenToWorldPoint lands at
        // the piece's depth.
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        Vector3 mouseWorldPos = Camera.main.ScreenToWorldPoint(mousePos);
        // Moves by the pointer's change since the previous call: a piece at x 2, a previous
        // pointer at x 1 and a new pointer at x 1.5 give x 2.5. World z is then forced to 8 before
        // the result is converted to the parent's local space.
        Vector3 offsetPosition = (transform.position - ((oldPosition - mouseWorldPos)));
        offsetPosition.z = 8;
        Vector3 convertedPointA = transform.parent.InverseTransformPoint(offsetPosition);
        transform.localPosition = convertedPointA;
        oldPosition = mouseWorldPos;
    }

    public void Press() {
        Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z - Camera.main.transform.position.z);
        oldPosition = Camera.main.ScreenToWorldPoint(mousePos);
        SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_HOLD);
    }

    public void Release() {
        // If the slot is empty, it shows this colorID, takes this piece as current and scores it
        // through CheckPlace.
        if (otee != null && otee.otherObj != null && otee.otherObj.GetComponent<VitrazHelper>().current == null) {
            otee.otherObj.transform.GetChild(colorID).gameObject.SetActive(true);
            otee.otherObj.GetComponent<VitrazHelper>().current = gameObject;
            otee.otherObj.GetComponent<VitrazHelper>().CheckPlace();
            gameObject.SetActive(false);
            selected = null;
            VitrazCounter.instance.DeactivateAllAnimations();
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            otee.otherObj = null;
        } else if (otee.otherObj != null && otee.otherObj.GetComponent<VitrazHelper>().current != null) {
            otee.otherObj.transform.GetChild(otee.otherObj.GetComponent<VitrazHelper>().current.GetComponent<VitrazPiece>().colorID).gameObject.SetActive(false);
            otee.otherObj.transform.GetChild(colorID).gameObject.SetActive(true);
            otee.otherObj.GetComponent<VitrazHelper>().current.SetActive(true);
            otee.otherObj.GetComponent<VitrazHelper>().current = gameObject;
            otee.otherObj.GetComponent<VitrazHelper>().CheckPlace();
            gameObject.SetActive(false);
            selected = null;
            VitrazCounter.instance.DeactivateAllAnimations();
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            otee.otherObj = null;
        }

        // Runs in every case, so a drop onto no slot clears the selection and snaps the piece
        // back; a placed piece is also moved to startPos while inactive.
        selected = null;
        VitrazCounter.instance.DeactivateAllAnimations();
        otee.otherObj = null;
        transform.position = startPos.position;
        transform.parent.parent.parent.GetComponent<ZoomAnimation>().GetNewSpritesForFadeOut();

    }
}
