/*
 * Plays a timed logo intro and then loads scene index 1. The Kontrola coroutine waits between
 * steps and bumps the stanje counter, and Update reads stanje each frame. Depending on the step,
 * Update shows a star, shrinks one line, or darkens the ambient light. At the end it fades to
 * dark, loads the scene, starts background music when the Muzika preference is "a", and shows the
 * loader. Any key while canSkip is true stops the coroutine and goes straight to the fade and
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour
{


	public AudioSource Klip1;
	public AudioSource Klip2;
	string rez;
	public GameObject Finalna;
	public GameObject NarandzastaPoz;
	public GameObject BelaPozadina;
	public GameObject Kockica;
	public GameObject Prekriveno;
    public GameObject darkFill;
    public GameObject zvezdica1;
    public GameObject zvezdica2;
    public GameObject Linije;
    public GameObject Linija1;
    public GameObject Linija2;
    public GameObject Linija3;
    public GameObject Linija4;
    public GameObject Linija5;
    public GameObject Linija6;
    public GameObject Linija7;
    public GameObject loader;

    GameObject loadingBarScale;
    GameObject continueButton;

    bool loaderActive;
    float timeee;
    float totalTime;
	// Use this for initialization
	void Start ()
	{
       // Skipping is allowed from the first frame. It is turned off again once either path has
       // begun its final fade.
       canSkip = true;
       // Started by name, so SkipLogo can stop it with StopCoroutine("Kontrola"). The string
       // overload only stops coroutines started by string.
       StartCoroutine("Kontrola");
    }
	/// <summary>
	/// Starts at -1, which matches no branch in Update. The coroutine raises it one step at a time
	/// up to 9.
	/// </summary>
	int stanje = -1;
    float korak = .1f;
	IEnumerator Kontrola()
	{
		
		yield return new WaitForSeconds(2.0f);
        stanje++;
        Linije.SetActive(true);
		Prekriveno.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        stanje++;
        yield return new WaitForSeconds(.5f);
			Klip1.Play();
		    yield return new WaitForSeconds(.5f);
		BelaPozadina.SetActive(true);
        Finalna.SetActive(true);
		stanje++;
        Kockica.GetComponent<Animation>().Play("Kockica");
        yield return new WaitForSeconds(0.166f);
        stanje++;
        yield return new WaitForSeconds(0.166f);
        stanje++;
        yield return new WaitForSeconds(0.166f);
        stanje++;
        yield return new WaitForSeconds(0.166f);
        stanje++;
        yield return new WaitForSeconds(0.166f);
        stanje++;
        yield return new WaitForSeconds(0.166f);
        stanje++;
        yield return new WaitForSeconds(0.166f);
        NarandzastaPoz.GetComponent<Animation>().Play("narHide");
        Prekriveno.GetComponent<Animation>().Play("sakrij");
        yield return new WaitForSeconds(.25f);
			Klip2.Play();
				yield return new WaitForSeconds(.75f);

        stanje++;
        yield return new WaitForSeconds(2f);
        // Cleared before the fade, so a key press can't start SkipLogo's fade and load on top of
        // this one.
        canSkip = false;
            darkFill.SetActive(true);
            darkFill.GetComponent<Animation>().Play("FadeInDark");
            yield return new WaitForSeconds(1.0f);
        Debug.Log("sledeca scena");
        // The scene load takes effect on the next frame, so the music and loader steps below still
        // run in this one.
        SceneManager.LoadScene(1);
        if (PlayerPrefs.GetString("Muzika") == "a")
        {
            GameObject.Find("HolderZvuci").SendMessage("UpaliPozadinsku");
        }
        if (loader != null)
        {
            loader.SetActive(true);
        }
    }

    void LoaderZaReklamu()
    {
        // loaderActive is set only when LoadingBarScal is found.
        loadingBarScale = GameObject.Find("LoadingBarScal");

        // Needs a LoadingBar object with at least two children; child 1 is kept as the continue
        // button.
        continueButton = GameObject.Find("LoadingBar").transform.GetChild(1).gameObject;

        if (loadingBarScale != null)
        {
            loaderActive = true;
        }
    }

    void AktivirajContinueButton()
    {
        // Uses the continueButton found in LoaderZaReklamu, so that method must run first. Hides
        // the first child of the same parent and shows the button.
        continueButton.transform.parent.GetChild(0).gameObject.SetActive(false);
        continueButton.SetActive(true);
    }
    public bool canSkip;
    // Update is called once per frame
    void Update ()
	{
		// Input.anyKeyDown also fires on mouse button presses.
		if (Input.anyKeyDown && canSkip)
		{
            SkipLogo();
        }

        // Runs every frame. Activating a star that is already active changes nothing.
        if (stanje == 0)
        {
            zvezdica1.SetActive(true);
        }
        else if (stanje == 1)
        {
            zvezdica2.SetActive(true);
        }
        else if (stanje == 2)
        {
            // MoveTowards takes Y toward 0 by at most 7.53 units per second. From a Y of 1 that
            // takes about 0.13 s.
            Linija1.transform.localScale = Vector3.MoveTowards(Linija1.transform.localScale, new Vector3(1.0f, 0, 1), Time.deltaTime * 7.53f);
        }
        else if (stanje == 3)
        {
            Linija2.transform.localScale = Vector3.MoveTowards(Linija2.transform.localScale, new Vector3(1.0f, 0, 1), Time.deltaTime * 6.0f);
        }
        else if (stanje == 4)
        {
            Linija3.transform.localScale = Vector3.MoveTowards(Linija3.transform.localScale, new Vector3(1.0f, 0, 1), Time.deltaTime * 6.77f);
        }
        else if (stanje == 5)
        {
            Linija4.transform.localScale = Vector3.MoveTowards(Linija4.transform.localScale, new Vector3(1.0f, 0, 1), Time.deltaTime * 7.53f);
        }
        else if (stanje == 6)
        {
            Linija5.transform.localScale = Vector3.MoveTowards(Linija5.transform.localScale, new Vector3(1.0f, 0, 1), Time.deltaTime * 6.0f);
        }
        else if (stanje == 7)
        {
            Linija6.transform.localScale = Vector3.MoveTowards(Linija6.transform.localScale, new Vector3(1.0f, 0, 1), Time.deltaTime * 7.53f);
        }
        else if (stanje == 8)
        {
            Linija7.transform.localScale = Vector3.MoveTowards(Linija7.transform.localScale, new Vector3(1.0f, 0, 1), Time.deltaTime * 7.0f);
        }
        else if (stanje == 9)
        {
            // Lerp by 4 times deltaTime each frame closes a fixed share of the remaining gap. The
            // light nears black without exactly reaching it.
            RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, Color.black, Time.deltaTime * 4.0f);
        }
    }

    void KliknutoContinue()
    {
        
    }


    void AnimateButton(GameObject btn, int Onoff)
    {
    }

    private string RaycastFunct(Vector3 tach)
    {
        return "";

    }

    /// <summary>
    /// Public, so it can be called from outside this class as well as from the key check in Update.
    /// </summary>
    public void SkipLogo()
    {
        StopCoroutine("Kontrola");
        canSkip = false;
        darkFill.SetActive(true);
        darkFill.GetComponent<Animation>().Play("FadeInDark");

        // The 1 s delay matches the wait after FadeInDark in Kontrola, so the fade finishes before
        // the scene changes.
        Invoke("delay", 1f);
    }
    void delay()
    {
        SceneManager.LoadScene(1);
        // Kontrola was stopped before it could start the background music, so it starts here.
        if (PlayerPrefs.GetString("Muzika") == "a")
        {
            GameObject.Find("HolderZvuci").SendMessage("UpaliPozadinsku");
        }
    }
}
