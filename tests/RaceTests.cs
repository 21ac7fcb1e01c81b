/*
 * Tests of the race scene: starting a race against the chosen opponent, the countdown, finishing
 * and the records it writes, the opponent car's driving, pause and the decal. Most tests register
 * "ivan", pick an opponent option and run the countdown with Game.Race, then move cars by setting
 * transforms, call triggers with Game.Touch and advance time with Host.Frame or Game.Run. Race
 * results are read from the finish texts and from the records row, shown as "wins|best time".
 * Between races, BackToMenu returns to the menu so the next race starts from a fresh scene on the
 * same database.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// The registered nickname as stored, with the zero-width space appended.
    /// </summary>
    const string Nickname = "ivan\u200B";

    static MenuScene Registered()
    {
        MenuScene m = Game.Start();
        Scenes.Registration(m, "ivan", "12345");
        return m;
    }

    [Fact]
    public void StartRace_PlacesChosenOpponent_BackOpensPlayerMenu()
    {
        MenuScene m = Registered();
        m.enemy.value = 2;
        Host.Click(m.start);
        Host.Frame();
        RaceScene r = Scenes.race;
        // Option 2 activates only the third of the three opponent cars.
        Assert.Equal(new[] { false, false, true }, r.enemyCars.Select(car => car.activeSelf));
        Assert.Equal(22.45f, r.enemyCars[2].transform.position.x);
        Assert.True(r.checkpoint.activeSelf && r.finish.activeSelf);

        // Back reopens the player menu with the player still logged in rather than the login
        // panel.
        Host.Click(r.back);
        Host.Frame();
        m = Scenes.menu;
        Assert.Equal(461f, m.playerMenu.anchoredPosition.x);
        Assert.Equal(2000f, m.loginPanel.anchoredPosition.x);
        Assert.Equal(Nickname, m.playerNickname.text);
    }

    [Fact]
    public void FreeMode_TurnsCheckpointAndFinishOff()
    {
        // Option 3 is free mode: checkpoint, finish and every opponent car are off.
        RaceScene r = Game.Race(Registered(), 3);
        Assert.False(r.checkpoint.activeSelf);
        Assert.False(r.finish.activeSelf);
        Assert.DoesNotContain(r.enemyCars, car => car.activeSelf);
    }

    [Fact]
    public void Countdown_HoldsTimeThenStarts_SpaceStartsAtOnce()
    {
        MenuScene m = Registered();
        Host.Click(m.start);
        Host.Frame();
        RaceScene r = Scenes.race;
        // Time stays stopped during the countdown, yet the counter still moves, so the count
        // cannot use scaled time.
        Assert.Equal(0f, Time.timeScale);
        string[] shown = new string[3];
        for (int second = 0; second < 3; second++)
        {
            // Each 1.01-second run passes one second of the count, so the texts read after the
            // first three runs are 3, 2 and 1.
            Game.Run(1.01f);
            shown[second] = r.counter.text;
        }
        Assert.Equal(new[] { "3", "2", "1" }, shown);
        // Option 0 was never changed, so the first opponent car is the one the race keeps.
        Assert.Same(r.enemyCars[0], WhoFirst.enemyCar);
        Assert.Equal("00:00", r.clock.text);
        // The fourth second ends the countdown: time runs again and the counter is hidden.
        Game.Run(1.01f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(r.counter.enabled);

        Host.Click(r.back);
        Host.Frame();
        Host.Click(Scenes.menu.start);
        Host.Frame();
        // In a new race, Space skips the countdown within one frame.
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Scenes.race.counter.enabled);
    }

    [Fact]
    public void Finish_PlayerFirst_StoresWinAndBestTime()
    {
        RaceScene r = Game.Race(Registered(), 0);
        // 65.5 seconds between checkpoint and finish is 1 minute 5 whole seconds, shown as 01:05
        // and stored with the volga win.
        Game.Drive(r, 65.5f);
        Assert.Equal("ВРЕМЯ: 01:05", r.timeText.text);
        Assert.Equal("ТЫ ВЫИГРАЛ volga", r.congratulation.text);
        Assert.Equal("volga|01:05", Game.Records(Nickname));
        Assert.True(r.finishCanvas.enabled);
        Assert.False(r.mainCamera.gameObject.activeSelf);
        Assert.True(r.finishCamera.enabled && r.finishCamera.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Time is stopped after the finish, so the clock does not move on.
        Game.Run(1f);
        Assert.Equal("01:05", r.clock.text);
    }

    [Fact]
    public void Finish_CountsOnlyAfterCheckpoint_AlsoInTheNextRace()
    {
        RaceScene r = Game.Race(Registered(), 0);
        // Finish before checkpoint is ignored.
        Game.Touch(r.finish, r.playerCar);
        Assert.False(r.finishCanvas.enabled);
        Game.Touch(r.checkpoint, r.playerCar);
        // The checkpoint passed in this race does not carry over, so the finish in the next race
        // is ignored too.
        BackToMenu();
        r = Game.Race(Scenes.menu, 0);
        Game.Touch(r.finish, r.playerCar);
        Assert.False(r.finishCanvas.enabled);
        // Still the row written at registration: no wins and 0:00 best time, which the menu shows
        // as its no-time text.
        Assert.Equal("|0:00", Game.Records(Nickname));
    }

    [Fact]
    public void Finish_OpponentFirst_StoresNoWin()
    {
        RaceScene r = Game.Race(Registered(), 1);
        Game.Touch(r.checkpoint, r.playerCar);
        // The opponent crosses first, so the player's later finish counts as a loss and adds no
        // win.
        Game.Touch(r.finish, r.enemyCars[1]);
        Game.Drive(r, 10.5f);
        Assert.Equal("ТЫ ПРОИГРАЛ У devyatka", r.congratulation.text);
        Assert.StartsWith("|", Game.Records(Nickname));
    }

    [Fact]
    public void Finish_LaterRaces_KeepBetterTimeAndEachWinOnce()
    {
        MenuScene m = Registered();
        Game.Drive(Game.Race(m, 0), 65.5f);
        BackToMenu();
        // 70.5 seconds is slower than the stored 01:05, so the record keeps it, and a second volga
        // win is not added.
        Game.Drive(Game.Race(Scenes.menu, 0), 70.5f);
        Assert.Equal("volga|01:05", Game.Records(Nickname));
        BackToMenu();
        // A win against a new opponent appends its name, and 60.5 seconds gives 01:00, better than
        // 01:05, so it replaces the time.
        Game.Drive(Game.Race(Scenes.menu, 1), 60.5f);
        Assert.Equal("volgadevyatka|01:00", Game.Records(Nickname));
        BackToMenu();
        Assert.Equal("volga\ndevyatka\n", Scenes.menu.wins.text);
        Assert.Equal("01:00", Scenes.menu.bestTime.text);
    }

    static void BackToMenu()
    {
        Host.Click(Scenes.race.back);
        Host.Frame();
    }

    static NewBehaviourScript Opponent(out RaceScene r)
    {
        r = Game.Race(Registered(), 0);
        return r.enemyCars[0].GetComponent<NewBehaviourScript>();
    }

    [Fact]
    public void Opponent_DrivesTowardWaypoint_BacksOffInsideMaxDistance_WheelsFollowColliders()
    {
        RaceScene r;
        NewBehaviourScript car = Opponent(out r);
        Vector3 waypoint = car.Targets[0].transform.position;
        Assert.True(car.WheelBackLeftCol.motorTorque > 0f);
        Assert.Equal(0f, car.WheelForwardLeftCol.steerAngle, 3);

        // With the waypoint 20 to the right and 30 ahead, both front wheels steer right (positive
        // angle); with it 20 to the left, they steer left.
        car.transform.position = waypoint + new Vector3(-20f, 0.2341232f, -30f);
        Host.Frame();
        Assert.True(car.WheelForwardLeftCol.steerAngle > 0f && car.WheelForwardRightCol.steerAngle > 0f);
        car.transform.position = waypoint + new Vector3(20f, 0.2341232f, -30f);
        Host.Frame();
        Assert.True(car.WheelForwardLeftCol.steerAngle < 0f);
        // 3 units short of the waypoint is inside the car's max distance, so it backs off with
        // negative torque.
        car.transform.position = waypoint + new Vector3(0f, 0.2341232f, -3f);
        Game.Run(0.04f);
        Assert.True(car.WheelBackLeftCol.motorTorque < 0f);

        // While a ground hit exists, the wheel sits at its radius above the ground; disabling the
        // Ground box leaves the cast with nothing to hit, and the wheel hangs by its suspension
        // distance instead.
        Assert.Equal(car.WheelBackLeftCol.radius, car.WheelBackLeftTransform.position.y, 3);
        GameObject.FindObjectsOfType<BoxCollider>().First(box => box.name == "Ground").gameObject.SetActive(false);
        Host.Frame();
        Assert.Equal(0.3f - car.WheelBackLeftCol.suspensionDistance, car.WheelBackLeftTransform.localPosition.y, 3);
    }

    // Near the player for the first two waypoints, far behind it after MoreSpeed (the rule holds 60) and MoreSpeedIgnoreRule (it does not).
    [Fact]
    public void Opponent_NextWaypointByTags_SetsTopSpeedAndDistanceRule()
    {
        RaceScene r;
        NewBehaviourScript car = Opponent(out r);
        Game.Run(1.1f);
        string[] tags = { "Untagged", "LessSpeed", "MoreSpeed", "MoreSpeedIgnoreRule" };
        float[] speeds = { 80f, 60f, 60f, 80f };
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(tags[i], car.Targets[i].tag);
            // Each pass puts the car 10 units short of waypoint i; after a frame the target is the
            // next waypoint, wrapping from 3 back to 0, and maxSpeed comes from the tag of
            // waypoint i.
            car.transform.position = car.Targets[i].transform.position + new Vector3(0f, 0.2341232f, -10f);
            r.playerCar.transform.position = car.transform.position + new Vector3(0f, 0f, i < 2 ? -5f : -100f);
            Host.Frame();
            Assert.Same(car.Targets[(i + 1) % 4].transform, car.Target);
            Assert.Equal(speeds[i], car.maxSpeed);
        }
    }

    [Fact]
    public void Opponent_FarAheadOfPlayerGoingTheSameWay_HoldsTopSpeed60()
    {
        RaceScene r;
        NewBehaviourScript car = Opponent(out r);
        // 60 units ahead of a player facing the same way, the opponent holds 60.
        r.playerCar.transform.position = car.transform.position + new Vector3(0f, 0f, -60f);
        Host.Frame();
        Assert.Equal(60f, car.maxSpeed);
        // At 40 units ahead, or when the player faces the other way, the limit goes back to 80.
        r.playerCar.transform.position = car.transform.position + new Vector3(0f, 0f, -40f);
        Host.Frame();
        Assert.Equal(80f, car.maxSpeed);
        r.playerCar.transform.position = car.transform.position + new Vector3(0f, 0f, -60f);
        r.playerCar.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
        Host.Frame();
        Assert.Equal(80f, car.maxSpeed);
    }

    [Fact]
    public void Pause_EscapeShowsSettingsAndStopsTime_MusicButtonSwapsSprite()
    {
        RaceScene r = Game.Race(Registered(), 0);
        // Escape toggles between the settings canvas with the second camera and stopped time, and
        // the main camera with time at scale 1.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(r.settingsCanvas.enabled && r.secondCamera.gameObject.activeSelf);
        Assert.False(r.mainCamera.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(r.settingsCanvas.enabled || r.secondCamera.gameObject.activeSelf);
        Assert.True(r.mainCamera.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        EchangeImageForMusicInGonkaSettings music = r.musicSettings.GetComponent<EchangeImageForMusicInGonkaSettings>();
        // Each click swaps the music button between the stop and play sprites.
        Host.Click(r.musicSettings);
        Assert.Same(music.stop, r.musicSettings.image.sprite);
        Host.Click(r.musicSettings);
        Assert.Same(music.play, r.musicSettings.image.sprite);
    }

    [Fact]
    public void CameraPicture_And_Decal_MovesOntoSurfaceWithinLookDistance()
    {
        // No player is registered here; neither check needs one.
        RaceScene r = Game.Race(Game.Start(), 0);
        // The rear-view picture is the rear camera's render texture.
        Assert.Same(r.rearCamera.targetTexture, r.rearView.texture);

        decal_shift decal = r.decal.GetComponent<decal_shift>();
        decal.LookDistance = 5f;
        decal.PressHereToMove = true;
        // At LookDistance 5 the decal finds no surface and stays at z 200.
        Host.Frame();
        Assert.Equal(200f, r.decal.transform.position.z, 3);
        decal.LookDistance = 10f;
        decal.PressHereToMove = true;
        Host.Frame();
        // At LookDistance 10 it moves onto the surface at z 205.5, held back by Bias, and
        // PressHereToMove is cleared after the move.
        Assert.Equal(205.5f - decal.Bias, r.decal.transform.position.z, 3);
        Assert.False(decal.PressHereToMove);
    }
}
