/*
 * Sets up the level canvas on Start: binds it to the main camera at planeDistance, tints its first
 * child 40% black unless a Tutorial component is present, and shrinks that child to zero scale
 * while the level UI is inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCanvas : MonoBehaviour {

    public static LevelCanvas instance;
    public float planeDistance = 8f;
    bool anim;

    // Use this for initialization
    void Start () {
        instance = this;
        GetComponent<Canvas>().worldCamera = Camera.main;
        GetComponent<Canvas>().planeDistance = planeDistance;

        if (GetComponent<Tutorial>() == null)
            transform.GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);

        if (!LevelController.instance.LevelUI.activeInHierarchy)
        {
            instance.transform.GetChild(0).transform.localScale = Vector3.zero;
        }
    }

    public Vector3 x;

    public void TurnOn()
    {
    }

    public void TurnOff()
    {
    }
    public void TurnAnimOn()
    {
    }
    public void TurnAnimOff()
    {
    }
    
}
