/*
 * Each frame, enables button b only while all three texts exactly match their fixed placeholder
 * strings, and disables it otherwise.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EnabledContinueAfterReg : MonoBehaviour
{
    public TMP_Text nickmes;
    public TMP_Text pasmes;
    public TMP_Text agpasmes;
    public Button b;//кнопка для реги
    void Update()
    {
        if (nickmes.text == "НИКНЕЙМ" && pasmes.text == "ПАРОЛЬ" && agpasmes.text == "ПОВТОРИТЬ ПАРОЛЬ")
        {
            b.enabled = true;
        }
        else
        {
            b.enabled = false;
        }
    }
}
