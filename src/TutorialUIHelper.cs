/*
 * On start, points the canvas at the main camera unless snake is set, and sets its plane distance.
 * When the same object has no Tutorial, it tints the first child's image black at 40 percent
 * alpha. The Turn methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialUIHelper : MonoBehaviour
{

    public float planeDistance=8f;
    bool anim;
    public Vector3 x;
    public bool snake;

    void Start()
    {
        if (!snake)
        {
            GetComponent<Canvas>().worldCamera = Camera.main;
        }
        GetComponent<Canvas>().planeDistance= planeDistance;
        if (GetComponent<Tutorial>() == null)
        {
            transform.GetChild(0).GetComponent<Image>().color = new Color(0, 0, 0, 0.4f);
        }        
    }
    public void TurnOn(){
    }
    public void TurnOff(){
    }
    public void TurnAnimOn(){
    }
    public void TurnAnimOff(){
    }
}
