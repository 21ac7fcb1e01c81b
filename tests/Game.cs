// Test helper: starts the game on a fresh copy of the shipped database and plays it as the example host does.
using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test goes through these static helpers. They change process-wide state
/// (Application.dataPath, Time.timeScale, Player.currentenemycar and the registered scenes), which
/// is why the assembly runs its tests one at a time.
/// </summary>
static class Game
{
    public static MenuScene Start()
    {
        // Each Start gets its own folder named by a new GUID, so writes from one test never reach
        // the database another test reads.
        string assets = Path.Combine(Path.GetTempPath(), "gonka-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(assets, "StreamingAssets"));
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "StreamingAssets", "database.bytes.db"), Path.Combine(assets, "StreamingAssets", "database.bytes.db"));
        // Sql builds its connection path from dataPath, so Sql only works after Start has pointed
        // dataPath at the copied database.
        Application.dataPath = assets;
        Time.timeScale = 1f;
        // Cleared so the menu has to set the opponent again on load; without this, a value left by
        // the previous test would leak in.
        Player.currentenemycar = null;
        Scenes.Register();
        return Menu();
    }

    public static MenuScene Menu()
    {
        SceneManager.LoadScene(0);
        Host.Frame();
        return Scenes.menu;
    }

    /// <summary>
    /// One Host.Frame per 0.02 seconds, counted from 0 while t stays below seconds: Run(0.1f) gives
    /// about 5 frames and Run(65.5f) about 3275.
    /// </summary>
    public static void Run(float seconds)
    {
        for (float t = 0f; t < seconds; t += 0.02f)
        {
            Host.Frame();
        }
    }

    // Picks the opponent option, starts the race and runs the countdown.
    public static RaceScene Race(MenuScene m, int option)
    {
        m.enemy.value = option;
        Host.Click(m.start);
        // 4.1 seconds covers the four one-second countdown steps that RaceTests checks, so the
        // race is running when this returns.
        Run(4.1f);
        return Scenes.race;
    }

    // The player's car over the checkpoint and, the given seconds later, over the finish.
    public static void Drive(RaceScene r, float seconds)
    {
        Touch(r.checkpoint, r.playerCar);
        Run(seconds);
        Touch(r.finish, r.playerCar);
    }

    public static void Touch(GameObject trigger, GameObject car)
    {
        // Calls the trigger's OnTriggerEnter handlers directly with the car's collider, as if the
        // car had entered the trigger.
        trigger.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
    }

    // The player's row in records as "wins|best time".
    public static string Records(string nickname)
    {
        return Sql("SELECT listofwins || '|' || besttimeingonka FROM records WHERE nickname = @Nickname;", nickname, "", "").ToString();
    }

    public static string Password(string nickname)
    {
        return Sql("SELECT password FROM players WHERE nickname = @Nickname;", nickname, "", "").ToString();
    }

    public static void SetRecords(string nickname, string wins, string bestTime)
    {
        Sql("UPDATE records SET listofwins = @Wins, besttimeingonka = @BestTime WHERE nickname = @Nickname;", nickname, wins, bestTime);
    }

    /// <summary>
    /// Every query gets the same three parameters, with "" passed where a query does not use one.
    /// </summary>
    static object Sql(string query, string nickname, string wins, string bestTime)
    {
        using (SqliteConnection connection = new SqliteConnection("URI=file:" + Application.dataPath + "/StreamingAssets/database.bytes.db"))
        using (SqliteCommand command = new SqliteCommand(query, connection))
        {
            connection.Open();
            command.Parameters.AddWithValue("@Nickname", nickname);
            command.Parameters.AddWithValue("@Wins", wins);
            command.Parameters.AddWithValue("@BestTime", bestTime);
            return command.ExecuteScalar();
        }
    }
}
