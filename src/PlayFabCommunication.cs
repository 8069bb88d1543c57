/*
 * Asks PlayFab for title data and logs every returned key and value. It logs "No versionKey" when
 * the data has no "test" key. The login callbacks only write log messages.
 */
using System.Collections.Generic;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
public class PlayFabCommunication : MonoBehaviour
{


    Dictionary<string, string> _steamInfo = new Dictionary<string, string>();

    public string Info;

    public void Start()
    {
    }
    public void ClientGetTitleData()
    {
        PlayFab.ClientModels.GetTitleDataRequest request = new PlayFab.ClientModels.GetTitleDataRequest();
        // The call is asynchronous, and only one of the two lambdas runs when the reply arrives.
        // PlayFab client calls need a logged-in session first.
        PlayFabClientAPI.GetTitleData(request,
            result =>
            {
                Debug.Log("Got the following titleData:");
                // Null data skips the loop instead of throwing, and it still reaches the key check
                // below.
                if (result.Data != null)
                foreach (var eachData in result.Data)
                {
                    Debug.Log(eachData.Key + ": " + eachData.Value);
                }
                // Null data and data without "test" both log the same message.
                if (result.Data == null || !result.Data.ContainsKey("test"))
                    Debug.Log("No versionKey");
            },
            error => {
                Debug.Log("Error");

            }
        );
    }

    private void OnLoginSuccess(LoginResult result)
    {
        Debug.Log("Congratulations, you made your first successful API call!");
    }

    private void OnLoginFailure(PlayFabError error)
    {
        Debug.LogWarning("Something went wrong with your first API call.  :(");
        Debug.LogError("Here's some debug information:");
        // GenerateErrorReport builds a readable summary of the PlayFab error.
        Debug.LogError(error.GenerateErrorReport());
    }
}
