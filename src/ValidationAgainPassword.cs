/*
 * Each frame, compares the repeated password text with the first one and writes either a mismatch
 * warning or the field label to the message text.
 */
using TMPro;
using UnityEngine;

public class ValidationAgainPassword : MonoBehaviour
{
    public TMP_Text passwordInput;
    public TMP_Text passwordAgain;
    public TMP_Text message;
    private string goodmes, badmes;


    void Update()
    {
        // A one-character text counts as empty and shows the label, so no warning appears before
        // typing starts.
        if (passwordAgain.text.Length != 1 )
        {
            if (passwordAgain.text != passwordInput.text)
            {
                message.text = "неправильно введен повторный пароль";
            }
            else
            {
                message.text = "ПОВТОРИТЬ ПАРОЛЬ";
            }
            
        }
        else
        {
            message.text = "ПОВТОРИТЬ ПАРОЛЬ";
        }


    }



    /// <summary>
    /// Returns false at the first Cyrillic character, and true for an empty string.
    /// </summary>
    static bool IsStringValid(string input)
    {
        foreach (char c in input)
        {
            if (IsRussianCharacter(c))
            {
                return false;
            }
        }

        return true;
    }

    // Метод для проверки, является ли символ русским
    static bool IsRussianCharacter(char c)
    {
        // Русские буквы имеют коды от 1040 до 1103, включая букву "ё" (1105) и "Ё" (1025)
        return (c >= 1040 && c <= 1103) || c == 1025 || c == 1105;
    }
    
}
