/*
 * Static methods show or clear the list of beaten opponents on the text captured in Start, so they
 * work only after that Start has run.
 */
using Mono.Data.Sqlite;
using TMPro;
using UnityEngine;

public class ListOfWinsOnMenu : MonoBehaviour
{
    static string listofwins = "";
    static TMP_Text tlow;
    private void Start()
    {
        tlow = GetComponent<TMP_Text>();
    }
    /// <summary>
    /// Rebuilds from empty on each call, adding a volga, devyatka or chevrolet camaro line, in that
    /// order, for each name found in low.
    /// </summary>
    public static void UpdateListOfWins(string low)
    {
        listofwins = "";
        if (low.Contains("volga"))
        {
            listofwins += $"volga\n";
        }
        if (low.Contains("devyatka"))
        {
            listofwins += "devyatka\n";
        }
        if (low.Contains("chevrolet camaro"))
        {
            listofwins += "chevrolet camaro\n";
        }
        tlow.text = listofwins;
    }
    public static void ClearListOfWins()
    {
        tlow.text = "";
    }
    
}
