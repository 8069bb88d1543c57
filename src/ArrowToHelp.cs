/*
 * Shows a help pointer after the player spends a set time in a level without the door opening, and
 * shows an arrow with it the first time ever. Update adds to timePass only while a hint component
 * exists and is not playing a hint. When timePass reaches startArrowAfter with no touch and no
 * opened background, Update schedules Delay, which retries every 2 seconds until its own
 * conditions hold. After the pointer shows, a tap hides it and counting restarts, with arrowEvery
 * as the new threshold. StartCountingTimeForHelp sets both thresholds from a difficulty value, and
 * ContinueCounting resumes with 5 seconds taken off.
 */
using UnityEngine;
using UnityEngine.Events;

public class ArrowToHelp : MonoBehaviour
{
    public float startArrowAfter,arrowEvery;
    public GameObject arrow,pointer;
    public static ArrowToHelp instance;
    public float timePass;
    public bool startTimer;
    bool listenClick;
    int arrowPref;

    /// <summary>
    /// The constructor sets instance, so it points at the most recently constructed object before
    /// Awake or OnEnable run.
    /// </summary>
    public ArrowToHelp(){
        instance=this;
    }
    void OnEnable()
    {
        // Re-enabling restarts counting only while the threshold is not yet reached, and it clears
        // listenClick so a tap cannot reset the count early.
        if (timePass < startArrowAfter)
        {
            startTimer = true;
            listenClick = false;
        }
    }
    void Update()
    {
        if (startTimer == true)
        {
            // Time counts while HintWihtAssetLIST exists and is not playing; when that is not the
            // case, the HintWithAssets branch below gets the same check instead.
            if(!Level.doorOpened && HintWihtAssetLIST.instance!=null && !HintWihtAssetLIST.instance.playHint){
                if(HintWihtAssetLIST.instance!=null){
                    if(!HintWihtAssetLIST.instance.playHint){
                        timePass+=Time.deltaTime;
                    }                        
                }
            }else if(!Level.doorOpened && HintWithAssets.instance!=null){
                if(!HintWithAssets.instance.playHint){
                    if(HintWithAssets.instance!=null){
                        timePass+=Time.deltaTime;
                    }
                }
            }
            //Is not a minigame with sound that should play, otherwise TurnOnSound script is bloking this background to Fade out
            if(startArrowAfter <= timePass && !Level.doorOpened && BackgroundController.instance.opened == null && Input.touchCount==0)
            {
                // Clearing startTimer makes Update schedule Delay once per countdown instead of on
                // every frame.
                startTimer = false;
                Invoke("Delay", 1.2f);
            }
            
        }
        else
        {
            // Once the pointer has shown, any touch or mouse press hides it and starts a fresh
            // countdown from zero.
            if (listenClick == true)
            {
                if (Input.touchCount != 0 || Input.GetMouseButton(0))
                {
                    pointer.SetActive(false);
                    arrow.SetActive(false);                    
                    startTimer = true;
                    listenClick = false;
                    timePass = 0;
                }
            }
        }
        // A touch or click hides both graphics on every frame, whatever the timer state.
        if (Input.touchCount != 0 || Input.GetMouseButton(0))
        {
            pointer.SetActive(false);
            arrow.SetActive(false);
        }
        if (Level.doorOpened)
        {
            pointer.SetActive(false);
        }
    }
    void Delay()
    {
        // Besides the threshold, this also requires more than 20 seconds of counted time; if any
        // condition fails, Delay runs again 2 seconds later, and so on until all hold.
        if(!Input.GetMouseButton(0) && HintWithAssets.instance!=null  && !HintWithAssets.instance.playHint  && !HintWithAssets.instance.tutorial && !Level.doorOpened && !HintWithAssets.instance.allDone && timePass > 20){
            pointer.SetActive(true);
            // The "arrow" pref is 0 until the arrow has been shown once, so the arrow appears only
            // on the first show across sessions, while the pointer appears every time.
            arrowPref = PlayerPrefs.GetInt("arrow");
            if (arrowPref == 0)
            {
                arrow.SetActive(true);
                arrowPref = 1;
                PlayerPrefs.SetInt("arrow", arrowPref);
            }
            arrow.transform.GetChild(2).gameObject.SetActive(true);
            startTimer = false;
            listenClick = true;
            // Each countdown after the first uses arrowEvery as its threshold.
            startArrowAfter = arrowEvery;
        }else{
            Invoke("Delay",2);
        }
    }
    
    public void StartCountingTimeForHelp(bool run,int tezinaNivoa)
    {
        timePass=0;
        pointer.SetActive(false);
        arrow.SetActive(false);
        CancelInvoke();
        // A difficulty of 0 leaves the timer flags as they were; for example, tezinaNivoa 2 gives
        // startArrowAfter 2*3+20 = 26 and arrowEvery 52.
        if (tezinaNivoa != 0)
        {
            startArrowAfter=(tezinaNivoa*3)+20;
            arrowEvery=startArrowAfter*2;
            startTimer = run;
            listenClick = run;
        }
    }
    public void ContinueCounting(bool run, int tezinaNivoa)
    {
        // Takes 5 seconds off the counted time and clamps at zero, so for example 3 becomes 0.
        timePass-=5;
        if(timePass<0){
            timePass=0;
        }

        pointer.SetActive(false);
        arrow.SetActive(false);
        CancelInvoke();
        if (tezinaNivoa != 0)
        {
            startTimer = run;
            listenClick = run;
        }
    }

    public void RestartTimeForHelp(){
        timePass=0;
    }
}
