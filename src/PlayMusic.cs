using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays random tracks from musicTracks one after another. The stop flag keeps Update from starting
/// a new track while the current one is paused.
/// </summary>
public class PlayMusic : MonoBehaviour
{
    public AudioClip[] musicTracks; // Массив треков
    private AudioSource audioSource;
    public Button stopstart;


    private int currentTrackIndex;
    private bool stop;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // Воспроизведение случайного трека
        PlayNextTrack();
        
           stopstart.onClick.AddListener(TogglePlayback);
           
          
       
    }

    void Update()
    {
        // Проверяем, завершен ли текущий трек
        if (!audioSource.isPlaying && stop == false)
        {
            // Воспроизведение следующего случайного трека
            PlayNextTrack();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index runs 0..Length-1. The same
    /// track can play twice in a row, and an empty array throws.
    /// </summary>
    void PlayNextTrack()
    {
        // Выбор случайного трека из массива
        audioSource.clip = musicTracks[Random.Range(0, musicTracks.Length)];
        // Воспроизведение трека
        audioSource.Play();
    }
    private void TogglePlayback()
    {
        // Если текущий трек воспроизводится, включаем паузу
        if (audioSource.isPlaying)
        {
            audioSource.Pause();
            // Set together with Pause so that Update does not take the paused clip for a finished
            // one.
            stop = true;
        }
        // Если текущий трек на паузе, возобновляем воспроизведение
        else
        {
            audioSource.UnPause();
            stop = false;
        }
    }
    
}
