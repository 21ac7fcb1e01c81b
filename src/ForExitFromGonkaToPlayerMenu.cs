/*
 * When a scene starts with the static flag exitfromgonkatoplayermenu set, shows the player menu in
 * place of the main menu and fills it from Player's nickname, wins and best time. The flag is then
 * cleared, so the next Start skips this unless the flag is set again.
 */
using Mono.Data.Sqlite;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ForExitFromGonkaToPlayerMenu : MonoBehaviour
{
    public RectTransform menu;
    public RectTransform playermenu;
    public TMP_Text nickonmenu;
    public TMP_Text wins;
    public TMP_Text besttime;
    public static bool exitfromgonkatoplayermenu;
    private void Start()
    {
        if (exitfromgonkatoplayermenu)
        { 
            Toregistration();
            nickonmenu.text = Player.nickname;
            wins.text = UpdateListOfWins(Player.listofwins);
            besttime.text = Player.besttime;
            exitfromgonkatoplayermenu = false;
        }
        
    }
    /// <summary>
    /// Adds one line per known opponent whose name occurs anywhere in low, always in the same
    /// order. For example, "chevrolet camaro volga" gives "volga\nchevrolet camaro\n", and an empty
    /// string gives "".
    /// </summary>
    public static string UpdateListOfWins(string low)
    {
        
        
        string listofwins = "";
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
        return listofwins;
    }

    public void Toregistration()
    {
        Vector2 newPosition = new Vector2(2000, menu.anchoredPosition.y);
        menu.anchoredPosition = newPosition;
        newPosition = new Vector2(461, playermenu.anchoredPosition.y);
        playermenu.anchoredPosition = newPosition;
    }
}
