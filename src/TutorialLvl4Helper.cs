/*
 * Runs the help-button tutorial. SetPointerOnHelpBtn finds the UI tagged levelUI, shows the
 * pointer, hint icon and background, and hides both arrows until Delay shows them 0.6 seconds
 * later. While disabled is true, Update turns BackButton.listenEscape off on every frame.
 */
using UnityEngine;

public class TutorialLvl4Helper : MonoBehaviour
{
    public static bool disabled;
    public void Start(){
        // The flag is static, so Start resets it for each new level.
        disabled = false;
    }
    public void SetPointerOnHelpBtn(){
        disabled = true;
        // Arrows are hidden now and shown again by Delay, so they appear after the pointer fades
        // in.
        Invoke("Delay",.6f);
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).gameObject.SetActive(true);// pointer Help
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).transform.GetChild(0).gameObject.SetActive(false);//arrow
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(12).transform.GetChild(0).gameObject.SetActive(false);//arrow useHint
        
        
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).GetComponent<FadeInImage>().FadeIn();//pointer
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(14).GetComponent<HintBtnHelper>().PointTo();//hint icon
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(14).gameObject.SetActive(true);//hint icon
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(13).gameObject.SetActive(true);//Bcg

    }
    public void SetPointOnUseHintBtn(){
    }
    private void Delay(){
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(12).transform.GetChild(0).gameObject.SetActive(true);//arrow useHint
        GameObject.FindGameObjectWithTag("levelUI").transform.GetChild(11).transform.GetChild(0).gameObject.SetActive(true);//arrow
    }
    void Update(){
        if(disabled){
            BackButton.listenEscape=false;
        }
    }
}
