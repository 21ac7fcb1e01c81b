using UnityEngine;

public class ESC : MonoBehaviour
{
    public Camera mainCamera;
    public Camera secondCamera;
    public Canvas Canvas;
    private bool isSettingsActive = false;

    private void Start()
    {
        // Only the cameras are set here; the canvas keeps its scene state until the first Escape.
        mainCamera.gameObject.SetActive(!isSettingsActive);
        secondCamera.gameObject.SetActive(isSettingsActive);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Toggle the settings screen when Escape is pressed
            isSettingsActive = !isSettingsActive;

            // Switch the active canvas
            Canvas.enabled = isSettingsActive;

            // Switch the active camera
            mainCamera.gameObject.SetActive(!isSettingsActive);
            secondCamera.gameObject.SetActive(isSettingsActive);

            // Stop the game while the settings are active
            Time.timeScale = isSettingsActive ? 0f : 1f;
        }
    }
}
