/*
 * Plays music and sounds through two AudioSources on one object: a looping one for music and one
 * for one-shot sounds. The volumes are static, and LoadVolumes and SaveVolumes read and write them
 * through PlayerPrefs. The static methods go through Instance, so Awake has to run first. The
 * ButtonSound overloads draw a GUI.Button and play the click only on a press.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public static AudioController Instance;

    public AudioClip ButtonsSound;

    private AudioSource music;
    private AudioSource sounds;

    public static float SoundVolume { get; set; }
    public static float MusicVolume { get; set; }

    void Awake()
    {
        Instance = this;
        music = gameObject.AddComponent<AudioSource>();
        music.loop = true;
        sounds = gameObject.AddComponent<AudioSource>();
        // Volumes are read as soon as the sources exist; both default to 1.0 when no pref is
        // stored.
        LoadVolumes();
    }

    public static void LoadVolumes()
    {
        SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1.0f);
    }

    public static void SaveVolumes()
    {
        PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
        // A new music volume applies to the playing music at once; the sound volume applies on the
        // next PlaySound, because PlayOneShot takes it on each call.
        Instance.music.volume = MusicVolume;
    }

    public static void PlayMusic(AudioClip clip)
    {
        Instance.music.clip = clip;
        Instance.music.volume = MusicVolume;
        Instance.music.Play();
    }

    public static void StopMusic()
    {
        Instance.music.Stop();
    }

    public static void PlaySound(AudioClip clip)
    {
        // A null clip is ignored, so a missing ButtonsSound makes the buttons silent.
        if (clip != null)
        {
            Instance.sounds.PlayOneShot(clip, SoundVolume);
        }
    }

    public static void PlayButtonSound()
    {
        PlaySound(Instance.ButtonsSound);
    }

    #region Buttons

    public static bool ButtonSound(Rect rect, string text)
    {
        return Pressed(GUI.Button(rect, text));
    }

    public static bool ButtonSound(Rect rect, string text, GUIStyle style)
    {
        return Pressed(GUI.Button(rect, text, style));
    }

    public static bool ButtonSound(Rect rect, Texture2D image)
    {
        return Pressed(GUI.Button(rect, image));
    }

    private static bool Pressed(bool pressed)
    {
        if (pressed)
        {
            PlayButtonSound();
        }
        return pressed;
    }

    #endregion
}
