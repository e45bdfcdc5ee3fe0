/*
 * Holds the game's volume levels and applies them to its background music sources. Awake registers
 * the first instance in a static field, destroys any later duplicate and keeps the object across
 * scene loads. The master, music and effects setters each clamp their input to 0 to 1 before using
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    static SoundManager instance;
    public AudioSource BGM;
    public AudioSource titleBGM;
    public AudioSource levelBGM;

    public float masterVolmueVal = 0.75f;
    public float SoundVol = 1.0f;

    public Text masterVolumeValDisplay;
    public Slider masterVolumeSlider;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        SliderVolumeSetting();


    }

    public SoundManager GetInstance()
    {
        return instance;
    }

    // For whenever the slider value changes
    void SliderVolumeSetting()
    {
        // The text shows the field's value as it stands when this runs.
        masterVolumeValDisplay.text = masterVolmueVal.ToString();
        masterVolmueVal = Mathf.Clamp(masterVolmueVal, 0, 1);
    }

    public void SetMasterVolume(float value)
    {
        // For example, a slider value of 1.4 becomes 1 and -0.2 becomes 0 before it reaches
        // BGM.volume.
        masterVolmueVal = Mathf.Clamp(value, 0, 1);
        SliderVolumeSetting();
        BGM.volume = masterVolmueVal;
    }

    public void SetMusicVolume(float value)
    {
        // One clamped value drives both the title and the level music, so they always share a
        // volume.
        float musicVolume = Mathf.Clamp(value, 0, 1);
        titleBGM.volume = musicVolume;
        levelBGM.volume = musicVolume;
    }

    public void SetFXVolume(float value)
    {
        // Only stored here; SoundVol is public for effect code to read.
        SoundVol = Mathf.Clamp(value, 0, 1);
    }

}
