/*
 * Plays, mutes and fades looping room music. Each RoomLevel entry pairs a Room value with an
 * AudioSource and a target volume. Awake binds the first entry to the first child's source,
 * registers the object in one of two static slots and applies the configured volumes. Start then
 * exempts every child source from listener pause and applies the saved "music" preference. Muting
 * goes through the AudioMixer's exposed "music" and "snakeSound" parameters, while room switching
 * and fades work on the individual sources on unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Malee;
using UnityEngine.Audio;

public class MusicController : MonoBehaviour {

    

    /// <summary>
    /// Universal is an ordinary value; entries match only by equality in PlayMusicForCurrentRoom
    /// and PlayMusicFadeOut.
    /// </summary>
    public enum Room { Informatika, Geografija, Basta, Biblioteka, Biologija, Matematika, Fizicko, Likovno, Muzicko, Hemija, Kantina, Istorija,
        Ambulanta, BotanickaBasta, Podrum, Garaza, Universal }

    [System.Serializable]
    public class RoomLevel {
        public string name;

        public Room room;

        public AudioSource musicLoop;

        [Range(0f, 1f)]
        public float musicLoopVolume;
    }

    [System.Serializable]
    public class RoomLevelFinal : ReorderableArray<RoomLevel> { }

    public bool mainOne = false;
    /// <summary>
    /// Awake sets this for the object with mainOne ticked and sets _instanceTwo for any other, so a
    /// later Awake overwrites the earlier reference in either slot.
    /// </summary>
    public static MusicController _instance { get; set; }
    public static MusicController _instanceTwo { get; set; }
    public AudioMixer mixer;

    bool musicEnable;

    [Reorderable]
    public RoomLevelFinal room;

    void Awake() {

        // Replaces whatever source the first entry was given, so room needs at least one entry and
        // child 0 must carry an AudioSource.
        room[0].musicLoop = transform.GetChild(0).GetComponent<AudioSource>();
        if (!mainOne) {
            if (_instanceTwo != this) {
                _instanceTwo = this;
            }
        } else {
            _instance = this;
        }
        
       // Awake runs before any Start, so every source already has its configured volume when
       // CheckMusicStart sets the mixer.
       SetMusicVolumeOnStart();
    }

    public void CheckMusicStart() {
        musicEnable = PlayerPrefsX.GetBool("music", true);

        if (musicEnable) {
            Unmute();
        } else {
            Mute();
        }

    }

    /// <summary>
    /// Applies the opposite of the stored flag: a stored true mutes and a stored false unmutes.
    /// </summary>
    public void CheckMusic() {
        musicEnable = PlayerPrefsX.GetBool("music", true);

        if (!musicEnable) {
            Unmute();
        } else {
            Mute();
        }
    }

    public void Mute() {
        // -80 dB is the mixer's floor and silences the group; if a parameter name isn't exposed on
        // mixer, SetFloat returns false and nothing changes.
        mixer.SetFloat("music", -80f);
        mixer.SetFloat("snakeSound", -80f);
    }

    public void Unmute() {
        // Music keeps its current level when the active hint object is named 30(Clone) or
        // 41(Clone) and the child at the given path is active; otherwise it goes to -15 dB.
        // snakeSound is restored in every case.
        if(HintWithAssets.instance!= null && HintWithAssets.instance.gameObject.name.Equals("30(Clone)") && HintWithAssets.instance.gameObject.transform.GetChild(1).GetChild(2).GetChild(0).GetChild(0).gameObject.activeSelf) {
            //nista
        } else if (HintWithAssets.instance != null && HintWithAssets.instance.gameObject.name.Equals("41(Clone)") && HintWithAssets.instance.gameObject.transform.GetChild(2).GetChild(0).gameObject.activeSelf) {
            //nista
        } else {
            mixer.SetFloat("music", -15f);
        }

        mixer.SetFloat("snakeSound", 0f);
    }

    public void MuteMusic() {
        // Unlike Mute and Unmute, this pair acts only when the stored flag is true, so a player
        // who turned music off is left silent here.
        musicEnable = PlayerPrefsX.GetBool("music", true);
        if (musicEnable) {
            mixer.SetFloat("music", -80f);
            mixer.SetFloat("snakeSound", -80f);
        }
    }

    public void UnmuteMusic() {
        musicEnable = PlayerPrefsX.GetBool("music", true);
        if (musicEnable) {
            mixer.SetFloat("music", -15f);
            mixer.SetFloat("snakeSound", 0f);
        }
    }

    void Start () {
        IgnoreListenerPause();
        CheckMusicStart();
    }

    public void IgnoreListenerPause() {
        // Every direct child must have an AudioSource, or GetComponent returns null and the
        // assignment throws.
        for (int i = 0; i < gameObject.transform.childCount; i++) {
            transform.GetChild(i).GetComponent<AudioSource>().ignoreListenerPause = true;
        }
    }

    //Method turns off all music
    public void TurnOffAllMusic() {

        // Each entry's musicLoop must be assigned, because a null source throws here.
        for (int i = 0; i < room.Length; i++) {
            //every room with music playing will be turned off
            if (room[i].musicLoop.isPlaying == true) {
                room[i].musicLoop.Stop();
            }
        }

    }

    void SetMusicVolumeOnStart() {
        for (int i = 0; i < room.Length; i++) {
            room[i].musicLoop.volume = room[i].musicLoopVolume;
        }
    }

    public void PlayMusicForCurrentRoom(Room selectRoom, bool fadeIn = false, float fadeInTime = 0) {
        //finding room for which method should play music
        for (int i = 0; i < room.Length; i++) {
            // Every entry whose room matches plays and every other entry is stopped, so duplicate
            // entries for one Room all sound together.
            if(room[i].room == selectRoom) {
                if (fadeIn) {
                    room[i].musicLoop.Play();
                    // Example: fadeInTime 2 gives rate 0.5; at 60 frames per second t grows about
                    // 0.008 per frame, so the volume eases from 0.7 to 1 over roughly 120 frames,
                    // regardless of musicLoopVolume.
                    StartCoroutine(FadeMusicIn(i, fadeInTime));
                } else {
                    // A fade-out may have left the source at 0.
                    room[i].musicLoop.volume = room[i].musicLoopVolume;
                    room[i].musicLoop.Play();
                    Debug.Log("Play music");
                }
                
            } else {
                room[i].musicLoop.Stop();
            }

            
        }
    }

    public void PlayMusicFadeOut(Room selectRoom, float fadeOutTime) {
        for (int i = 0; i < room.Length; i++) {
            if (room[i].room == selectRoom) {
                // Cancels any running fade on this component, fade-ins included, so only the
                // newest fade-out drives volume.
                StopAllCoroutines();
                StartCoroutine(FadeMusicOut(i, fadeOutTime));
            }
        }
    }

    public void FadeCurrentMusic(float fadeOutTime) {
        for (int i = 0; i < room.Length; i++) {
            if (room[i].musicLoop.isPlaying == true) {
                StopAllCoroutines();
                // The fade length here is fixed at one second, and because each playing entry
                // first calls StopAllCoroutines, only the last playing entry in the list ends up
                // fading.
                StartCoroutine(FadeMusicOut(i, 1f));
            }
        }
    }


    IEnumerator FadeMusicIn(int selectRoom, float fadeInTime) {
        float startVolume = 0.7f;
        float endVolume = 1;

        float rate = 1.0f / (fadeInTime);
        float t = 0.0f;

        while (t < 1.0f) {
            t += Time.unscaledDeltaTime * rate;
            room[selectRoom].musicLoop.volume = Mathf.Lerp(startVolume, endVolume, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }
    }

    IEnumerator FadeMusicOut(int selectRoom, float fadeOutTime) {

        // Starts from the configured volume rather than the source's current one and leaves the
        // source playing at 0; a fadeOutTime of 0 makes rate infinite, so the first frame jumps to
        // silence. The final wait only delays the coroutine's end by fadeOutTime scaled seconds.
        float startVolume = room[selectRoom].musicLoopVolume;
        float endVolume = 0f;

        float rate = 1.0f / (fadeOutTime);
        float t = 0.0f;

        while (t < 1.0f) {
            t += Time.unscaledDeltaTime * rate;
            room[selectRoom].musicLoop.volume = Mathf.Lerp(startVolume, endVolume, Mathf.SmoothStep(0, 1, t));
            yield return null;
        }

        yield return new WaitForSeconds(fadeOutTime);
    }

}
