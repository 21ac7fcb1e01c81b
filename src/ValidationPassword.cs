/*
 * Each frame, rewrites the password hint from the input text using the 5 to 12 character rule that
 * Regestration also enforces. Regestration calls its IsStringValid as well.
 */
using TMPro;
using UnityEngine;

public class ValidationPassword : MonoBehaviour
{
    public TMP_Text passwordInput;
    public TMP_Text message;
    private string goodmes, badmes;


    void Update() 
    {
       string input = passwordInput.text;
        if (input.Length != 1 )
        {
            // Example: "abcd" shows the short hint, a 13-character text shows the long one, and a
            // one-character text shows the plain label.
            if (input.Length < 5)
            {
                goodmes = "маленький пароль";
                
            }
            else if (input.Length > 12)
            {
                goodmes = "большой пароль";
            }
            else if (IsStringValid(input) == true)
            {
                goodmes = "ПАРОЛЬ";
            }
            else
            {
                goodmes = "русские символы запрещены";
            }

           
           message.text = goodmes;
        }
        else
        {
            message.text = "ПАРОЛЬ";
        }
        
         
        
        
    }

    public bool IsStringValid(string input)
    {
        foreach (char c in input)
        {
            // Only Cyrillic letters fail, so passwords, unlike nicknames, may contain punctuation
            // and symbols.
            if (IsRussianCharacter(c))
            {
                return false;
            }
        }

        return true;
    }

    // Метод для проверки, является ли символ русским
    public bool IsRussianCharacter(char c)
    {
        // Русские буквы имеют коды от 1040 до 1103, включая букву "ё" (1105) и "Ё" (1025)
        return (c >= 1040 && c <= 1103) || c == 1025 || c == 1105;
    }
    
}
