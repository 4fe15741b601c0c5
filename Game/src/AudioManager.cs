/*
 * Keeps the global listener volume in step with the saved "AudioVolume" preference: Start restores
 * it, SetGameAudioVolume applies and saves it, and SwitchAudio toggles between 0 and 1 using the
 * saved value.
 */
using UnityEngine;

/// <summary>
/// Singleton for volume and sound effects; the last instance to wake becomes instance and survives
/// scene loads.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    public AudioSource AudioS;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        LoadAudioVolume();
    }

    public static void SetGameAudioVolume(float theV)
    {
        AudioListener.volume = theV;

        SaveAudioVolume();
    }

    //记录上一次的音量
    static void SaveAudioVolume()
    {
        PlayerPrefs.SetFloat("AudioVolume", AudioListener.volume);
    }

    //声音大小调整
    public static float LoadAudioVolume()
    {
        // A missing key gives 1, full volume, and the assignment expression returns the value just
        // set.
        return AudioListener.volume =
            PlayerPrefs.GetFloat("AudioVolume", 1f);
    }

    public static bool IfAudioOpen()
    {
        float theV = PlayerPrefs.GetFloat("AudioVolume", 1f);

        if (theV > 0f)
        {
            return true;
        }

        return false;
    }

    //声音的开与关
    public static bool SwitchAudio()
    {
        float theV = PlayerPrefs.GetFloat("AudioVolume", 1f);

        // Any saved value above zero, such as 0.4, counts as on and is muted; unmuting always
        // restores 1, not the earlier level.
        if (theV > 0f)
        {
            SetGameAudioVolume(0f);
            return false;
        }
        else
        {
            SetGameAudioVolume(1f);
            return true;
        }
    }

    public void PlayOneShot(AudioClip theAC)
    {
        AudioS.PlayOneShot(theAC);
    }
}
