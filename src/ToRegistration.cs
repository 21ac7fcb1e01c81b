/*
 * Switches between two UI panels when the attached button is clicked by setting their anchored x
 * positions. Regestration makes the same move after a successful sign-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToRegistration : MonoBehaviour
{
    public RectTransform OldRectTransform;
    public RectTransform NewRectTransform;
    public float CameraTargetX = 461f;
    public float AwayTargetX = 2000f;

    void Start()
    {
        // Получаем компонент Button
        Button buttonComponent = GetComponent<Button>();

        // Подписываемся на событие нажатия кнопки
        if (buttonComponent != null)
        {
            buttonComponent.onClick.AddListener(Toregistration);
        }
        else
        {
            Debug.LogError("QuitButton script requires a Button component.");
        }
        
    }

    public void Toregistration()
    {
        // Only x changes: with the defaults the old panel jumps to 2000 and the new one to 461,
        // each keeping its y.
        Vector2 targetOldPosition = new Vector2(AwayTargetX, OldRectTransform.anchoredPosition.y);
        OldRectTransform.anchoredPosition = targetOldPosition;

        Vector2 targetNewPosition = new Vector2(CameraTargetX, NewRectTransform.anchoredPosition.y);
        NewRectTransform.anchoredPosition = targetNewPosition;
    }
}
