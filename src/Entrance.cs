/*
 * Handles a login button. It checks that a nickname and password were typed, looks the nickname up
 * in a SQLite players table and checks the password against the stored salted hash. On success it
 * copies the nickname to the menu label and to Player.nickname, then swaps panels through
 * Toregistration. Every outcome writes a status line to message.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;

public class Entrance : MonoBehaviour
{
    public TMP_Text nicknameInput;
    public TextMeshProUGUI passwordInput;
    public TMP_Text message;
    public TMP_Text nickonmenu;
    public float CameraTargetX = 461;
    public float AwayTargetX = 2000;

    public SqliteConnection dbconnection;
    string path;




    public RectTransform OldRectTransform;
    public RectTransform NewRectTransform;
    void Start()
    {
        Button b = GetComponent<Button>();

        if (b != null)
        {
            b.onClick.AddListener(Vhod);
        }
        else
        {
            Debug.LogError("QuitButton script requires a Button component.");
        }
        
    }
    /// <summary>
    /// Moves OldRectTransform to AwayTargetX and NewRectTransform to CameraTargetX, keeping each
    /// one's y, so the two panels swap places in one step.
    /// </summary>
    public void Toregistration()
    {
        Vector2 newPosition = new Vector2(AwayTargetX, OldRectTransform.anchoredPosition.y);
        OldRectTransform.anchoredPosition = newPosition;
        newPosition = new Vector2(CameraTargetX, NewRectTransform.anchoredPosition.y);
        NewRectTransform.anchoredPosition = newPosition;
    }

    private void Vhod()
    {
        // A text of exactly one character counts as not entered here, and the password gets the
        // same check.
        if (nicknameInput.text.Length == 1)
        {
            Debug.Log("ник не написан");
            message.text = "ник не написан";
            return;
        }
        if (passwordInput.text.Length == 1)
        {
            Debug.Log("пароль не написан");
            message.text = "пароль не написан";
            return;
        }

        // A new connection is opened on every attempt, and each return below closes it first.
        path = Application.dataPath + "/StreamingAssets/database.bytes.db";
        dbconnection = new SqliteConnection("URI=file:" + path);
        dbconnection.Open();


        // Counting first separates an unknown nickname from a wrong password. The nickname is
        // passed as a parameter rather than spliced into the SQL.
        using (SqliteCommand cmd = new SqliteCommand("SELECT COUNT(*) FROM players WHERE nickname = @Nickname;", dbconnection))
        {
            cmd.Parameters.AddWithValue("@Nickname", nicknameInput.text);
            int userCount = System.Convert.ToInt32(cmd.ExecuteScalar());
            if(userCount > 0)
            {
                using (SqliteCommand cmd2 = new SqliteCommand("SELECT password FROM players WHERE nickname = @Nickname;", dbconnection))
                {
                    cmd2.Parameters.AddWithValue("@Nickname", nicknameInput.text);
                    object result = cmd2.ExecuteScalar();
                    if (result != null)
                    {
                        // The stored value's text before the first ':' is Base64-decoded as the
                        // salt and hashed with the typed password by Regestration.HashPassword.
                        // Login succeeds only if that result equals the whole stored string.
                        if (result.ToString() == Regestration.HashPassword(passwordInput.text, System.Convert.FromBase64String(result.ToString().Split(':')[0])))
                        {
                            nickonmenu.text = nicknameInput.text;
                            message.text = "успешный вход";
                            Player.nickname = nicknameInput.text;
                            Toregistration();
                            dbconnection.Close();
                            return;
                        }
                        else
                        {
                            message.text = "неправильный пароль";
                        }
                        
                        
                        
                    }
                    else
                    {
                        Debug.Log("Пароль не найден");
                        message.text = "Пароль не найден";
                        dbconnection.Close();
                        return;
                    }

                }

            }
            else
            {
                Debug.Log($"нет такого ника count = {userCount}");
                message.text = $"такого ника не существует";
            }
        }
        dbconnection.Close();
    }

}
