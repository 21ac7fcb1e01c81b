/*
 * Each frame, rewrites the nickname hint from the input text using the same 4 to 8 character rule
 * that Regestration applies on submit. Regestration also calls its public IsStringValid.
 */
using TMPro;
using UnityEngine;

public class ValidationNickname : MonoBehaviour
{
    public TMP_Text nicknameInput;
    public TMP_Text message;
    private string goodmes, badmes;


    void Update() 
    {
       string input = nicknameInput.text;
        // A one-character text counts as empty and shows the plain label, while zero characters
        // fall into the short-nickname hint.
        if (input.Length != 1 )
        {
            if (input.Length < 4)
            {
                goodmes = "маленький ник";
                
            }
            else if (input.Length > 8)
            {
                goodmes = "большой ник";
            }
            else if (IsStringValid(input) == true)
            {
                goodmes = "НИКНЕЙМ";
            }
            else
            {
                goodmes = "разрешены только английские символы и цифры";
            }

           
           message.text = goodmes;
        }
        else
        {
            message.text = "НИКНЕЙМ";
        }
        
         
        
        
    }

    public bool IsStringValid(string input)
    {
        foreach (char c in input)
        {
            // Cyrillic letters, punctuation and symbols fail. Digits, Latin letters and spaces
            // pass, because space is a separator rather than punctuation or a symbol.
            if (IsRussianCharacter(c) || char.IsPunctuation(c) || char.IsSymbol(c))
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
