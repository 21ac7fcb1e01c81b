/*
 * Registers a new player from the input texts when the attached button is clicked. SetConnection
 * opens the database and runs the nickname and password checks in a fixed order, stopping at the
 * first failure with a hint in the message text. Only input that passes every check is inserted
 * into players with a salted PBKDF2 hash. On success it sets Player.nickname, which loads that
 * player's record, then shows the nickname on the menu and slides the panels over.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.Sqlite;
using System.Data;
using System.Security.Cryptography;
using TMPro;

public class Regestration : MonoBehaviour
{
    public TMP_Text nicknameInput;
    public TextMeshProUGUI passwordInput;
    public TextMeshProUGUI againPassword;
    public TMP_Text message;
    public TMP_Text nickonmenu;
    
    /// <summary>
    /// Only the IsStringValid methods of vn and vp are called from this class.
    /// </summary>
    ValidationNickname vn = new ValidationNickname();
    ValidationPassword vp = new ValidationPassword();
    ValidationAgainPassword vap = new ValidationAgainPassword();
   
    public SqliteConnection dbconnection;
    private string path;
   
    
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
            buttonComponent.onClick.AddListener(SetConnection);
        }
        else
        {
            Debug.LogError("QuitButton script requires a Button component.");
        }
        
        
        
    }

    public void Toregistration()
    {
            // Only x changes: with the defaults the old panel moves to x 2000 and the new one to x
            // 461, each keeping its y.
            Vector2 targetOldPosition = new Vector2(AwayTargetX, OldRectTransform.anchoredPosition.y);
            OldRectTransform.anchoredPosition = targetOldPosition;

            Vector2 targetNewPosition = new Vector2(CameraTargetX, NewRectTransform.anchoredPosition.y);
            NewRectTransform.anchoredPosition = targetNewPosition;

        
       
    }

    public void SetConnection()
    {
        path = Application.dataPath + "/StreamingAssets" + "/database.bytes.db";
        dbconnection = new SqliteConnection("URI=file:" + path);
        dbconnection.Open();
        
      

        if (dbconnection.State == ConnectionState.Open)
        {
            // A one-character text counts as an empty field. After that the nickname must be 4 to
            // 8 characters, so "ab" gets the short-nickname hint and "abcdefghi" the long one.
            if (nicknameInput.text.Length == 1)
            {
                Debug.Log("ник не написан");
                message.text = "ник не написан";
            }
            else if (nicknameInput.text.Length < 4)
            {
                message.text = "маленький ник";
            }
            else if (nicknameInput.text.Length > 8)
            {
                message.text = "большой ник";
            }
            else if (!vn.IsStringValid(nicknameInput.text))
            {
                message.text = "содержит русские символы";
            }

            else if (passwordInput.text.Length == 1)
            {
                Debug.Log("пароль не написан");
                message.text = "пароль не написан";
            }
            else if (passwordInput.text.Length < 5)
            {
                // Passwords follow the same pattern with a 5 to 12 character range, and only
                // Cyrillic letters are refused.
                message.text = "маленький пароль";
            }
            else if (passwordInput.text.Length > 12)
            {
                message.text = "большой пароль";
            }
            else if (!vp.IsStringValid(passwordInput.text))
            {
                message.text = "пароль содержит руссские символы";
            }

            else if (vn.IsStringValid(nicknameInput.text) && vp.IsStringValid(passwordInput.text))
            {
                // Reached only when both checks above passed. The repeat field then gets the same
                // one-character empty test and must match the password exactly.
                if (againPassword.text.Length == 1)
                {
                    Debug.Log("повторный пароль не написан");
                    message.text = "пароль не написан";
                }

                else if (passwordInput.text != againPassword.text)
                {
                    message.text = "пароль не совподает со вторым написанием пароля";
                }
                else
                {
                    // Code to execute when the connection is successfully opened
                    string query =
                        "INSERT INTO players (nickname, password) VALUES (@Nickname, @Password)";

                    try
                    {
                        using (SqliteCommand command = new SqliteCommand(query, dbconnection))
                        {
                            command.Parameters.AddWithValue("@Nickname", nicknameInput.text);
                            // A fresh 16-byte random salt for each registration, so equal
                            // passwords give different stored hashes.
                            byte[] salt = new byte[16];
                            RandomNumberGenerator.Create().GetBytes(salt);
                            command.Parameters.AddWithValue("@Password", HashPassword(passwordInput.text, salt));
                            // A duplicate nickname makes the insert throw, so the success steps
                            // below run only after a new row is written.
                            command.ExecuteNonQuery();

                            message.text = "регистрация успешна";

                            // Assigning the nickname triggers Player's setter, which opens its own
                            // connection and reads the records table for this nickname.
                            Player.nickname = nicknameInput.text;
                            
                            nickonmenu.text = nicknameInput.text;

                            
                            Toregistration();


                           
                        }
                    }
                    catch (SqliteException ex)
                    {
                        // The duplicate case is recognised by the text of SQLite's message. Other
                        // SQLite errors are only logged and leave the message text unchanged.
                        if (ex.Message.Contains("UNIQUE constraint failed: players.nickname"))
                        {
                            Debug.Log("такой ник уже есть");
                            message.text = "такой ник уже есть";
                        }
                        else
                        {
                            Debug.Log("это исключение еще не обработано " + ex.Message);
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("нет соединения");
        }
        dbconnection.Close();
    }

    // Пароль хранится как "соль:хеш" (PBKDF2), вход сравнивает хеш с той же солью
    public static string HashPassword(string password, byte[] salt)
    {
        // Uses 10000 iterations of SHA-256 with a 32-byte output; any check against a stored hash
        // needs these same values.
        using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256))
        {
            // Example: the 16-byte salt encodes to 24 Base64 characters and the 32-byte hash to
            // 44, giving a 69-character string.
            return System.Convert.ToBase64String(salt) + ":" + System.Convert.ToBase64String(pbkdf2.GetBytes(32));
        }
    }
}
