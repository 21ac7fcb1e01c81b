/*
 * Each click on this object's Button toggles between pausing and resuming. Pausing sets
 * Time.timeScale to 0, pauses audioSource and shows pauseSprite, and resuming reverses all three.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoYesMusicMenu : MonoBehaviour
{
    public AudioSource audioSource;
    public Image image;
    public Sprite pauseSprite;
    public Sprite playSprite;

    /// <summary>
    /// Starts false, so the first click pauses.
    /// </summary>
    private bool isPaused = false;
    private Button button;

    private void Start()
    {
        button = GetComponent<Button>();

        if (button != null)
        {
            button.onClick.AddListener(TogglePause);
        }
        else
        {
            Debug.LogError("NoYesMusicMenu script requires a Button component.");
        }
    }
    private void TogglePause()
    {
        

        isPaused = !isPaused;

        if (isPaused)
        {
            PauseGame();
        }
        else
        {
            ResumeGame();
        }
    }

    private void PauseGame()
    {
        // Time.timeScale is global: ESC also writes it on Escape, and the two scripts do not share
        // isPaused.
        Time.timeScale = 0f; // Останавливает игру
        audioSource.Pause(); // Останавливает аудиофайл
        image.sprite = pauseSprite; // Заменяет изображение на кнопке
    }

    private void ResumeGame()
    {
        Time.timeScale = 1f; // Возвращает нормальную скорость игры
        audioSource.UnPause(); // Возобновляет воспроизведение аудиофайла
        image.sprite = playSprite; // Возвращает оригинальное изображение на кнопке
    }
}
