using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the game's sound effects. GameSounds holds one entry per SOUND_IDS value in enum order,
/// so GameSounds[i].id == (SOUND_IDS)i: ClockMath reads index 77 (ART_CLOCK) and Level plays the
/// room loops at 83, 160 and 175 by index. The UNUSED_ names only hold those places.
/// </summary>
public class SoundsController : MonoBehaviour {

	public enum SOUND_IDS {
		MAIN_BUTTON_CLICK, SHOP_BUY, ACHIEVEMENT, MELODY_ENDING, ERROR, LOCKED_ITEM, PIECE_HOLD, PIECE_RELEASE,
		DOOR_OPENED_1, DOOR_OPENED_2, DOOR_OPEN_FIZICKO, FALLING_KEY, BOTTLE_BREAK, BROOMING,
		FLIES_1, FLIES_2, FLIES_3, GORIONIK, GYM_RINGS, GYM_ROPE, HEMIJA_POTION_BOILING,
		INFORMATIKA_MOUSE_CLICK, ISPALJIVANJE_STRELE, MATCHES, MUSIC_ART_METRONOME, ODSKAKANJE_LOPTE,
		OKRETANJE_DUGMICA, OTVARANJE_RAZVODNE_KUTIJE, PAD_KNJIGA_NA_POD, PETROLEUM_INTO_LANTERN,
		PLOCICE_GRESKA_RESTART, SHOVEL_DIGGING, STAVLJANJE_CEVI_NA_USISIVAC, ZALIVANJE,
		UNUSED_34, UNUSED_35, UNUSED_36, UNUSED_37, UNUSED_38, UNUSED_39, UNUSED_40, UNUSED_41,
		UNUSED_42, UNUSED_43, UNUSED_44, UNUSED_45, UNUSED_46, UNUSED_47, UNUSED_48, UNUSED_49,
		UNUSED_50, UNUSED_51, UNUSED_52, UNUSED_53, UNUSED_54, UNUSED_55, UNUSED_56, UNUSED_57,
		UNUSED_58, UNUSED_59, UNUSED_60, UNUSED_61, UNUSED_62, UNUSED_63, UNUSED_64, UNUSED_65,
		UNUSED_66, UNUSED_67, UNUSED_68, UNUSED_69, UNUSED_70, UNUSED_71, UNUSED_72, UNUSED_73,
		UNUSED_74, UNUSED_75, UNUSED_76,
		ART_CLOCK,
		UNUSED_78, UNUSED_79, UNUSED_80, UNUSED_81, UNUSED_82,
		ROOM_LOOP,
		UNUSED_84, UNUSED_85, UNUSED_86, UNUSED_87, UNUSED_88, UNUSED_89, UNUSED_90, UNUSED_91,
		UNUSED_92, UNUSED_93, UNUSED_94, UNUSED_95, UNUSED_96, UNUSED_97, UNUSED_98, UNUSED_99,
		UNUSED_100, UNUSED_101, UNUSED_102, UNUSED_103, UNUSED_104, UNUSED_105, UNUSED_106, UNUSED_107,
		UNUSED_108, UNUSED_109, UNUSED_110, UNUSED_111, UNUSED_112, UNUSED_113, UNUSED_114, UNUSED_115,
		UNUSED_116, UNUSED_117, UNUSED_118, UNUSED_119, UNUSED_120, UNUSED_121, UNUSED_122, UNUSED_123,
		UNUSED_124, UNUSED_125, UNUSED_126, UNUSED_127, UNUSED_128, UNUSED_129, UNUSED_130, UNUSED_131,
		UNUSED_132, UNUSED_133, UNUSED_134, UNUSED_135, UNUSED_136, UNUSED_137, UNUSED_138, UNUSED_139,
		UNUSED_140, UNUSED_141, UNUSED_142, UNUSED_143, UNUSED_144, UNUSED_145, UNUSED_146, UNUSED_147,
		UNUSED_148, UNUSED_149, UNUSED_150, UNUSED_151, UNUSED_152, UNUSED_153, UNUSED_154, UNUSED_155,
		UNUSED_156, UNUSED_157, UNUSED_158, UNUSED_159,
		PODRUM_107_LOOP,
		UNUSED_161, UNUSED_162, UNUSED_163, UNUSED_164, UNUSED_165, UNUSED_166, UNUSED_167, UNUSED_168,
		UNUSED_169, UNUSED_170, UNUSED_171, UNUSED_172, UNUSED_173, UNUSED_174,
		PODRUM_GARAZA_AMBIENT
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
