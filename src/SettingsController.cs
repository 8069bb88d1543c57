/*
 * Drives the settings screen: music and sound toggles stored as PlayerPrefsX bools, each shown by
 * a pair of on/off GameObjects, plus a progress reset. ResetProgress wipes every PlayerPrefs key,
 * writes back a chosen set of values, resets level state and loads scene 3.
 */
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class SettingsController : MonoBehaviour {
    public static string music1;
    public static string music2;
    public static string sound1;
    public static string sound2;

	[Header("Music")]
	public GameObject iskljucenaMuzika;
	public GameObject ukljucenaMuzika;
	[Header("Sound")]
	public GameObject iskljucenSound;
	public GameObject ukljucenSound;

	private bool musicEnable;

	private bool soundEnable;

	[Header("Load Game")]
	public Button LoadButton;
	
	void OnEnable () {

		// A missing key reads as true, so music and sound both start enabled when nothing has been
		// saved.
		musicEnable = (PlayerPrefsX.GetBool ("music", true));
		iskljucenaMuzika.SetActive (!musicEnable);
		ukljucenaMuzika.SetActive (musicEnable);

		soundEnable = (PlayerPrefsX.GetBool ("sound", true));
		iskljucenSound.SetActive (!soundEnable);
		ukljucenSound.SetActive (soundEnable);
	}

	public void SetOppositeMusic(){
		// Flips the cached flag, then shows exactly one object of the pair to match it.
		musicEnable=!musicEnable;
		iskljucenaMuzika.SetActive (!musicEnable);
		ukljucenaMuzika.SetActive (musicEnable);
		// The new value is stored before MusicController rechecks and before the analytics event
		// is logged.
		PlayerPrefsX.SetBool ("music", musicEnable);
        MusicController._instance.CheckMusicStart();
		string musicEvent = musicEnable ? "btn_music_on" : "btn_music_off";
		CommunicationController.communicationController.LogEventUsingFirebase (musicEvent);
	}

	public void SetOppositeSound(){
		soundEnable=!soundEnable;
		iskljucenSound.SetActive (!soundEnable);
		ukljucenSound.SetActive (soundEnable);
		PlayerPrefsX.SetBool ("sound", soundEnable);

		SoundsController.soundsController.CheckSound ();


		string soundEvent = soundEnable ? "btn_sound_on" : "btn_sound_off";
		CommunicationController.communicationController.LogEventUsingFirebase (soundEvent);
	}
		
	public void ResetProgress(){
		// Every value that must survive is read before PlayerPrefs.DeleteAll, because that call
		// removes all keys; int keys that never existed are written back as 0.
		long timeEnd = PlayerPrefsX.GetLong ("timeEnd");
		long timeStart = PlayerPrefsX.GetLong ("timeStart");
		long specialOfferEnd = PlayerPrefsX.GetLong ("specialOfferEnd");
		long specialOfferStart = PlayerPrefsX.GetLong ("specialOfferStart");
		long novcici=PlayerPrefsX.GetLong ("coins");
		int hintsLeft = PlayerPrefs.GetInt ("hintsLeft");
		int skipsLeft = PlayerPrefs.GetInt ("skipsLeft");
		string lang=PlayerPrefs.GetString ("language");
		int halloweenCollected = PlayerPrefs.GetInt ("halloweenCollected");

		int high_ltv_default = PlayerPrefs.GetInt ("high_ltv_default");
		int high_ltv_engag = PlayerPrefs.GetInt ("high_ltv_engag");
		int high_ltv_engag_click = PlayerPrefs.GetInt ("high_ltv_engag_click");
		int package_bought = PlayerPrefs.GetInt ("package_bought");
		int current_offer = PlayerPrefs.GetInt ("current_offer");



		bool music = PlayerPrefsX.GetBool ("music", true);
		bool sound = PlayerPrefsX.GetBool ("sound", true);

		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetString ("language",lang);

		LevelController.currentLevelID = 0;

		PlayerPrefsX.SetBool ("music", music);
		PlayerPrefsX.SetBool ("sound", sound);
		PlayerPrefsX.SetLong ("specialOfferEnd", specialOfferEnd);
		PlayerPrefsX.SetLong ("specialOfferStart", specialOfferStart);

		PlayerPrefsX.SetLong ("timeEnd", timeEnd);
		PlayerPrefsX.SetLong ("timeStart", timeStart);
		PlayerPrefsX.SetLong ("coins", novcici);
		PlayerPrefs.SetInt ("hintsLeft", hintsLeft);
		PlayerPrefs.SetInt ("skipsLeft", skipsLeft);
		// FirstStart, start and progress get fixed values here instead of their earlier ones.
		PlayerPrefsController.instance.FirstStart = 1;
		PlayerPrefs.SetInt ("start", 1);
		PlayerPrefs.SetInt ("progress", 0);
		PlayerPrefs.SetInt ("halloweenCollected", halloweenCollected);

		PlayerPrefs.SetInt ("high_ltv_default", high_ltv_default);
		PlayerPrefs.SetInt ("high_ltv_engag", high_ltv_engag);
		PlayerPrefs.SetInt ("high_ltv_engag_click", high_ltv_engag_click);
		PlayerPrefs.SetInt ("package_bought", package_bought);
		PlayerPrefs.SetInt ("current_offer", current_offer);

		// Every saved point slot is set to -1, and the whole array is then saved under points.
		for (int i = 0; i < PlayerPrefsController.instance.pointsArray.Length; ++i)
			PlayerPrefsController.instance.pointsArray [i] = -1;
		
		PlayerPrefsX.SetIntArray ("points", PlayerPrefsController.instance.pointsArray);

		LevelController.instance.ToLevel (0);
		Level.instance.Test ();

		PlayerPrefsController.instance.levelDone = 0;

		PlayerPrefsController.instance.StartScreenLoadDelay ();


		// LoadSceneAsync returns at once, so ReturnToMainScene runs before scene 3 has finished
		// loading; LoadSceneMode.Single unloads the current scenes when the load completes.
		SceneManager.LoadSceneAsync(3, LoadSceneMode.Single);
		RasporedNivoa.instance.ReturnToMainScene ();
	}

}
