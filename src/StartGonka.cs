/*
 * When the attached button is clicked, loads the scene whose build index is in sceneName. It first
 * raises the intensity multiplier of any LightingSettings object it finds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartGonka : MonoBehaviour
{
        public int sceneName;
    void Start()
    {
        // Получаем компонент Button
        Button buttonComponent = GetComponent<Button>();

        // Подписываемся на событие нажатия кнопки
        if (buttonComponent != null)
        {
            buttonComponent.onClick.AddListener(LoadSceneWithLightingSettings);
        }
        else
        {
            Debug.LogError("QuitButton script requires a Button component.");
        }
    }

    void LoadSceneWithLightingSettings()
    {
        LightingSettings lightingSettings = FindObjectOfType<LightingSettings>();
        if (lightingSettings != null)
        {
            // Устанавливаем интенсивность источника света равной 3
            lightingSettings.intensityMultiplier = 3f;
        }
        // Загружаем сцену
        SceneManager.LoadScene(sceneName);
        
        // Index 0 also sets ForExitFromGonkaToPlayerMenu.exitfromgonkatoplayermenu. LoadScene
        // completes on the next frame, so the flag is set before that scene starts.
        if (sceneName == 0)
        {
            ForExitFromGonkaToPlayerMenu.exitfromgonkatoplayermenu = true;
        }
        
    }
    
    
    

}
