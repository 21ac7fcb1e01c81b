/*
 * When this object's Button is clicked, re-enables the main menu canvas and jumps the registration
 * panel to targetX, keeping its y.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExitFromRegistrationToMainMenu : MonoBehaviour
{
    public Canvas mainmenu;
    public RectTransform forRegistrationRectTransform;
    public float targetX = 1387;
    public float speed = 10f;
    void Start()
    {
        Button b = GetComponent<Button>();

        if (b != null)
        {
            b.onClick.AddListener(ToMainMenu);
        }
        else
        {
            Debug.LogError("QuitButton script requires a Button component.");
        }
    }

    /// <summary>
    /// The move is immediate: the panel is placed in one assignment, so speed plays no part here.
    /// </summary>
    private void ToMainMenu()
    {
        mainmenu.enabled = true;
        // Only x changes, so with the default targetX the panel lands at x = 1387 at its current
        // height.
        Vector2 newPosition = new Vector2(targetX, forRegistrationRectTransform.anchoredPosition.y);
        forRegistrationRectTransform.anchoredPosition = newPosition;
    }

    IEnumerator MoveToTargetPosition(Vector2 targetPosition)
    {
        // Двигаемся до тех пор, пока не достигнем целевой позиции
        while (forRegistrationRectTransform.anchoredPosition != targetPosition)
        {
            // Плавно перемещаем панель
            forRegistrationRectTransform.anchoredPosition = Vector2.Lerp(forRegistrationRectTransform.anchoredPosition, targetPosition, speed * Time.deltaTime);

            // Ждем следующего кадра
            yield return null;
        }
    }
    
}
