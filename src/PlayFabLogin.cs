/*
 * On Start, sets a placeholder title ID if none is configured and logs in with a fixed custom ID.
 * A successful login requests the title data and logs each entry, while a failed one logs the
 * error report.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
public class PlayFabLogin : MonoBehaviour
{
    public void Start()
    {
        // The placeholder is used only when no title ID is configured, so a real setting wins.
        if (string.IsNullOrEmpty(PlayFabSettings.TitleId))
        {
            PlayFabSettings.TitleId = "YOUR_TITLE_ID";
        }
        // The custom ID is a constant, so each device logs into the same account. CreateAccount
        // makes that account on first use.
        var request = new LoginWithCustomIDRequest { CustomId = "GettingStartedGuide", CreateAccount = true };
        PlayFabClientAPI.LoginWithCustomID(request, OnLoginSuccess, OnLoginFailure);
    }

    private void OnLoginSuccess(LoginResult result)
    {
        Debug.Log("Congratulations, you made your first successful API call!");
        // Called from the success callback, so title data is requested only after login has
        // finished.
        ClientGetTitleData();
    }

    private void OnLoginFailure(PlayFabError error)
    {
        Debug.LogWarning("Something went wrong with your first API call.  :(");
        Debug.LogError("Here's some debug information:");
        Debug.LogError(error.GenerateErrorReport());
    }
    public void ClientGetTitleData()
    {
        PlayFab.ClientModels.GetTitleDataRequest request = new PlayFab.ClientModels.GetTitleDataRequest();
        PlayFabClientAPI.GetTitleData(request,
            result => {
                Debug.Log("Got the following titleData:");
                // Guards the loop when the reply has no data.
                if (result.Data != null)
                foreach (var eachData in result.Data)
                {
                    Debug.Log(eachData.Key + ": " + eachData.Value);
                }
                // Logs "No versionKey" when the data is null or has no "test" key.
                if (result.Data == null || !result.Data.ContainsKey("test"))
                    Debug.Log("No versionKey");
            },
            error => {
                // Only the word "Error" is logged here, not the error details.
                Debug.Log("Error");

            }
        );
    }
}
