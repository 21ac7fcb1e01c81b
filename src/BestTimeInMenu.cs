/*
 * Shows a best-time string on the attached text, replacing the no-record value "0:00" with a fixed
 * placeholder message.
 */
using UnityEngine;
using TMPro;

public class BestTimeInMenu : MonoBehaviour
{
    static TMP_Text besttime;
    private void Start()
    {
        
        besttime = GetComponent<TMP_Text>();
    }
    /// <summary>
    /// Static, so callers need no instance, but Start must already have set besttime.
    /// </summary>
    public static void UpdateBestTime(string bst)
    {
        if (bst == "0:00")
        {
            besttime.text = "пока нету";
        }
        else
        {
            besttime.text = bst;
        }
    }
}
