/*
 * Runs a real-money purchase through PlayFab with Steam as the payment provider, one purchase at a
 * time. StartPurchase opens an order and OnSuccessfulStartPurchase pays for it; the flow then
 * waits until SuccessfulMicrotransactionCallback or BadMicrotransactionCallback is called. A
 * confirmed order grants the item through CommunicationController. startedPurchase and the blocked
 * buttons mark a purchase in progress, and each failure path resets them and shows a problem
 * panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

//skripta za konekciju sa steamom, placanje i autorizaciju

public class SteamScript : MonoBehaviour {

    public GameObject problemPurchasingObj;
    public GameObject problemPurchasingObjLevelUI;
    public GameObject shop;

    /// <summary>
    /// Request list reused for every purchase; it is cleared and then holds a single item.
    /// </summary>
    List<ItemPurchaseRequest> ipr = new List<ItemPurchaseRequest>();

    public string GetSteamAuthTicket()
    {
        return "";
    }

    public static SteamScript instance;

    public Button blockButton;
    public Button blockButtonUI;

    bool startedPurchase = false;
    /// <summary>
    /// Saved by the start step and read later by the confirm step and the grant.
    /// </summary>
    string orderID;
    string in_app_id;

    /// <summary>
    /// false disables both buttons and their BackButton components during a purchase, and true
    /// enables them again.
    /// </summary>
    private void BlockButtons(bool b)
    {
        blockButton.interactable = b;
        blockButton.GetComponent<BackButton>().enabled = b;
        blockButtonUI.interactable = b;
        blockButtonUI.GetComponent<BackButton>().enabled = b;
    }

    void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        LogInOnSteam();
        startedPurchase = false;
    }

    //login
    void LogInOnSteam()
    {
    }

    void OnSuccessfulLogin(LoginResult obj)
    {
        Debug.Log("Login successful!");
    }

    //koda na kog se poziva
    public void StartPurchase(string playFabitemID, string inAppId)
    {
        try
        {
            // A second request while one is pending is ignored.
            if (startedPurchase)
            {
                Debug.Log("Microtransaction already started");
                return;
            }

            BlockButtons(false);

            startedPurchase = true;

            in_app_id = inAppId;

            ItemPurchaseRequest ipr1 = new ItemPurchaseRequest();
            ipr.Clear();
            ipr1.ItemId = playFabitemID;
            ipr1.Quantity = 1;
            ipr.Add(ipr1);

            // Results arrive later through the callbacks. The catch below covers only exceptions
            // thrown while sending the request.
            PlayFabClientAPI.StartPurchase(new StartPurchaseRequest() { Items = ipr }, OnSuccessfulStartPurchase, OnFailed);
        }
        catch (Exception e)
        {
            BadMicrotransactionCallback();
        }
    }

    //minicijalizacija placanja
    private void OnSuccessfulStartPurchase(StartPurchaseResult spr)
    {
        try
        {
            // ConfirmPurchase needs this order id later.
            orderID = spr.OrderId;

            Debug.Log("StartPurchase successful!");
            //autorizacija placanja
            PlayFabClientAPI.PayForPurchase(new PayForPurchaseRequest() { Currency = "RM", OrderId = spr.OrderId, ProviderName = "Steam" }, OnSuccessfulPayForPurchase, OnFailed);
        }
        catch (Exception e)
        {
            BadMicrotransactionCallback();
        }
    }

    //Placanje napisano
    private void OnSuccessfulPayForPurchase(PayForPurchaseResult pfp)
    {
        // Success here does not finish the purchase; startedPurchase stays true until one of the
        // public callbacks runs.
        Debug.Log("PayForPurchase successful! waiting for response ( Game must be open directly from steam! )");
    }

    public void SuccessfulMicrotransactionCallback()
    {
        try
        {
            // Uses the orderID saved by OnSuccessfulStartPurchase, so it is meaningful only after
            // that step.
            PlayFabClientAPI.ConfirmPurchase(new ConfirmPurchaseRequest() { OrderId = orderID }, OnSuccessfulConfirmPurchase, OnFailed);
            
        }
        catch (Exception e)
        {
            BadMicrotransactionCallback();
        }
    }

    //potvrda na kraju
    private void OnSuccessfulConfirmPurchase(ConfirmPurchaseResult cpr)
    {
        Debug.Log("ConfirmPurchase successful");

        // The grant uses the in-app id passed to StartPurchase, not the PlayFab item id.
        CommunicationController.communicationController.ConsumableInAppBought(in_app_id);

        startedPurchase = false;
        BlockButtons(true);
    }

    public void BadMicrotransactionCallback()
    {
        Debug.Log("Microtransaction canceled or login error");

        startedPurchase = false;

        // Which problem panel appears depends on whether the shop is open.
        if (shop.activeSelf)
        {
            problemPurchasingObj.SetActive(true);
        }else
        {
            problemPurchasingObjLevelUI.SetActive(true);
        }        
       
        BlockButtons(true);
    }

    //kod za error
    private void OnFailed(PlayFabError error)
    {
        Debug.Log("Failed: " + error.GenerateErrorReport());

        BadMicrotransactionCallback();
    }

    void OnFailedLogin(PlayFabError error)
    {
        Debug.Log("Login error! trying again in 5 seconds");
        // Retries the login step after 5 seconds.
        Invoke("LogInOnSteam", 5.0f);
    }

}
