// The example host's scenes: the engine would load them from scene files; here they are built in code, with the game's
// real scripts on the objects and their fields wired as the scenes would. Sprites, clips and render textures are blank placeholders.
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the references a host needs to read and click the menu; BuildMenu makes a new one each
/// time scene 0 is loaded.
/// </summary>
public class MenuScene
{
    public Canvas mainMenu;
    public RectTransform loginPanel, registrationPanel, playerMenu;
    public TextMeshProUGUI loginNickname, loginPassword, loginMessage;
    public TextMeshProUGUI nickname, password, againPassword, nicknameLabel, passwordLabel, againPasswordLabel, registrationMessage;
    public TextMeshProUGUI playerNickname, wins, bestTime;
    public Button login, toRegistration, register, backToMenu, exit, start, playStop, pause, highlighted;
    public TMP_Dropdown enemy;
    public AudioSource music;
    public Slider volume;
}

/// <summary>
/// The race scene's counterpart, made anew by BuildRace each time scene 1 is loaded.
/// </summary>
public class RaceScene
{
    public GameObject playerCar, checkpoint, finish, decal;
    public GameObject[] enemyCars;
    public TextMeshProUGUI counter, clock, timeText, congratulation;
    public Camera mainCamera, secondCamera, finishCamera, rearCamera;
    public Canvas settingsCanvas, finishCanvas;
    public RawImage rearView;
    public Button musicSettings, back;
}

public static class Scenes
{
    /// <summary>
    /// Each holds the scene last built; LoadScene does not clear them, so menu still refers to the
    /// unloaded menu while the race runs.
    /// </summary>
    public static MenuScene menu;
    public static RaceScene race;

    /// <summary>
    /// These indices are the ones Program loads with LoadScene(0) and the StartGonka buttons are
    /// given: 1 on the menu's start button, 0 on the race's back button.
    /// </summary>
    public static void Register()
    {
        Host.Scene(0, BuildMenu);
        Host.Scene(1, BuildRace);
    }

    // What a TextMesh Pro input field holds: the typed text and a zero-width space.
    public static void Type(TMP_Text field, string typed)
    {
        field.text = typed + "\u200B";
    }

    // Opens registration, types the three fields, lets the live checks run one frame and clicks register.
    public static void Registration(MenuScene m, string nickname, string password)
    {
        Host.Click(m.toRegistration);
        Type(m.nickname, nickname);
        Type(m.password, password);
        Type(m.againPassword, password);
        Host.Frame();
        // Host.Click ignores a button that is disabled or on an inactive object, so a register
        // button turned off during the frame above takes no click.
        Host.Click(m.register);
    }

    /// <summary>
    /// Unlike Registration, no frame runs between typing and the click, so the login script sees
    /// the fields before any Update has run on them.
    /// </summary>
    public static void LogIn(MenuScene m, string nickname, string password)
    {
        Type(m.loginNickname, nickname);
        Type(m.loginPassword, password);
        Host.Click(m.login);
    }

