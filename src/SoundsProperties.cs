/*
 * Scene-wide holder, reached through Instance, of music clips for both modes and two sound
 * effects.
 */
using UnityEngine;

public class SoundsProperties : MonoBehaviour
{
    public static SoundsProperties Instance { get; private set; }

    public AudioClip sceneMusicNormal;
    public AudioClip sceneMusicSurvival;
    public AudioClip buttonsSound;
    public AudioClip highscoreSound;

    void Awake()
    {
        Instance = this;
    }
}
