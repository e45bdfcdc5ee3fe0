/*
 * Keeps the latest awoken instance in Instance and plays station clip i on the radio source, or
 * stops it.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource radio;
    public AudioClip[] stations;

    void Awake()
    {
        Instance = this;
    }

    public void PlayRadio(int i)
    {
        radio.clip = stations[i];
        radio.Play();
    }

    public void StopRadio()
    {
        radio.Stop();
    }
}
