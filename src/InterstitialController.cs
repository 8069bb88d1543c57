/*
 * Guards interstitial requests so the same location is not requested twice in a row and a stalled
 * request is cleared automatically. ShowInterstitial records the location, starts a two-second
 * timer coroutine and passes the lowercased location name to CommunicationController.
 * InterstitialOpened stops the timer; the timer running out, InterstitialNoFill or
 * InterstitialClosed resets the recorded location so the next request can go through.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Events;

public class InterstitialController : MonoBehaviour
{

    public UnityEvent onNextLevelInterstitial;

    public enum InterstitialLocationType
    {
        NOT_INITIALIZED,
        ENTRY_CONTINUE
    }

    public static InterstitialController interstitialController;

    private DateTime timeWhenLastInterstitialWasClosed;

    private static int minTimeBetweenAdsMS = 60000;

    /// <summary>
    /// Starts at NOT_INITIALIZED, the enum default, and returns to it on every reset, so a request
    /// for NOT_INITIALIZED is always ignored.
    /// </summary>
    public InterstitialLocationType lastInterstitialLocationInvokeType;

    private bool skipIntersttitialFinishedProcedure = false;

    private float safeSwitchIntersttitalCorutineTime = 2f; //sekund

    public InterstitialController()
    {
        interstitialController = this;
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        timeWhenLastInterstitialWasClosed = DateTime.Now.AddMilliseconds(-minTimeBetweenAdsMS); //da se ne bi poklopilo da se nece pokazati u prvom ekranu
    }

    public void ShowInterstitial(InterstitialLocationType interstitialLocationType)
    {
        if(lastInterstitialLocationInvokeType == interstitialLocationType)return;

        lastInterstitialLocationInvokeType = interstitialLocationType;

        StartSafeSwitch();

        Debug.Log("____ InterstitialController ShowInterstitial ShowInterstitial");

        CommunicationController.communicationController.ShowInterstitial(ReturnInterstitialLocationTypeToString(interstitialLocationType));
    }

    private void StartSafeSwitch()
    {
        skipIntersttitialFinishedProcedure = false;
        // Stops any running timer first so only one runs. StopCoroutine with a string stops only
        // coroutines started with the same string, so both calls must stay string-based.
        StopCoroutine("SafeInterstitialSwitchCorutine");
        StartCoroutine("SafeInterstitialSwitchCorutine");
    }

    private void StopSafeSwitch()
    {
        StopCoroutine("SafeInterstitialSwitchCorutine");
    }

    private IEnumerator SafeInterstitialSwitchCorutine()
    {
        yield return new WaitForSeconds(safeSwitchIntersttitalCorutineTime);
        InterstitialNoFill();
        skipIntersttitialFinishedProcedure = true;
    }

    public void InterstitialClosed()
    {
        timeWhenLastInterstitialWasClosed = DateTime.Now;
        ResetLastInvokeType();
    }

    public void InterstitialOpened()
    {
        StopSafeSwitch();
    }

    public void InterstitialNoFill()
    {
        StopSafeSwitch();
        ResetLastInvokeType();
    }

    private void ResetLastInvokeType()
    {
        lastInterstitialLocationInvokeType = InterstitialLocationType.NOT_INITIALIZED;
    }

    private string ReturnInterstitialLocationTypeToString(InterstitialLocationType location)
    {
        // Lowercases the enum name, so ENTRY_CONTINUE becomes entry_continue.
        return Enum.GetName(location.GetType(), location).ToLower();
    }
}
