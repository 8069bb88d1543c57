/*
 * Runs the overlay shown between levels. Enabling the object darkens the overlay, shows the
 * loading bar, blocks escape handling and unloads unused assets, after which LevelController
 * destroys the current level. EndLoading, called from outside, then waits, instantiates the next
 * level, plays the parent's NextLevel animation, fires onFadeOut and fades the overlay out before
 * the object disables itself. Zoom on TouchController is forced off every frame while this object
 * is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class LoadNextLevel : MonoBehaviour
{
    LoadNextLevel instance;
    public GameObject startScreen;
    public float toInterstitialDeley;
    public float changeLvlAfter;
    public float fadeOutAfter;
    public UnityEvent onFadeOut;

    public LoadNextLevel()
    {
        instance = this;
    }

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        BackButton.listenEscape = false;
        //Black overlay Show  
        Color tempColor = transform.GetChild(0).GetComponent<Image>().color;
        tempColor.a = 0.784f;
        transform.GetChild(0).GetComponent<Image>().color = tempColor;

        //LoadingBar enable
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);

        StartCoroutine(ObrisiResurse());
    }
    IEnumerator ObrisiResurse()
    {
        Debug.Log("resursi pozvano ObrisiResurse");
        AsyncOperation operation = Resources.UnloadUnusedAssets();
        while (!operation.isDone)
        {
            yield return null;
        }
        Debug.Log("resursi zavrsio");
        // Invoke finds the method by its name string, so renaming ToInterstitial would silently
        // stop the level teardown.
        Invoke("ToInterstitial", toInterstitialDeley);
    }

    void ToInterstitial()
    {
        LevelController.instance.DestroyCurrentNextDeactiveLvl();
    }

    public void EndLoading()
    {
        Debug.Log("_______ EndLoading");

        if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "99(Clone)")
            TouchController.instance.SetZoomEnabled(false);
        StartCoroutine(ShowNextLvl());
    }
    IEnumerator ShowNextLvl()
    {
        Debug.Log("_______ ShowNextLvl");
        if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "99(Clone)")
            TouchController.instance.SetZoomEnabled(false);
        yield return new WaitForSeconds(changeLvlAfter);
        LevelController.instance.InstantiateNextLvl();
        if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "0(Clone)")
            TouchController.instance.SetZoomEnabled(false);
        yield return new WaitForSeconds(fadeOutAfter);
        transform.parent.GetComponent<Animator>().Play("NextLevel");
        transform.GetChild(1).gameObject.SetActive(false);
        onFadeOut.Invoke();
        // For the hint object named "0(Clone)", the parent's exit state starts 37 percent of the
        // way through instead of playing NextLevel from the start.
        if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name == "0(Clone)")
        {
            TouchController.instance.SetZoomEnabled(false);
            transform.parent.GetComponent<Animator>().Play("exit", -1, 0.37f);
        }

        //Black overlay Hide
        float time = 0;
        Color tempColor = transform.GetChild(0).GetComponent<Image>().color;
        while (time < 0.5f)
        {
            // Linear fade from 0.784 to zero over half a second: at time 0.25 the alpha is 0.392.
            // Steps of 0.02 s give about 25 iterations.
            tempColor.a = -1.568f * time + 0.784f;
            transform.GetChild(0).GetComponent<Image>().color = tempColor;
            time = time + 0.02f;
            yield return new WaitForSeconds(0.02f);
        }
        BackButton.listenEscape = true;
        // Deactivating runs OnDisable, which turns zoom on. The next line still executes before
        // the coroutine stops and overrides that, keeping zoom off while the start screen is
        // visible.
        gameObject.SetActive(false);

        TouchController.zoomEnabled = !startScreen.activeInHierarchy;
    }

    private void Update()
    {
        //to se desi sa pocetka na svakom nivou
        TouchController.zoomEnabled = false;

    }

    private void OnDisable()
    {
        TouchController.zoomEnabled = true;
    }
}
