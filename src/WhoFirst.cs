/*
 * Decides the race result at the finish trigger and saves it. Update adds scaled frame time to a
 * race clock until the player finishes, so the paused countdown adds nothing. Once SetEnableFinish
 * arms the static flag, any other collider marks the enemy as finished. The player's car then
 * saves a better best time, records a win if the enemy has not finished, fills the finish texts,
 * swaps to the finish camera and stops time. StartGame supplies the enemy car through a static
 * field.
 */
using System;
using UnityEngine;
using TMPro;
using Mono.Data.Sqlite;

public class WhoFirst : MonoBehaviour
{
    public GameObject playerCar;
    public static GameObject enemyCar;
    
    public TMP_Text time;     // ссылка на Text UI элемент
    private bool playerFinished = false;
    private bool enemyFinished = false;

    private float elapsedTime = 0f;

    private bool visibletime = true;

    public Camera maincamera;
    public Camera finishcamera;
    public Canvas finish;
    
    private TMP_Text[] textComponents;
    
    private SqliteConnection dbconnection;
    private string path;
    
    /// <summary>
    /// Shared with SetEnableFinish, and reset in Start so each scene load begins with the finish
    /// disarmed.
    /// </summary>
    public static bool enablefinish;
    void Start()
    {
        enablefinish = false;
    }
    void OnTriggerEnter(Collider other)
    {
       Debug.Log(enablefinish);
       // Crossings before the flag is set are ignored for both cars.
       if (enablefinish)
       {
           if (other.gameObject == playerCar)
           {
               playerFinished = true;

               // This must run before UpdateListOfWins, because it opens the connection that
               // method reuses. With no nickname neither method touches the database, and the
               // null-conditional close covers that case.
               UpdateBestTime();       
               if (!enemyFinished)
               {
                   UpdateListOfWins();
               }
               dbconnection?.Close();

               textComponents = finish.GetComponentsInChildren<TMP_Text>();

               foreach (TMP_Text componenttext in textComponents)
               {
                   switch (componenttext.name)
                   {
                       case "TimeText":
                           componenttext.text = "ВРЕМЯ: " + FormatTime(elapsedTime);
                           break;
                       case "Pozdravlenie":
                           // Loss or win depends only on whether a non-player collider reached the
                           // trigger before the player.
                           componenttext.text = (enemyFinished) ? $"ТЫ ПРОИГРАЛ У {enemyCar.name}" : $"ТЫ ВЫИГРАЛ {enemyCar.name}";
                           break;
                      
                   }
               }
               
        
        
               maincamera.enabled = false;
               // Показываем финишный экран
               finish.enabled = true;

               // Отключаем основную камеру
               maincamera.gameObject.SetActive(false);

               // Включаем финишную камеру
               finishcamera.enabled = true;
               finishcamera.gameObject.SetActive(true);
               Time.timeScale = 0f; // Остановка времени

           }
           // Any collider other than the player's car counts as the enemy finishing, whatever
           // object it is.
           if (other.gameObject != playerCar)
           {
               enemyFinished = true;
               Debug.Log($"{enemyCar.name} выиграл");
           }
        
       }
        
    }
    
    
    void Update()
    {
        if (playerFinished)
        {
            visibletime = false;
        }
        // Подсчет времени
        if (visibletime)
        {
            // Example: at 60 frames per second each frame adds about 0.0167 s, and with time scale
            // zero it adds nothing.
            elapsedTime += Time.deltaTime;
            time.text = FormatTime(elapsedTime);
        }
        
    }


    void UpdateBestTime()
    {
        
        
       string query1;
       if (!string.IsNullOrEmpty(Player.nickname))
       {
          
          path = Application.dataPath + "/StreamingAssets" + "/database.bytes.db";
           dbconnection = new SqliteConnection("URI=file:" + path);
           
           dbconnection.Open();
           
           string query = "SELECT besttimeingonka FROM records WHERE nickname = @Nickname;";
           
           string previouslybesttime;

           // Выполняем запрос и получаем результат
           using (SqliteCommand command = new SqliteCommand(query, dbconnection))
           {
               command.Parameters.AddWithValue("@Nickname", Player.nickname);
               previouslybesttime = command.ExecuteScalar().ToString();
               
           }

           query1 = "UPDATE records SET besttimeingonka = @NewBestTime WHERE nickname = @Nickname";
                
           string racetime = FormatTime(elapsedTime);
           // Both strings are parsed the same way, so the comparison follows their minutes and
           // seconds. A stored "0:00" parses to zero, which no race time is below, so the explicit
           // check lets the first finish replace it.
           if (TimeSpan.Parse(racetime) < TimeSpan.Parse(previouslybesttime) || previouslybesttime == "0:00")
           {
               using (SqliteCommand command = new SqliteCommand(query1, dbconnection))
               {
                   command.Parameters.AddWithValue("@NewBestTime", racetime);
                   command.Parameters.AddWithValue("@Nickname", Player.nickname);

                   command.ExecuteNonQuery();
               }

               // Keeps the static best time in step with the row just written.
               Player.besttime = racetime;

           }
          
          
          
       }
       
       
       

    }

// Преобразование времени в строку формата "MM:SS"
    string FormatTime(float time)
    {
        // Example: 125.9 s gives 2 minutes and 5 seconds, formatted as "02:05".
        int minutes = Mathf.FloorToInt(time / 60f);
        int seconds = Mathf.FloorToInt(time % 60f);
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    private void UpdateListOfWins()
    {
        if (!string.IsNullOrEmpty(Player.nickname))
        {
            // Формирование запроса для SQLite
            string query = "SELECT listofwins FROM records WHERE nickname = @Nickname;";

            // Переменная для хранения старой строки
            string oldValue;

            // Выполняем запрос и получаем результат
            using (SqliteCommand command = new SqliteCommand(query, dbconnection))
            {
                command.Parameters.AddWithValue("@Nickname", Player.nickname);
                oldValue = command.ExecuteScalar().ToString();
                Debug.Log("кого раньше выигрывал: " + oldValue);
            }

            if (!oldValue.Contains(enemyCar.name))
            {
                // Wins are kept as enemy car names appended without separators, so after "CarA" a
                // win over "CarB" stores "CarACarB"; a name already contained is not added again.
                oldValue += enemyCar.name;
                query = "UPDATE records SET listofwins = @ListOfWins WHERE nickname = @Nickname";

                using (SqliteCommand command = new SqliteCommand(query, dbconnection))
                {
                    command.Parameters.AddWithValue("@ListOfWins", oldValue);
                    command.Parameters.AddWithValue("@Nickname", Player.nickname);

                    command.ExecuteNonQuery();
                }
                Debug.Log("обновленный список: " + oldValue);
                // Keeps Player.listofwins matching the saved row.
                Player.listofwins = oldValue;
            }
        }
    }


}
