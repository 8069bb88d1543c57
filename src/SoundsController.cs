using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the game's sound effects. The scene holds GameSounds[i] with id (SOUND_IDS)i: ClockMath
/// reads index 77 as the ART_CLOCK entry, and Level plays the room loops at 83, 160 and 175 by
/// index, whatever their id.
/// </summary>
public class SoundsController : MonoBehaviour {

	public enum SOUND_IDS {
		MAIN_BUTTON_CLICK, SHOP_BUY, ACHIEVEMENT, MELODY_ENDING, ERROR, LOCKED_ITEM, PIECE_HOLD, PIECE_RELEASE,
		DOOR_OPENED_1, DOOR_OPENED_2, DOOR_OPEN_FIZICKO, FALLING_KEY, BOTTLE_BREAK, BROOMING,
		FLIES_1, FLIES_2, FLIES_3, GORIONIK, GYM_RINGS, GYM_ROPE, HEMIJA_POTION_BOILING,
		INFORMATIKA_MOUSE_CLICK, ISPALJIVANJE_STRELE, MATCHES, MUSIC_ART_METRONOME, ODSKAKANJE_LOPTE,
		OKRETANJE_DUGMICA, OTVARANJE_RAZVODNE_KUTIJE, PAD_KNJIGA_NA_POD, PETROLEUM_INTO_LANTERN,
		PLOCICE_GRESKA_RESTART, SHOVEL_DIGGING, STAVLJANJE_CEVI_NA_USISIVAC, ZALIVANJE,
		ART_CLOCK = 77
	}

	[System.Serializable]
	public class GameSound {
		public SOUND_IDS id;
		public AudioSource Clip;
	}

	public static SoundsController soundsController;
	public GameSound[] GameSounds;
	public AudioMixer mixer;

	void Awake() {
		soundsController = this;
	}

	void Start() {
		CheckSound();
	}

	public void PlaySound(SOUND_IDS id) {
		foreach (GameSound sound in GameSounds) {
			if (sound.id == id) {
				sound.Clip.Play();
			}
		}
	}

	public void StopSound(SOUND_IDS id) {
		foreach (GameSound sound in GameSounds) {
			if (sound.id == id) {
				sound.Clip.Stop();
			}
		}
	}

	public void StopAllSoundsIgnore() {
		foreach (GameSound sound in GameSounds) {
			if (sound.Clip.isPlaying) {
				sound.Clip.Stop();
			}
		}
	}

	public void MuteMaster() {
		// -80 dB is silent in the mixer.
		mixer.SetFloat("master", -80f);
	}

	public void UnmuteMaster() {
		mixer.SetFloat("master", 0f);
	}

	/// <summary>
	/// Applies the saved "sound" setting to the mixer's sound group.
	/// </summary>
	public void CheckSound() {
		if (PlayerPrefsX.GetBool("sound", true)) {
			mixer.SetFloat("sound", 0f);
		} else {
			mixer.SetFloat("sound", -80f);
		}
	}
}
