/*
 * Adds press feedback, click sounds and small UI actions to a button. On the language screen, the
 * button whose parent matches the saved language shows its objForActivation objects and becomes
 * non-interactable. On other buttons, those objects show only while an interactable button is held
 * under the pointer. A button named ButtonMoreRewards polls every second whether rewarded video is
 * available. The remaining public methods wrap calls for the asset bar, purchases, connectivity,
 * quitting and tutorial flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class onPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {

    public GameObject checkmark;

    public GameObject[] objForActivation;

    bool isCurrentLanguage;

    public UnityEngine.Events.UnityEvent InternetOn;
    public UnityEngine.Events.UnityEvent InternetOff;

    bool wasInteractable;
    bool pressed;


    #region OnClicks

    /// <summary>
    /// The name, not a flag, turns off click sounds. wasInteractable holds whether the button was
    /// interactable at press, so an interactable button plays the normal click.
    /// </summary>
    public void OnPointerClick(PointerEventData pointerEventData) {
        if (!gameObject.name.Equals("ButtonNO_SOUND")) {
            if (wasInteractable) {
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.MAIN_BUTTON_CLICK);
            } else {
                // A non-interactable button plays the locked sound, except on the language screen,
                // where a disabled button just marks the current language.
                if (transform.parent.parent == null ||
                    transform.parent.parent.parent == null ||
                    transform.parent.parent.parent.parent == null ||
                    transform.parent.parent.parent.parent.parent == null ||
                    transform.parent.parent.parent.parent.parent.parent == null ||
                    !transform.parent.parent.parent.parent.parent.parent.gameObject.gameObject.name.Equals("LanguageScreen")) {
                    SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.LOCKED_ITEM);
                }
            }

        }
    }

    public void SetButtonEventOff(int index) {
        // Affects only the persistent listener at that index, as set in the inspector; listeners
        // added from code keep running.
        GetComponent<Button>().onClick.SetPersistentListenerState(index, UnityEngine.Events.UnityEventCallState.Off);
    }

    void OnEnable() {
        if (transform.parent.parent != null &&
            transform.parent.parent.parent != null &&
            transform.parent.parent.parent.parent != null &&
            transform.parent.parent.parent.parent.parent != null &&
            transform.parent.parent.parent.parent.parent.parent != null &&
            transform.parent.parent.parent.parent.parent.parent.name.Equals("LanguageScreen")) {

            string currentLanguage = PlayerPrefs.GetString("language");

            bool activate;
            
            // A button counts as current when its parent's name equals the saved language value.
            activate = (transform.parent.name.Equals(currentLanguage));

            for (int i = 0; i < objForActivation.Length; i++) {
                objForActivation[i].SetActive(activate);
            }
            gameObject.GetComponent<Button>().interactable = !activate;
            isCurrentLanguage = activate;
        } else {
            for (int i = 0; i < objForActivation.Length; i++) {
                objForActivation[i].SetActive(false);
            }
        }
        if (gameObject.name == "ButtonMoreRewards") {
            // CancelInvoke drops a pending check from an earlier enable, so only one polling chain
            // runs.
            CancelInvoke();
            CheckMoreRewards();
        }
    }

    void CheckMoreRewards () {
        // Each call schedules the next one a second later; a call made while inactive in the
        // hierarchy schedules nothing, which ends the chain until OnEnable restarts it.
        if (gameObject.activeInHierarchy) {
            if (gameObject.name == "ButtonMoreRewards") {
                // The button is interactable only when package_bought is 0, a network is reachable
                // and video ads are ready.
                if (PlayerPrefs.GetInt("package_bought") == 0 && Application.internetReachability != NetworkReachability.NotReachable) {
                    if (VideoController.videoController.AreVideoAdsReady()) {
                        GetComponent<Button>().interactable = true;

                        Invoke("CheckMoreRewards", 1f);
                    } else {
                        GetComponent<Button>().interactable = false;

                        Invoke("CheckMoreRewards", 1f);
                    }
                } else {
                    GetComponent<Button>().interactable = false;

                    Invoke("CheckMoreRewards", 1f);
                }
            }
        }
    }
    #endregion

    #region InactiveBtnFeedback

    public void OnPointerDown(PointerEventData eventData) {
        // Captured at press time so that OnPointerClick can choose between the click and locked
        // sounds.
        wasInteractable = gameObject.GetComponent<Button>().interactable;

        // Current-language buttons keep their objects shown, so press feedback skips them, and
        // only a left-button press shows the objects.
        if (!isCurrentLanguage && gameObject.GetComponent<Button>().interactable) {
            pressed = true;
            if (eventData.button == PointerEventData.InputButton.Left) {
                for (int i = 0; i < objForActivation.Length; i++) {
                    objForActivation[i].SetActive(true);
                }
            }
        }
    }

    

    public void OnPointerUp(PointerEventData eventData) {
        if (!isCurrentLanguage) {
            // Releasing always hides the feedback objects, whether or not the press started on
            // this button.
            pressed = false;
            for (int i = 0; i < objForActivation.Length; i++) {
                objForActivation[i].SetActive(false);
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        if (!isCurrentLanguage) {
            // While the button is held, leaving it hides the feedback and coming back shows it
            // again.
            if (pressed) {
                for (int i = 0; i < objForActivation.Length; i++) {
                    objForActivation[i].SetActive(true);
                }
            }
        }
    }

    public void OnPointerExit(PointerEventData eventData) {
        if (!isCurrentLanguage) {
            if (pressed) {
                for (int i = 0; i < objForActivation.Length; i++) {
                    objForActivation[i].SetActive(false);
                }
            }
        }
    }
    #endregion

    public void TurnAssetBarOn() {
        // These checks cover a missing canvas; AssetBarOn and the three methods after it call
        // LevelCanvas.instance without a check, so they need the canvas to exist.
        if (LevelCanvas.instance != null) {
            if (LevelCanvas.instance.gameObject != null) {
                LevelCanvas.instance.gameObject.SetActive(true);
            }
        }
    }

    public void TurnAssetBarOff() {
        if (LevelCanvas.instance != null) {
            if (LevelCanvas.instance.gameObject != null) {
                LevelCanvas.instance.gameObject.SetActive(false);
            }
        }
    }

    public void AssetBarOn() {
        LevelCanvas.instance.TurnOn();
    }

    public void AssetBarOff() {
        LevelCanvas.instance.TurnOff();
    }

    public void AssetAnimOn() {
        LevelCanvas.instance.TurnAnimOn();
    }

    public void AssetAnimOff() {
        LevelCanvas.instance.TurnAnimOff();
    }

    public void CheckBuy(int cost) {
        // Plays the checkmark animation from frame 0 and the buy sound only when the stored coins
        // cover cost and checkmark is set; no coins are spent here.
        if (PlayerPrefsX.GetLong("coins") >= cost) {
            if (checkmark != null) {
                checkmark.GetComponent<Animator>().Play("check", -1, 0f);
                SoundsController.soundsController.PlaySound(SoundsController.SOUND_IDS.SHOP_BUY);
            }
        }
    }

    public void CheckInternet() {
        // Reachability only reports whether a network route exists, not that any server answers.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            InternetOff.Invoke();
        } else {
            InternetOn.Invoke();
        }
    }

    public void Izlaz() {
        Application.Quit();
    }

    public void SetDisableFalse() {
        TutorialLvl4Helper.disabled = false;
        BackButton.listenEscape = true;
    }

    public void pressThisButton () {
        // Invoke runs the listeners directly, without the interactable check that a real click
        // goes through.
        GetComponent<Button>().onClick.Invoke();
    }
}
