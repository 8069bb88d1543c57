/*
 * Shows a fading prompt in certain sound minigame levels when sound is off in settings or device
 * volume is below 3. It removes the prompt when the player taps, the level changes, or sound
 * becomes available. CheckSound starts FadeIn, and 2 seconds later SetInteractable either fades
 * out at once when no background is opened or allows tap-to-quit. Update picks FadeOut while
 * cloudVisible is true. FadeIn and FadeOut share alpha and each stops the other, so a fade resumes
 * from the current value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TurnOnSound : MonoBehaviour {
    public static TurnOnSound instance;
    private bool cloudVisible,canQuit;
    public Image background;
    public Text text,tapToContinue;
    private bool canClick;
    private GameObject currentLevel;
    private float alpha;
    private Coroutine FadeInCorutine,FadeOutCorutine;

    void Awake(){
        instance=this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The background, message and tap hint all start fully transparent.
        Color temp=background.color;
        temp.a=0;
        background.color=temp;

        temp=text.color;
        temp.a=0;
        text.color=temp;

        temp=tapToContinue.color;
        temp.a=0;
        tapToContinue.color=temp;

    }
    public void CheckSound(){
        if(IsMiniGameWithSound()){
            if(!PlayerPrefsX.GetBool("sound",true) || CommunicationController.communicationController.CheckDeviceVolume()<3){
                // The current level is stored so Update can detect a level change and drop the
                // prompt.
                currentLevel=Level.instance.gameObject;
                cloudVisible=true;
                FadeInCorutine=StartCoroutine(FadeIn());
                Invoke("SetInteractable",2);
            }
        }
    }
    void Update(){
        if(cloudVisible == true){
            // A tap only counts after SetInteractable has set canQuit.
            if((canQuit && Input.GetMouseButton(0)) || currentLevel!=Level.instance.gameObject){
                canQuit=false;
                FadeOutCorutine=StartCoroutine(FadeOut());
            }else if(PlayerPrefsX.GetBool("sound",true) == true && CommunicationController.communicationController.CheckDeviceVolume() >= 3){
                canQuit=false;
                FadeOutCorutine=StartCoroutine(FadeOut());
            }
            // While a minigame animator is in front the prompt stays up; FadeOut starts once the
            // last minigame is checked and none is in front.
            if(BackgroundController.instance!=null && canQuit){                
                for (int i = 0; i < BackgroundController.instance.miniGames.Length; i++)
                {
                    // Returns at the first minigame whose Animator has Front set; with an empty
                    // miniGames array the loop never runs and nothing fades.
                    if(BackgroundController.instance.miniGames[i].GetComponent<Animator>() != null && BackgroundController.instance.miniGames[i].GetComponent<Animator>().GetBool("Front")){
                        Debug.Log("Some minigame opened");
                        return;//Ako je minigame otvoren onda nema potrebe voditi dalje se daljni nije otvoren pa nastavlja dalje
                    }else if(i == BackgroundController.instance.miniGames.Length - 1){
                        Debug.Log("No more minigames can fadeout");
                        FadeOutCorutine=StartCoroutine(FadeOut());
                        canQuit=false;
                    }
                }
            }
        }
    }

    void SetInteractable(){
        if(BackgroundController.instance.opened == null){
            FadeOutCorutine=StartCoroutine(FadeOut());
        }else{
            canQuit=true;
        }
    }

    bool IsMiniGameWithSound(){
        // The prompt applies only to this fixed list of level IDs.
        if(LevelController.currentLevelID==35 || //Lvl 35 minigame with sound
            LevelController.currentLevelID==67 || //Lvl 67 minigameGreatBallz
            LevelController.currentLevelID==78 || //Lvl 78 smile
            LevelController.currentLevelID==88 || //Lvl 88 cat
            LevelController.currentLevelID==122 //Lvl 122 stone game
        ){
            return true;
        }
        return false;
    }

    IEnumerator FadeIn(){
        background.gameObject.SetActive(true);
        if(FadeOutCorutine!=null){
            StopCoroutine(FadeOutCorutine);
        }
        // Alpha rises 0.03 per frame. The background is last set while alpha is below 0.7, about
        // 0.69, so it stays semi-transparent while the text keeps rising to about 0.99 before the
        // loop ends.
        while(alpha<=1){
            if(alpha<0.7f){
                Color tempc=background.color;
                tempc.a=alpha;
                background.color=tempc;
            }
            Color temp=text.color;
            temp.a=alpha;
            text.color=temp;

            temp=tapToContinue.color;
            temp.a=alpha;
            tapToContinue.color=temp;

            alpha+=0.03f;
            yield return null;
        }
        yield return null;
    }

     IEnumerator FadeOut(){
        if(FadeInCorutine!=null){
            StopCoroutine(FadeInCorutine);
        }
        cloudVisible=false;//don't use it for updating again
         // Alpha is lowered before it is applied, so the last frame sets a value just below zero;
         // starting from a half-finished FadeIn takes fewer frames.
         while(alpha>=0){
            alpha-=0.03f;
            if(alpha<0.7f){
                Color tempc=background.color;
                tempc.a=alpha;
                background.color=tempc;
            }
            Color temp=text.color;
            temp.a=alpha;
            text.color=temp;

            temp=tapToContinue.color;
            temp.a=alpha;
            tapToContinue.color=temp;

            yield return null;
        }
        // Touch input is given back only after the prompt is fully faded.
        TouchController.interactable = true;
        background.gameObject.SetActive(false);
        yield return null;
    }
}
