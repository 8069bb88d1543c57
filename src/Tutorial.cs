/*
 * Steps through a sequence of dialog UnityEvents. Start fires the first one unless gym is set, and
 * each background click after a 0.3 second lock fires the next. After the last one it fires
 * onAllFinishedDialogs and hides itself. Texts are filled from static strings and rewritten only
 * when the saved language differs from the one last applied. Enabling shows the LevelUI child at
 * index 7, and disabling hides it and cancels pending invokes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class Tutorial : MonoBehaviour
{
    public static Tutorial instance;
    bool canClick;
    int index;
    public bool gym;
    [SerializeField]private string oldLanguage="";
    public UnityEvent onAllFinishedDialogs;
    public UnityEvent[] dialogs;
    /// <summary>
    /// Static dialog strings, assigned elsewhere, are copied into the matching txt fields by
    /// ChangeText.
    /// </summary>
    public static string dialog1,dialog2,dialog3,dialog4,dialog5,dialog6,dialog7,dialog8,dialog9,dialog10,dialog11,dialog12,dialog13,dialog14;
    public Text txt1,txt2,txt3,txt4,txt5,txt6,txt7,txt8,txt9,txt10,txt11,txt12,txt13,txt14;
    public static string tapToContinue;
    public Text tapToContinueText;
    /// <summary>
    /// Set by other code; Update consumes it only while canClick is true.
    /// </summary>
    public static bool clickOnBackground;


    private void Start()
    {
        instance = this;
        GetComponent<Canvas>().worldCamera = Camera.main;
        clickOnBackground = false;
        if (!gym)
        {
            dialogs[0].Invoke();
        }        
        index = 0;
        ChangeText();
    }

    void OnEnable(){
        ChangeText();
        if (!gym)
        {
            // The UI child is shown 0.02 seconds after enabling, and clicks open another 0.3
            // seconds after that.
            Invoke("OnEnableF", 0.02f);
        }
        if (tapToContinueText != null)
        {
            tapToContinueText.enabled = false;
        }
    }
    void OnEnableF()
    {
        LevelController.instance.LevelUI.transform.GetChild(7).gameObject.SetActive(true);
        Invoke("Delay", .3f);
    }
    void OnDisable(){
        canClick=false;
        LevelController.instance.LevelUI.transform.GetChild(7).gameObject.SetActive(false);
        CancelInvoke();
    }

    private void ChangeText(){
        // When the stored language equals the one applied last, nothing is rewritten, so texts
        // change only after a language change.
        if(oldLanguage.Equals(PlayerPrefs.GetString("language"))){
            return;
        }
        if(tapToContinueText!=null){
            tapToContinueText.text=tapToContinue;
        }
        if(txt1!=null){
            txt1.text=dialog1;
        }
        if(txt2!=null){
            txt2.text=dialog2;
        }
        if(txt3!=null){
            txt3.text=dialog3;
        }
        if(txt4!=null){
            txt4.text=dialog4;
        }
        if(txt5!=null){
            txt5.text=dialog5;
        }
        if(txt6!=null){
            txt6.text=dialog6;
        }
        if(txt7!=null){
            txt7.text=dialog7;
        }
        if(txt8!=null){
            txt8.text=dialog8;
        }
        if(txt9!=null){
            txt9.text=dialog9;
        }
        if(txt10!=null){
            txt10.text=dialog10;
        }
        if(txt11!=null){
            txt11.text=dialog11;
        }
        if(txt12!=null){
            txt12.text=dialog12;
        }
        if(txt13!=null){
            txt13.text=dialog13;
        }
        if(txt14!=null){
            txt14.text=dialog14;
        }
        oldLanguage=PlayerPrefs.GetString("language");
    }
    void Update()
    {
        if(clickOnBackground && canClick){
            clickOnBackground=false;
            // For example, with 3 dialogs Start fires dialog 0, the first two clicks fire 1 and 2,
            // and the third reaches index 3 and finishes.
            index++;
            if(index<dialogs.Length){
                canClick=false;
                Invoke("Delay",0.3f);
                dialogs[index].Invoke();
            }else{
                onAllFinishedDialogs.Invoke();
                gameObject.SetActive(false);
            }
        }
        // Under a parent named "2(Clone)", zoom is switched off again on every frame.
        if(transform.parent.gameObject.name == "2(Clone)"){
            TouchController.zoomEnabled=false;
        }
    }
    void Delay()
    {
        tapToContinueText.enabled=true;
        canClick=true;
    }

    public void DisableListenerOnAllFinishedDialogs(int index){
        // The argument is a persistent listener index, and it shadows the index field.
        onAllFinishedDialogs.SetPersistentListenerState(index,UnityEngine.Events.UnityEventCallState.Off);
    }
   

    /// <summary>
    /// Ends the tutorial at once: it fires the finish event and hides the object, whatever dialog
    /// is current.
    /// </summary>
    public void OnDisableHint(){
        onAllFinishedDialogs.Invoke();
        gameObject.SetActive(false); 
    }

}
