/*
 * Loads a player's saved record whenever the nickname is assigned. The static setter opens the
 * SQLite file under StreamingAssets and reads that nickname's wins list and best race time from
 * the records table. It stores both in static fields that other scripts read, hands each one to
 * its menu display, then closes the connection. Assigning the nickname is therefore the step that
 * refreshes both values.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public class Player : MonoBehaviour
{
    private static SqliteConnection dbconnection;
    private static string _nickname;
    public static string listofwins;
    public static string besttime;


    private static string _currentenemycar;
    public static string currentenemycar;


    public static string nickname 
    {
        get { return _nickname; }
        set {
            _nickname = value;


            // Regestration and WhoFirst build this same path, so they all open one database file.
            string databasePath = Application.dataPath + "/StreamingAssets/database.bytes.db";
            dbconnection = new SqliteConnection("URI=file:" + databasePath);
            dbconnection.Open();

        
            using (SqliteCommand selectdataWINS = new SqliteCommand("SELECT listofwins FROM records WHERE nickname = @Nickname;", dbconnection))
            {
                selectdataWINS.Parameters.AddWithValue("@Nickname", nickname);
            
                var resultselectdataWINS = selectdataWINS.ExecuteScalar();
            
                // Проверяем, есть ли результат, и выводим его
            
        
                if (resultselectdataWINS != null)
                {
                    listofwins = resultselectdataWINS.ToString();
                
                    Debug.Log(listofwins);

                }
                else
                {
                    // With no row for the nickname, the wins list stays empty. A row whose column
                    // is NULL gives DBNull, which also converts to an empty string.
                    listofwins = "";
                    Debug.LogError("No data found for the specified nickname.");
                }
            }

            ListOfWinsOnMenu.UpdateListOfWins(listofwins);


            using (SqliteCommand selectdataBESTTIME = new SqliteCommand("SELECT besttimeingonka FROM records WHERE nickname = @Nickname;", dbconnection))
            {
                selectdataBESTTIME.Parameters.AddWithValue("@Nickname", nickname);
        
                var resultselectdataBESTTIME = selectdataBESTTIME.ExecuteScalar();
            
                if (resultselectdataBESTTIME != null)
                {
                    besttime = resultselectdataBESTTIME.ToString();
                   Debug.Log(besttime + " - лучшее время " + nickname);

                }
                else
                {
                    // A missing row defaults to "0:00", which WhoFirst treats as having no
                    // recorded time.
                    besttime = "0:00";
                    Debug.LogError("No data besttimeingonka");
                }
            }

            BestTimeInMenu.UpdateBestTime(besttime);
            dbconnection.Close();

        }
    }


}
