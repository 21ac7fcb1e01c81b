/*
 * Wires this object's Button to Application.Quit, or logs an error when no Button is attached. In
 * the Unity editor the quit call has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Button b = GetComponent<Button>();

        if (b != null)
        {
            b.onClick.AddListener(QuitGame);
        }
        else
        {
            Debug.LogError("QuitButton script requires a Button component.");
        }
    }

    private void QuitGame()
    {
        Application.Quit();
    }
}
