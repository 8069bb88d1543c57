/*
 * For the first four levels (ids 0 to 3), reads the saved score in "points"; a value other than -1
 * means the level was played before. In that case it marks the tutorial steps done and turns on
 * the gameplay parts the tutorial would otherwise enable. Unplayed levels set notTutorial instead,
 * and other ids only log. For the unplayed level with id 3, it also adds one hint when none are
 * left.
 */
using UnityEngine;

public class TutorialAfterFinished : MonoBehaviour
{
    bool notTutorial;
    bool tutorialDone;
    void Start()
    {
        switch (GetComponent<Level>().id)
        {

            case 0://Lvl 1
                // The points array is indexed by level id, and -1 marks a level never finished.
                if(PlayerPrefsX.GetIntArray("points")[GetComponent<Level>().id]!=-1){
                    GetComponent<HintWithAssets>().SetStepDone(0);
                    transform.GetChild(0).GetComponent<BackgroundController>().enabled=true;
                    tutorialDone=true;
                }else{
                    notTutorial=true;
                }
                break;
            case 1://Lvl 2
                if(PlayerPrefsX.GetIntArray("points")[GetComponent<Level>().id]!=-1){
                    GetComponent<HintWithAssets>().SetStepDone(0);
                    tutorialDone=true;
                }else{
                    notTutorial=true;
                }
                break;
            case 2://Lvl 3
                if(PlayerPrefsX.GetIntArray("points")[GetComponent<Level>().id]!=-1){
                    GetComponent<HintWithAssets>().SetStepDone(0);
                    GetComponent<HintWithAssets>().SetStepDone(1);
                    GetComponent<HintWithAssets>().SetStepDone(2);
                    GetComponent<AccelerometerShake>().enabled=true;
                    transform.GetChild(1).GetComponent<BoxCollider>().enabled=true;
                    // The zoom tutorial on child 13 is turned off since the shake and collider are
                    // already on.
                    transform.GetChild(13).GetComponent<ZoomTutorial>().enabled=false;
                    tutorialDone=true;
                }else{
                    notTutorial=true;
                }
                break;
            case 3://Lvl 4
                if(PlayerPrefsX.GetIntArray("points")[GetComponent<Level>().id]!=-1){
                    GetComponent<HintWithAssets>().SetStepDone(0);
                    // Turns step 4's first listener on for runtime and removes the level's first
                    // finish listener.
                    GetComponent<HintWithAssets>().steps[4].SetPersistentListenerState(0,UnityEngine.Events.UnityEventCallState.RuntimeOnly);
                    GetComponent<Level>().DeactivateListenerOnFinish(0);
                    transform.GetChild(1).GetComponent<BackgroundController>().enabled=true;
                    Debug.Log("BIBLIOTEKA");
                    tutorialDone=true;
                }else{
                    // This ensures a first-time player of this level has at least one hint to use.
                    if(PlayerPrefs.GetInt("hintsLeft")<=0){
                        Debug.Log("0 hints");
                        PlayerPrefsController.instance.AddHints(1);
                    }
                    notTutorial=true;
                }
                break;
            
            default:
                Debug.Log("Not tutorial playing again");
                break;
        }
    }
    void Update()
    {
    }

    public void SetNotTutorial(bool value){
        notTutorial=value;
    }
}
