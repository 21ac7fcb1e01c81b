/*
 * Tests of the menu scene: registration, login, navigation between panels, choosing the opponent,
 * music controls and button hover. Each test begins with Game.Start on its own copy of the
 * database and drives the scene through Scenes and Host, as clicks, typing and frames. Results are
 * read from label texts, from panel anchoredPosition.x (461 for the panel in view, other values
 * for panels moved away) and from the database through Game's queries. Nicknames are typed without
 * the zero-width space but are stored and shown with it appended.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The zero-width space that the assertions show appended to every stored and displayed
    /// nickname.
    /// </summary>
    const string Blank = "\u200B";

    [Fact]
    public void Register_StoresPlayerAndOpensPlayerMenu_TakenNicknameRefused()
    {
        MenuScene m = Game.Start();
        Scenes.Registration(m, "ivan", "12345");
        Assert.Equal("регистрация успешна", m.registrationMessage.text);
        Assert.Equal("ivan" + Blank, Player.nickname);
        // The stored password must not contain the typed one in clear form.
        Assert.DoesNotContain("12345", Game.Password("ivan" + Blank));
        Assert.Equal("ivan" + Blank, m.playerNickname.text);
        Assert.Equal("", m.wins.text);
        Assert.Equal("пока нету", m.bestTime.text);
        Assert.Equal(2000f, m.registrationPanel.anchoredPosition.x);
        Assert.Equal(461f, m.playerMenu.anchoredPosition.x);

        // Reloading the menu gives a fresh scene on the same database, so the second registration
        // meets the row stored by the first.
        m = Game.Menu();
        Scenes.Registration(m, "ivan", "54321");
        Assert.Equal("такой ник уже есть", m.registrationMessage.text);
        Assert.Equal(2000f, m.playerMenu.anchoredPosition.x);
    }

    [Fact]
    public void Register_RefusesEachFieldInOrder()
    {
        MenuScene m = Game.Start();
        Regestration regestration = m.register.GetComponent<Regestration>();
        // Fills all three fields and calls SetConnection directly, bypassing the register button,
        // whose enabled state the live checks control.
        Func<string, string, string, string> register = (nickname, password, again) =>
        {
            Scenes.Type(m.nickname, nickname);
            Scenes.Type(m.password, password);
            Scenes.Type(m.againPassword, again);
            regestration.SetConnection();
            return m.registrationMessage.text;
        };
        // Each call fails only on the first broken rule, in order: nickname empty, "iv" (2
        // letters) too short, "ivanovich" (9) too long, Cyrillic; then password empty, "123" (3)
        // too short, 13 digits too long, Cyrillic.
        Assert.Equal("ник не написан", register("", "", ""));
        Assert.Equal("маленький ник", register("iv", "", ""));
        Assert.Equal("большой ник", register("ivanovich", "", ""));
        Assert.Equal("содержит русские символы", register("иван", "", ""));
        Assert.Equal("пароль не написан", register("ivan", "", ""));
        Assert.Equal("маленький пароль", register("ivan", "123", ""));
        Assert.Equal("большой пароль", register("ivan", "1234567890123", ""));
        Assert.Equal("пароль содержит руссские символы", register("ivan", "пароль1", ""));
        // An empty repeated password gives the same message as an empty password.
        Assert.Equal("пароль не написан", register("ivan", "12345", ""));
        Assert.Equal("пароль не совподает со вторым написанием пароля", register("ivan", "12345", "54321"));
        Assert.Equal("регистрация успешна", register("ivan", "12345", "12345"));
    }

    [Fact]
    public void LiveChecks_ShowFaults_AndRegisterTakesClicksOnlyWhileAllShowCaptions()
    {
        MenuScene m = Game.Start();
        Host.Click(m.toRegistration);
        Scenes.Type(m.nickname, "iv");
        Scenes.Type(m.password, "пароль1");
        Scenes.Type(m.againPassword, "12345");
        // The labels are checked on a frame rather than on typing, so the frame has to run before
        // they change.
        Host.Frame();
        Assert.Equal("маленький ник", m.nicknameLabel.text);
        Assert.Equal("русские символы запрещены", m.passwordLabel.text);
        Assert.Equal("неправильно введен повторный пароль", m.againPasswordLabel.text);
        Assert.False(m.register.enabled);
        // The button is disabled, so this click must leave the registration message empty.
        Host.Click(m.register);
        Assert.Equal("", m.registrationMessage.text);

        Scenes.Type(m.nickname, "iv.an");
        // 15 characters, past the length limit.
        Scenes.Type(m.password, "123456789012345");
        Host.Frame();
        Assert.Equal("разрешены только английские символы и цифры", m.nicknameLabel.text);
        Assert.Equal("большой пароль", m.passwordLabel.text);

        Scenes.Type(m.nickname, "ivan");
        Scenes.Type(m.password, "12345");
        Host.Frame();
        // Once every field is valid, each label shows its caption again and the button takes
        // clicks.
        Assert.Equal(new[] { "НИКНЕЙМ", "ПАРОЛЬ", "ПОВТОРИТЬ ПАРОЛЬ" }, new[] { m.nicknameLabel.text, m.passwordLabel.text, m.againPasswordLabel.text });
        Assert.True(m.register.enabled);
    }

    [Fact]
    public void LogIn_ShowsPlayerMenuWithWinsAndBestTimeFromRecords()
    {
        MenuScene m = Game.Start();
        Scenes.Registration(m, "ivan", "12345");
        // Stored wins are car names written together; the menu puts each known name on its own
        // line, so "volgachevrolet camaro" becomes "volga\nchevrolet camaro\n".
        Game.SetRecords("ivan" + Blank, "volgachevrolet camaro", "01:05");
        m = Game.Menu();
        Scenes.LogIn(m, "ivan", "12345");
        Assert.Equal("успешный вход", m.loginMessage.text);
        Assert.Equal("ivan" + Blank, m.playerNickname.text);
        Assert.Equal("volga\nchevrolet camaro\n", m.wins.text);
        Assert.Equal("01:05", m.bestTime.text);
        Assert.Equal(2000f, m.loginPanel.anchoredPosition.x);
        Assert.Equal(461f, m.playerMenu.anchoredPosition.x);
    }

    [Fact]
    public void LogIn_RefusesEmptyFieldsUnknownNicknameAndWrongPassword()
    {
        MenuScene m = Game.Start();
        Scenes.Registration(m, "ivan", "12345");
        m = Game.Menu();
        Scenes.LogIn(m, "", "");
        Assert.Equal("ник не написан", m.loginMessage.text);
        Scenes.LogIn(m, "ivan", "");
        Assert.Equal("пароль не написан", m.loginMessage.text);
        // "ivan" is typed without the zero-width space, yet it gives the wrong-password message
        // rather than the unknown-nickname one, so login matches the stored nickname that carries
        // it.
        Scenes.LogIn(m, "petr", "12345");
        Assert.Equal("такого ника не существует", m.loginMessage.text);
        Scenes.LogIn(m, "ivan", "54321");
        Assert.Equal("неправильный пароль", m.loginMessage.text);
        // After each refusal the login panel stays in view.
        Assert.Equal(461f, m.loginPanel.anchoredPosition.x);
    }

    [Fact]
    public void Navigation_ToRegistrationAndBack_AndQuit()
    {
        MenuScene m = Game.Start();
        Host.Click(m.toRegistration);
        Assert.Equal(461f, m.registrationPanel.anchoredPosition.x);
        Assert.Equal(2000f, m.loginPanel.anchoredPosition.x);
        // Disabled by hand so that the assertion after backToMenu proves the button enables it
        // again.
        m.mainMenu.enabled = false;
        Host.Click(m.backToMenu);
        Assert.True(m.mainMenu.enabled);
        Assert.Equal(1387f, m.registrationPanel.anchoredPosition.x);

        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Host.Click(m.exit);
        // Unsubscribed before the assertion so the handler cannot fire in later tests, since
        // Application.quitting is static.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void ChooseEnemy_EachOptionSetsTheOpponent()
    {
        MenuScene m = Game.Start();
        // Start cleared the opponent, so this value comes from the menu setting option 0 on load.
        Assert.Equal("volga", Player.currentenemycar);
        // Values go 1, 2, 3 so that each one differs from the last; an unchanged value raises no
        // event.
        m.enemy.value = 1;
        Assert.Equal("devyatka", Player.currentenemycar);
        m.enemy.value = 2;
        Assert.Equal("chevrolet camaro", Player.currentenemycar);
        m.enemy.value = 3;
        // Option 3 sets no opponent, which RaceTests uses as free mode.
        Assert.Equal("", Player.currentenemycar);
    }

    [Fact]
    public void Music_PlaysNextTrack_PlayStopAndPauseButtons_Volume()
    {
        MenuScene m = Game.Start();
        Assert.True(m.music.isPlaying);
        // A 0.1-second clip ends within Run(0.2f), about 10 frames, so the next track must come
        // from musicTracks.
        m.music.clip = new AudioClip { length = 0.1f };
        m.music.Play();
        Game.Run(0.2f);
        Assert.True(m.music.isPlaying);
        Assert.Contains(m.music.clip, m.music.GetComponent<PlayMusic>().musicTracks);

        Host.Click(m.playStop);
        // After stopping, running past the clip's end must not start another track.
        Game.Run(0.1f);
        Assert.False(m.music.isPlaying);
        Host.Click(m.playStop);
        Assert.True(m.music.isPlaying);

        NoYesMusicMenu pause = m.pause.GetComponent<NoYesMusicMenu>();
        Host.Click(m.pause);
        // Pausing stops time and music and shows pauseSprite; the second click restores time scale
        // 1, the music and playSprite.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(m.music.isPlaying);
        Assert.Same(pause.pauseSprite, m.pause.image.sprite);
        Host.Click(m.pause);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(m.music.isPlaying);
        Assert.Same(pause.playSprite, m.pause.image.sprite);

        m.volume.value = 0.3f;
        Assert.Equal(0.3f, m.music.volume);
    }

    [Fact]
    public void ButtonHover_HighlightsTextWhilePointerIsOver()
    {
        MenuScene m = Game.Start();
        UnityEngine.UI.Text text = m.highlighted.GetComponentInChildren<UnityEngine.UI.Text>();
        Color normal = text.color;
        // The text takes highlightColor on enter and goes back to its color from before on exit.
        Host.PointerEnter(m.highlighted.gameObject);
        Assert.Equal(m.highlighted.GetComponent<ButtonTextHighlight>().highlightColor, text.color);
        Host.PointerExit(m.highlighted.gameObject);
        Assert.Equal(normal, text.color);
    }
}
