/*
 * Shows which video-ad reward was granted, reading CommunicationController.reward each time the
 * object is enabled. The object named RewardFreeHint switches between a hint graphic and a coin
 * graphic with an amount; any other object enables exactly one of three reward texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class YouWinScreenVideoReward : MonoBehaviour {
    public GameObject hint;
    public GameObject coins;
    public GameObject coins_text;

    public static int coinsWon;

    public Text freeHintText;
    public Text doubleCoinsText;
    public Text bonusCoinsText;

    void OnEnable () {
        // The choice rests only on the GameObject name, so renaming the object changes which logic
        // runs.
        if (gameObject.name.Equals("RewardFreeHint")) {
            CheckRewardScreen();
        } else {
            CheckReward();
        }
    }

    void CheckRewardScreen () {
        // A null or unrecognised reward string leaves every object as it was.
        if (CommunicationController.reward != null) {
            if (CommunicationController.reward.Equals("free_hint")) {
                coins.SetActive(false);
                hint.SetActive(true);
            } else if (CommunicationController.reward.Equals("double_coins")) {
                hint.SetActive(false);
                // double_coins shows the static coinsWon as last set, while 200_coins always shows
                // the fixed 200.
                coins_text.GetComponent<Text>().text = coinsWon.ToString();
                coins.SetActive(true);
            } else if (CommunicationController.reward.Equals("200_coins")) {
                hint.SetActive(false);
                coins_text.GetComponent<Text>().text = "200";
                coins.SetActive(true);
            }
        }
    }

    void CheckReward () {
        if (CommunicationController.reward != null) {
            if (CommunicationController.reward.Equals("free_hint")) {
                freeHintText.enabled = true;
                doubleCoinsText.enabled = false;
                bonusCoinsText.enabled = false;
            } else if (CommunicationController.reward.Equals("double_coins")) {
                freeHintText.enabled = false;
                doubleCoinsText.enabled = true;
                bonusCoinsText.enabled = false;
            } else if (CommunicationController.reward.Equals("200_coins")) {
                freeHintText.enabled = false;
                doubleCoinsText.enabled = false;
                bonusCoinsText.enabled = true;
            }
        }
    }
}
