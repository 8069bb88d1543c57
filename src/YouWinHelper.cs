/*
 * Holds the win screen's continue and free-hint objects and shows the star and coin reward;
 * instance is set in the constructor, so it refers to the last constructed object.
 */
using UnityEngine;
using UnityEngine.UI;

public class YouWinHelper : MonoBehaviour {

    public GameObject freeHint;
    public GameObject continueBtn;

    public static YouWinHelper instance;

    public YouWinHelper() {
        instance = this;
    }

    public void CheckAd() {
        continueBtn.SetActive(true);
        freeHint.SetActive(false);
    }


    public static int brojZvezdica;
    public Text brojCoinaText;

    public GameObject[] zvezdice;

    void OnEnable() {
    }

    void PrikaziZvezdice() {
        // Coins are 25 plus 2 per star, so 3 stars show 31. The first brojZvezdica stars are shown
        // and the rest hidden, and 0 hides all of them.
        brojCoinaText.text = (25 + 2*brojZvezdica).ToString();
        
        if (brojZvezdica == 0) {
            for (int i = 0; i < zvezdice.Length; i++) {
                zvezdice[i].SetActive(false);
            }
        } else {
            for (int i = 0; i < zvezdice.Length; i++) {
                if (i<brojZvezdica) {
                    zvezdice[i].SetActive(true);
                } else {
                    zvezdice[i].SetActive(false);
                }
            }
        }
    }

}
