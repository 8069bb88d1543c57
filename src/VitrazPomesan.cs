/*
 * Rebuilds an image from four pieces by turning on one child per piece and marking the matching
 * hint step done. AddPiece takes a child index directly. AddPieceClick maps the name of the
 * selected asset bar item to a child and also removes that item from the bar. Both methods share
 * the piece count and raise onAllPieces when it reaches four.
 */
using UnityEngine;
using UnityEngine.Events;



public class VitrazPomesan : MonoBehaviour
{
    private int pieces = 0;
    public UnityEvent onAllPieces;

    public static VitrazPomesan instance;
    public GameObject ceo;
    public AssetBar ab;

    public GameObject background;

    public GameObject pointerPokret;
    public GameObject pointerKlik;


    private void Awake()
    {
        instance = this;
    }
    public void AddPiece(int index)
    {
        transform.GetChild(index).gameObject.SetActive(true);
        // The count goes up on every call, even for a repeated index, and onAllPieces fires only
        // when the count equals exactly 4.
        pieces++;
        if (pieces == 4)
        {
            onAllPieces.Invoke();
        }


        switch (index)
        {
            default: break;
            // Child indices 0 to 3 map to hint steps 9, 7, 8 and 6 in that order.
            case 0: HintWithAssets.instance.SetStepDone(9); break;
            case 1: HintWithAssets.instance.SetStepDone(7); break;
            case 2: HintWithAssets.instance.SetStepDone(8); break;
            case 3: HintWithAssets.instance.SetStepDone(6); break;
        }
    }

    public void AddPieceClick()
    {
        if (AssetBar.selected != null)
        {
            // The piece is counted before the name is checked, so a name that matches no case
            // still adds to the count.
            pieces++;
            switch (AssetBar.selected.name)
            {
                case "14.6.AB-vitraz-deo7":
                    transform.GetChild(0).gameObject.SetActive(true);
                    HintWithAssets.instance.SetStepDone(9);
                    break;
                case "14.6.AB-vitraz-deo15":
                    transform.GetChild(2).gameObject.SetActive(true);
                    HintWithAssets.instance.SetStepDone(8);
                    break;
                case "14.6.AB-vitraz-deo10":
                    transform.GetChild(1).gameObject.SetActive(true);
                    HintWithAssets.instance.SetStepDone(7);
                    break;
                case "14.6.AB-vitraz-deo4":
                    transform.GetChild(3).gameObject.SetActive(true);
                    HintWithAssets.instance.SetStepDone(6);
                    break;
                default:
                    Debug.Log("Error");
                    break;
            }
            // Removes the parent of the selected object from the asset bar, not the selected
            // object itself.
            ab.RemoveFromAssets(AssetBar.selected.transform.parent.gameObject);
            pointerPokret.SetActive(false);


            if (pieces == 4)
            {
                onAllPieces.Invoke();
            }
        }
    }
}
