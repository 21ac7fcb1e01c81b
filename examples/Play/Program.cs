// The example host: plays one session of the game the way the engine and a player would, and prints what the screen shows.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        // Exactly four arguments are needed, and the race length is parsed with the invariant
        // culture, so "30.5" reads the same in any locale; bad input exits with 2.
        float raceSeconds;
        if (args.Length != 4 || !float.TryParse(args[3], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out raceSeconds))
        {
            Console.WriteLine("usage: Play <nickname> <password> \"<opponent option>\" <race seconds>");
            return 2;
        }
        // The builders must be registered before LoadScene(0) runs the menu builder, which fills
        // Scenes.menu; the frame then runs each new behaviour's Start.
        Scenes.Register();
        SceneManager.LoadScene(0);
        MenuScene menu = Scenes.menu;
        Host.Frame();

        Scenes.Registration(menu, args[0], args[1]);
        Show("регистрация", menu.nicknameLabel, menu.passwordLabel, menu.againPasswordLabel, menu.registrationMessage);
        // A taken nickname leads back to the menu and a login with the same password instead.
        if (menu.registrationMessage.text == "такой ник уже есть")
        {
            Host.Click(menu.backToMenu);
            Scenes.LogIn(menu, args[0], args[1]);
            Show("вход", menu.loginMessage);
        }
        // The player menu is built at x 2000, so 461 means a script moved it to the login panel's
        // place; anything else exits with 1.
        if (menu.playerMenu.anchoredPosition.x != 461f)
        {
            return 1;
        }
        Show("меню игрока", menu.playerNickname, menu.wins, menu.bestTime);

        menu.enemy.value = menu.enemy.options.FindIndex(option => option.text == args[2]);
        Host.Click(menu.start);
        RaceScene race = Scenes.race;
        string counter = "";
        while (race.counter.enabled)
        {
            Host.Frame();
            if (race.counter.enabled && race.counter.text != counter)
            {
                Show("отсчёт", race.counter);
                counter = race.counter.text;
            }
        }
        Collider car = race.playerCar.GetComponent<Collider>();
        race.checkpoint.SendMessage("OnTriggerEnter", car);
        // Frames last 0.02 s by default, so 30 race seconds give 1500 frames.
        for (int frame = 0; frame < raceSeconds * 50f; frame++)
        {
            Host.Frame();
        }
        if (race.finish.activeSelf)
        {
            Show("гонка", race.clock);
            race.finish.SendMessage("OnTriggerEnter", car);
            Host.Frame();
            Show("финиш", race.timeText, race.congratulation);
        }

        Host.Click(race.back);
        Host.Frame();
        // Loading scene 0 built a new MenuScene, and the old references point at unloaded objects.
        menu = Scenes.menu;
        Show("меню игрока", menu.playerNickname, menu.wins, menu.bestTime);
        return 0;
    }

    static void Show(string screen, params TMP_Text[] texts)
    {
        Console.WriteLine($"[{screen}] " + string.Join(" | ", texts.Select(t => $"{t.name}: {t.text.Replace("\u200B", "").TrimEnd('\n').Replace("\n", ", ")}")));
    }
}
