/*
 * Acts as one target slot in a stained-glass matching puzzle. A piece is placed by hiding the
 * piece object and activating the slot's child whose index equals the piece's colorID, while
 * current remembers the placed piece. The static VitrazPiece.selected carries a piece chosen by
 * click. CheckPlace compares the slot's ID with the placed colorID, reports the result to the hint
 * system under stepToFinish and asks VitrazCounter to check for completion. After each click, the
 * ZoomAnimation three levels up refreshes its sprites.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VitrazHelper : MonoBehaviour {
    public VitrazCounter vc;
    public GameObject current;
    public int ID;
    public bool goodPlace = false;
    public int stepToFinish = 0;

    public GameObject pointer;

    /// <summary>
    /// Covers three cases: a swap when the slot is filled and a piece is selected, a removal when
    /// only the slot is filled, and an insertion when only a piece is selected. With neither, it
    /// only logs before CheckPlace runs.
    /// </summary>
    public void ClickOnPlace () {
        if (current != null && VitrazPiece.selected != null) {
            Debug.Log("Remove & Add");
            // The old piece reappears in the tray and its color child is hidden before current is
            // replaced; unlike the other two cases, no sound plays here.
            current.gameObject.SetActive(true);
            transform.GetChild(current.GetComponent<VitrazPiece>().colorID).gameObject.SetActive(false);
            current = VitrazPiece.selected;
            transform.GetChild(VitrazPiece.selected.GetComponent<VitrazPiece>().colorID).gameObject.SetActive(true);
            VitrazPiece.selected.gameObject.SetActive(false);
            VitrazPiece.selected = null;
            // Clearing otherObj keeps a later Release of this piece from acting on a slot it
            // touched earlier.
            current.GetComponent<VitrazPiece>().otee.otherObj = null;
        } else if (current != null && VitrazPiece.selected == null) {
            Debug.Log("Just remove");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            current.gameObject.SetActive(true);
            transform.GetChild(current.GetComponent<VitrazPiece>().colorID).gameObject.SetActive(false);
            current.GetComponent<VitrazPiece>().otee.otherObj = null;
            current = null;
            VitrazPiece.selected = null;
        } else if (VitrazPiece.selected != null && current == null) {
            Debug.Log("Just add");
            SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.PIECE_RELEASE);
            transform.GetChild(VitrazPiece.selected.GetComponent<VitrazPiece>().colorID).gameObject.SetActive(true);
            current = VitrazPiece.selected;
            current.GetComponent<VitrazPiece>().otee.otherObj = null;
            VitrazPiece.selected.gameObject.SetActive(false);
            VitrazPiece.selected = null;
        } else {
            Debug.Log("Error");
        }

        CheckPlace();
        transform.parent.parent.parent.GetComponent<ZoomAnimation>().GetNewSpritesForFadeOut();
    }

    public void CheckPlace () {
        if (current != null) {
            // Example: a slot with ID 3 holding a colorID 3 piece marks stepToFinish done, while a
            // colorID 5 piece marks it not done.
            if (ID == current.GetComponent<VitrazPiece>().colorID) {

                goodPlace = true;

                // While the hint is playing, a correct placement also removes this slot's collider
                // so the slot no longer takes clicks.
                if (HintWithAssets.instance.playHint) {
                    DestroySelfCollider();
                }

                HintWithAssets.instance.SetStepDone(stepToFinish);

                // Once steps 3 through 6 are all done, the colliders of helpers 1, 4, 5 and 7 are
                // removed and listener 2 of the mini-game controller is turned off, so vc.helpers
                // needs at least eight entries.
                if (HintWithAssets.instance.stepsDone[3] && HintWithAssets.instance.stepsDone[4] && HintWithAssets.instance.stepsDone[5] && HintWithAssets.instance.stepsDone[6] == true) {
                    vc.helpers[1].GetComponent<VitrazHelper>().DestroySelfCollider();
                    vc.helpers[4].GetComponent<VitrazHelper>().DestroySelfCollider();
                    vc.helpers[5].GetComponent<VitrazHelper>().DestroySelfCollider();
                    vc.helpers[7].GetComponent<VitrazHelper>().DestroySelfCollider();
                    vc.transform.GetChild(0).GetComponent<MiniGameContrloller>().DeactivateListenerOnClose(2);
                }
               
                
                vc.CheckFinish();
                // If this slot's pointer is showing, a correct placement also removes the collider
                // and hides the pointer.
                if (pointer.activeSelf) {
                    DestroySelfCollider();
                    pointer.SetActive(false);
                    return;
                }

            } else {
                goodPlace = false;
                HintWithAssets.instance.SetStepNotDone(stepToFinish);
            }
        } else {
            goodPlace = false;
            HintWithAssets.instance.SetStepNotDone(stepToFinish);
        }
    }

    public void DestroySelfCollider () {
        Destroy(GetComponent<BoxCollider>());
        
        return;
    }

    public void Clear () {
        // Only a wrongly placed piece goes back to the tray; a correct one stays in the slot.
        if (goodPlace == false && current != null) {
            current.gameObject.SetActive(true);
            transform.GetChild(current.GetComponent<VitrazPiece>().colorID).gameObject.SetActive(false);
            current.GetComponent<VitrazPiece>().otee.otherObj = null;
            current = null;
            VitrazPiece.selected = null;
        }
    }
    

}
