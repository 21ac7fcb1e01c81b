/*
 * Starts the slider at the AudioSource's current volume and then copies every slider change into
 * that volume, keeping the two in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicVolumeControl : MonoBehaviour
{
    public Slider volumeSlider;
    public AudioSource musicAudioSource;
    
    private void Start()
    {
        float savedVolume = musicAudioSource.volume;
        volumeSlider.value = savedVolume;
        musicAudioSource.volume = savedVolume;
        // The listener reads volumeSlider.value rather than its argument, and both hold the new
        // value.
        volumeSlider.onValueChanged.AddListener(delegate (float volume) {
            musicAudioSource.volume = volumeSlider.value;
        });
    }
    void ChangeVolume(float volume)
    {
        // Устанавливаем громкость аудио-источника равную значению слайдера
        musicAudioSource.volume = volume;
    }
}