    /// <summary>
    /// The parent is set after creation, and the parent setter keeps the world position, so a new
    /// object stays at the world origin and its local position becomes the offset from the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject gameObject = new GameObject(name, components);
        gameObject.transform.parent = parent;
        return gameObject;
    }

    /// <summary>
    /// Each component gets a new object with the given name; with no parent it sits at the scene
    /// root.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI component = Add<TextMeshProUGUI>(name, parent);
        component.text = text;
        return component;
    }

    static TextMeshProUGUI Field(string name, Transform parent)
    {
        // An empty input field still holds the zero-width space, as Type writes it.
        TextMeshProUGUI field = Text(name, parent);
        Type(field, "");
        return field;
    }

    static RectTransform Panel(string name, Transform parent, float x)
    {
        // Passing RectTransform makes GameObject build a RectTransform instead of a plain
        // Transform, so the cast holds.
        RectTransform panel = (RectTransform)Make(name, parent, typeof(RectTransform)).transform;
        panel.anchoredPosition = new Vector2(x, 0f);
        return panel;
    }

    static BoxCollider Box(string name, Transform parent, Vector3 position, Vector3 size)
    {
        BoxCollider box = Add<BoxCollider>(name, parent);
        box.transform.position = position;
        box.size = size;
        return box;
    }

    static void BuildMenu()
    {
        MenuScene m = menu = new MenuScene();
        m.mainMenu = Add<Canvas>("MainMenu");
        Transform canvas = m.mainMenu.transform;
        // The panels sit at x 461, 1387 and 2000; Program takes the player menu at 461 as a
        // successful login or registration.
        m.loginPanel = Panel("LoginPanel", canvas, 461f);
        m.registrationPanel = Panel("RegistrationPanel", canvas, 1387f);
        m.playerMenu = Panel("PlayerMenu", canvas, 2000f);

        m.playerNickname = Text("Nickname", m.playerMenu);
        (m.wins = Text("Wins", m.playerMenu)).gameObject.AddComponent<ListOfWinsOnMenu>();
        (m.bestTime = Text("BestTime", m.playerMenu)).gameObject.AddComponent<BestTimeInMenu>();
        // Returning from the race is wired on the player menu: the script gets the login panel,
        // the player menu and the three player labels.
        ForExitFromGonkaToPlayerMenu back = m.playerMenu.gameObject.AddComponent<ForExitFromGonkaToPlayerMenu>();
        back.menu = m.loginPanel;
        back.playermenu = m.playerMenu;
        back.nickonmenu = m.playerNickname;
        back.wins = m.wins;
        back.besttime = m.bestTime;
        m.enemy = Add<TMP_Dropdown>("Enemy", m.playerMenu);
        // The option order fixes the index. Program picks by exact text through FindIndex, so
        // "devyatka - medium" gives 1 and an unknown text gives -1.
        foreach (string option in new[] { "volga - easy", "devyatka - medium", "chevrolet camaro - hard", "свободный режим" })
        {
            m.enemy.options.Add(new TMP_Dropdown.OptionData(option));
        }
        m.enemy.gameObject.AddComponent<ChooseEnemy>();
        m.start = Add<Button>("Start", m.playerMenu);
        m.start.gameObject.AddComponent<StartGonka>().sceneName = 1;

        m.loginNickname = Field("Nickname", m.loginPanel);
        m.loginPassword = Field("Password", m.loginPanel);
        m.loginMessage = Text("Message", m.loginPanel);
        m.login = Add<Button>("Login", m.loginPanel);
        // Entrance reads the login fields and gets the login panel as the old rect and the player
        // menu as the new one, the same pair that Regestration gets with the registration panel.
        Entrance entrance = m.login.gameObject.AddComponent<Entrance>();
        entrance.nicknameInput = m.loginNickname;
        entrance.passwordInput = m.loginPassword;
        entrance.message = m.loginMessage;
        entrance.nickonmenu = m.playerNickname;
        entrance.OldRectTransform = m.loginPanel;
        entrance.NewRectTransform = m.playerMenu;
        m.toRegistration = Add<Button>("ToRegistration", m.loginPanel);
        ToRegistration toRegistration = m.toRegistration.gameObject.AddComponent<ToRegistration>();
        toRegistration.OldRectTransform = m.loginPanel;
        toRegistration.NewRectTransform = m.registrationPanel;
        (m.exit = Add<Button>("Exit", m.loginPanel)).gameObject.AddComponent<ExitButton>();

        Transform registration = m.registrationPanel;
        m.nickname = Field("Nickname", registration);
        m.password = Field("Password", registration);
        m.againPassword = Field("AgainPassword", registration);
        // Each validation script sits on its own label and is given that label as its message,
        // beside the input fields it checks; the repeat check gets both password fields. The
        // labels start with their captions.
        ValidationNickname nicknameCheck = (m.nicknameLabel = Text("NicknameLabel", registration, "НИКНЕЙМ")).gameObject.AddComponent<ValidationNickname>();
        nicknameCheck.nicknameInput = m.nickname;
        nicknameCheck.message = m.nicknameLabel;
        ValidationPassword passwordCheck = (m.passwordLabel = Text("PasswordLabel", registration, "ПАРОЛЬ")).gameObject.AddComponent<ValidationPassword>();
        passwordCheck.passwordInput = m.password;
        passwordCheck.message = m.passwordLabel;
        ValidationAgainPassword againCheck = (m.againPasswordLabel = Text("AgainPasswordLabel", registration, "ПОВТОРИТЬ ПАРОЛЬ")).gameObject.AddComponent<ValidationAgainPassword>();
        againCheck.passwordInput = m.password;
        againCheck.passwordAgain = m.againPassword;
        againCheck.message = m.againPasswordLabel;
        m.registrationMessage = Text("Message", registration);
        m.register = Add<Button>("Register", registration);
        Regestration regestration = m.register.gameObject.AddComponent<Regestration>();
        regestration.nicknameInput = m.nickname;
        regestration.passwordInput = m.password;
        regestration.againPassword = m.againPassword;
        regestration.message = m.registrationMessage;
        regestration.nickonmenu = m.playerNickname;
        regestration.OldRectTransform = m.registrationPanel;
        regestration.NewRectTransform = m.playerMenu;
        // This script sits on the register object next to Regestration and is given the three
        // labels and the register button itself.
        EnabledContinueAfterReg enabler = m.register.gameObject.AddComponent<EnabledContinueAfterReg>();
        enabler.nickmes = m.nicknameLabel;
        enabler.pasmes = m.passwordLabel;
        enabler.agpasmes = m.againPasswordLabel;
        enabler.b = m.register;
        m.backToMenu = Add<Button>("BackToMenu", registration);
        // Program clicks this button when the nickname is taken, then types into the login panel
        // without a frame in between.
        ExitFromRegistrationToMainMenu backToMenu = m.backToMenu.gameObject.AddComponent<ExitFromRegistrationToMainMenu>();
        backToMenu.mainmenu = m.mainMenu;
        backToMenu.forRegistrationRectTransform = m.registrationPanel;

        m.music = Add<AudioSource>("Music");
        m.playStop = Add<Button>("PlayStop", canvas);
        // The player, the pause button and the volume control all share the one AudioSource on the
        // Music object.
        PlayMusic playMusic = m.music.gameObject.AddComponent<PlayMusic>();
        // The clips carry only a name and a length. A playing source stops once its played time
        // reaches the length, so Track1 ends after 150 s, or 7500 frames of 0.02 s.
        playMusic.musicTracks = new[] { new AudioClip { name = "Track1", length = 150f }, new AudioClip { name = "Track2", length = 200f }, new AudioClip { name = "Track3", length = 180f } };
        playMusic.stopstart = m.playStop;
        m.pause = Add<Button>("Pause", canvas);
        NoYesMusicMenu pause = m.pause.gameObject.AddComponent<NoYesMusicMenu>();
        pause.audioSource = m.music;
        // The same Image serves as the button's image and the script's, and it starts on the play
        // sprite.
        pause.image = m.pause.image = m.pause.gameObject.AddComponent<Image>();
        pause.pauseSprite = new Sprite { name = "Pause" };
        pause.playSprite = pause.image.sprite = new Sprite { name = "Play" };
        m.volume = Add<Slider>("Volume", canvas);
        MusicVolumeControl volume = m.music.gameObject.AddComponent<MusicVolumeControl>();
        volume.volumeSlider = m.volume;
        volume.musicAudioSource = m.music;

        m.highlighted = Add<Button>("Highlighted", canvas);
        // ButtonTextHighlight sits on the button, while its Text is on a child object.
        Add<Text>("Text", m.highlighted.transform).color = new Color(1f, 1f, 1f);
        m.highlighted.gameObject.AddComponent<ButtonTextHighlight>().highlightColor = new Color(1f, 0.8f, 0f);
        Add<Light>("Light").gameObject.AddComponent<LightingSettings>();
    }

    static void BuildRace()
    {
        RaceScene r = race = new RaceScene();
        // The ground's centre is at y -0.5 and its height is 1, so its top is the plane y 0; it
        // spans 1000 either way from the origin.
        Box("Ground", null, new Vector3(0f, -0.5f, 0f), new Vector3(2000f, 1f, 2000f));
        // The player car starts at z -80.92, 10.92 from the finish at z -70, while the checkpoint
        // is at z 60.
        r.playerCar = Box("PlayerCar", null, new Vector3(18f, 0.2341232f, -80.92f), new Vector3(2f, 1f, 4f)).gameObject;
        GameObject targets = new GameObject("AllTargets");
        // The waypoints become children of AllTargets in call order, each with the tag given.
        Waypoint(targets, new Vector3(22.45f, 0f, -20f), "Untagged");
        Waypoint(targets, new Vector3(60f, 0f, 30f), "LessSpeed");
        Waypoint(targets, new Vector3(22.45f, 0f, 80f), "MoreSpeed");
        Waypoint(targets, new Vector3(-20f, 0f, 30f), "MoreSpeedIgnoreRule");
        // The cars follow the order of the dropdown's first three options, with top speeds of 80,
        // 100 and 140.
        r.enemyCars = new[] { Opponent("volga", 80f, r, targets), Opponent("devyatka", 100f, r, targets), Opponent("chevrolet camaro", 140f, r, targets) };

        // Program reaches the checkpoint by sending OnTriggerEnter with the player car's collider
        // rather than by driving there.
        r.checkpoint = Box("Checkpoint", null, new Vector3(22.45f, 1f, 60f), new Vector3(20f, 4f, 1f)).gameObject;
        r.checkpoint.AddComponent<SetEnableFinish>().playerCar = r.playerCar;
        r.mainCamera = Add<Camera>("MainCamera");
        r.secondCamera = Add<Camera>("SecondCamera");
        r.finishCamera = Add<Camera>("FinishCamera");
        // The finish camera starts both disabled and inactive, and the finish canvas starts
        // disabled; WhoFirst gets both, along with the main camera and the clock.
        r.finishCamera.enabled = false;
        r.finishCamera.gameObject.SetActive(false);
        r.finishCanvas = Add<Canvas>("FinishCanvas");
        r.finishCanvas.enabled = false;
        r.timeText = Text("TimeText", r.finishCanvas.transform);
        r.congratulation = Text("Pozdravlenie", r.finishCanvas.transform);
        r.clock = Text("Clock", null);
        r.finish = Box("Finish", null, new Vector3(22.45f, 1f, -70f), new Vector3(20f, 4f, 1f)).gameObject;
        WhoFirst whoFirst = r.finish.AddComponent<WhoFirst>();
        whoFirst.playerCar = r.playerCar;
        whoFirst.time = r.clock;
        whoFirst.maincamera = r.mainCamera;
        whoFirst.finishcamera = r.finishCamera;
        whoFirst.finish = r.finishCanvas;

        SettingsForGame settings = new GameObject("SettingsForGame").AddComponent<SettingsForGame>();
        settings.enemycars = r.enemyCars;
        settings.finishenable = r.finish;
        settings.setfinishenable = r.checkpoint;
        // Program runs frames until this text's enabled flag goes false, printing each new counter
        // text.
        r.counter = Text("Counter", null);
        StartGame startGame = r.counter.gameObject.AddComponent<StartGame>();
        startGame.timerText = r.counter;
        startGame.enemyCars = r.enemyCars;

        r.settingsCanvas = Add<Canvas>("SettingsCanvas");
        // Disabling the canvas only clears its enabled flag; its object stays active, so
        // Host.Click still accepts the back button under it.
        r.settingsCanvas.enabled = false;
        ESC esc = r.settingsCanvas.gameObject.AddComponent<ESC>();
        esc.mainCamera = r.mainCamera;
        esc.secondCamera = r.secondCamera;
        esc.Canvas = r.settingsCanvas;
        r.musicSettings = Add<Button>("MusicSettings", r.settingsCanvas.transform);
        EchangeImageForMusicInGonkaSettings musicImage = r.musicSettings.gameObject.AddComponent<EchangeImageForMusicInGonkaSettings>();
        musicImage.play = new Sprite { name = "Play" };
        musicImage.stop = new Sprite { name = "Stop" };
        (r.musicSettings.image = r.musicSettings.gameObject.AddComponent<Image>()).sprite = musicImage.play;
        r.back = Add<Button>("Back", r.settingsCanvas.transform);
        // 0 runs the menu builder again.
        r.back.gameObject.AddComponent<StartGonka>().sceneName = 0;

        r.rearCamera = Add<Camera>("RearCamera");
        // The rear camera gets a RenderTexture, and CameraImageDisplay gets the camera, the
        // RawImage and the player car.
        r.rearCamera.targetTexture = new RenderTexture();
        r.rearView = Add<RawImage>("RearView");
        CameraImageDisplay display = r.rearView.gameObject.AddComponent<CameraImageDisplay>();
        display.cameraToDisplay = r.rearCamera;
        display.rawImage = r.rearView;
        display.car = r.playerCar;

        Box("Wall", null, new Vector3(200f, 1f, 206f), new Vector3(10f, 5f, 1f));
        r.decal = Make("Decal", null);
        // The decal sits 6 units from the wall along z (200 against 206), at the same x and
        // height.
        r.decal.transform.position = new Vector3(200f, 1f, 200f);
        r.decal.AddComponent<decal_shift>();
    }

    static void Waypoint(GameObject targets, Vector3 position, string tag)
    {
        GameObject waypoint = Make("Target", targets.transform);
        waypoint.transform.position = position;
        waypoint.tag = tag;
    }

    static GameObject Opponent(string name, float maxSpeed, RaceScene r, GameObject targets)
    {
        // Each opponent starts inactive at the world origin, so no Start or Update runs for it
        // until something activates it.
        GameObject car = Box(name, null, Vector3.zero, new Vector3(2f, 1f, 4f)).gameObject;
        car.SetActive(false);
        NewBehaviourScript drive = car.AddComponent<NewBehaviourScript>();
        drive.maxAccel = 300f;
        drive.maxBrake = 500f;
        drive.maxRotate = 30f;
        drive.maxSpeed = maxSpeed;
        drive.MaxDistance = 5f;
        drive.MaxAlienation = 3f;
        drive.TimeTargetUpdate = 1f;
        drive.playerCar = r.playerCar.transform;
        drive.AllTargets = targets;
        // The wheels sit 0.9 either side of the centre and 1.3 ahead or behind it; the out
        // arguments fill the script's wheel model fields directly.
        drive.WheelBackLeftCol = Wheel(car, -0.9f, -1.3f, out drive.WheelBackLeftTransform);
        drive.WheelBackRightCol = Wheel(car, 0.9f, -1.3f, out drive.WheelBackRightTransform);
        drive.WheelForwardLeftCol = Wheel(car, -0.9f, 1.3f, out drive.WheelForwardLeftTransform);
        drive.WheelForwardRightCol = Wheel(car, 0.9f, 1.3f, out drive.WheelForwardRightTransform);
        return car;
    }

    static WheelCollider Wheel(GameObject car, float x, float z, out Transform model)
    {
        WheelCollider wheel = Add<WheelCollider>("WheelCollider", car.transform);
        // The collider is parented to the car first and then placed in the car's local space at y
        // 0.3; the model copies that local position so it sits on the collider.
        wheel.transform.localPosition = new Vector3(x, 0.3f, z);
        wheel.radius = 0.35f;
        wheel.suspensionDistance = 0.2f;
        model = Make("WheelModel", car.transform).transform;
        model.localPosition = wheel.transform.localPosition;
        return wheel;
    }
}
