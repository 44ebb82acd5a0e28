// The engine's part: the scenes as their files would hold them, built from the game's components
// with the serialized values set before Awake. Clips and sprites are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// The scene name Program loads first.
    /// </summary>
    public const string First = "Start";

    /// <summary>
    /// Grey marks unearned stars and gold marks earned ones, on both the level buttons and the
    /// finish screen.
    /// </summary>
    static readonly Color s_Grey = new Color(0.3f, 0.3f, 0.3f);
    static readonly Color s_Gold = new Color(1, 0.8f, 0);

    public static void Register()
    {
        Engine.AddScene(First, BuildFirst);
        Engine.AddScene("MainMenu", BuildMainMenu);
        Engine.AddScene("LevelSelector", BuildLevelSelector);
        Engine.AddScene("Loader", () => Add<Loading>(Obj("Loading")));
        // Level scenes are named "0" to "19". Each lambda captures its own copy in level, because
        // a captured for-loop variable is shared across iterations and would read 20 by the time a
        // scene loads.
        for (int id = 0; id < 20; id++)
        {
            int level = id;
            Engine.AddScene(id.ToString(), () => BuildLevel(level));
        }
    }

    static void BuildFirst()
    {
        // The objects of the first scene hold the controllers that outlive scene changes; the
        // canvas only shows loading progress.
        GameObject game = Obj("Game");
        Add<PersistentPool>(game);
        Add<SceneController>(game);
        AudioSource music = Add<AudioSource>(Obj("Music", game));
        music.clip = new AudioClip { name = "Theme" };
        string[] clips = { "Click", "Count", "Go", "CheckPointPass", "CheckPointFail", "CheckPointWait", "Finish", "StarWon", "AddStar" };
        // Clip names become field and value pairs, so "Click" gives "m_Click" with a blank clip
        // named Click. The music and FX sources are appended as further pairs, making one flat
        // list for Set.
        Add<AudioController>(game, clips.SelectMany(c => new object[] { "m_" + c, new AudioClip { name = c } })
            .Concat(new object[] { "m_BackgroundMusic", music, "m_FX", Add<AudioSource>(Obj("FX", game)) }).ToArray());
        Add<ProgressController>(game);
        // The evaluation camera starts inactive; SettingsController gets a reference to it.
        GameObject evaluationCamera = Obj("EvaluationCamera", game, false);
        Add<Camera>(evaluationCamera);
        Add<ProfilingCamera>(evaluationCamera);
        Add<SettingsController>(game, "m_MinimalFPS", 20, "m_EvaluationCamera", evaluationCamera);

        GameObject canvas = Obj("Canvas");
        GameObject bar = Obj("ProgressBar", canvas);
        Add<Slider>(bar);
        // The config message label is built inactive and passed to ProgressBar as its GameObject.
        Add<ProgressBar>(bar, "m_LoadingLength", 2, "m_EvaluationLength", 3,
            "m_ConfigMessage", Label("ConfigMessage", canvas, "Setting up the graphics for your device", false).gameObject);
    }

    static void BuildMainMenu()
    {
        GameObject canvas = Obj("Canvas");
        GameUIController ui = Add<GameUIController>(canvas);
        // Each menu button calls its GameUIController method directly through onClick.
        Button("Play", canvas, ui.LoadLevelSelector);
        Button("MoreGames", canvas, ui.LoadMoreGames);
        Button("RateUs", canvas, ui.LoadRateUs);
        StarsCounter counter = Counter(canvas);
        GameObject bonus = Obj("DailyBonus", canvas);
        // The bonus panel starts hidden; its close button only deactivates it again.
        GameObject panel = Obj("BonusPanel", bonus, false);
        Label("BonusText", panel, "Daily bonus: 3 stars!");
        Button("CloseBonus", panel, () => panel.SetActive(false));
        Add<DailyBonus>(bonus, "m_StarCounter", counter, "m_AddStarAnimationLength", 0.5f, "m_StarsToAdd", 3, "m_Panel", panel);
    }

    static void BuildLevelSelector()
    {
        GameObject camera = Obj("Main Camera");
        // Tagged as the main camera, so lookups by that tag can find it.
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        Add<CameraStageSelector>(camera, "m_StepDistanceX", 10);

        GameObject canvas = Obj("Canvas");
        GameUIController ui = Add<GameUIController>(canvas);
        GameObject panel = Obj("StageSelector", canvas);
        // The panel rect spans 800 by 480 around its centre.
        panel.GetComponent<RectTransform>().rect = new Rect(-400, -240, 800, 480);
        // City is stage 0 and needs 0 stars; Highway is stage 1 and needs 10 stars.
        Stage[] stages = { MakeStage(panel, "City", 0, 0), MakeStage(panel, "Highway", 1, 10) };
        // The arrow buttons must exist before the StageSelector, which takes them as fields. Their
        // lambdas therefore read this variable only when clicked, after it has been assigned
        // below.
        StageSelector selector = null;
        GameObject left = Button("Left", canvas, () => selector.MoveLeft());
        GameObject right = Button("Right", canvas, () => selector.MoveRight());
        selector = Add<StageSelector>(panel, "m_Stages", stages, "m_LeftButton", left, "m_RightButton", right,
            "m_Headline", Label("Headline", canvas), "m_SpeedFactor", 10);
        Counter(canvas);
        Button("Back", canvas, ui.LoadMainMenu);
    }

    /// <summary>Ten level buttons, then the blocker drawn over them until the stage is open.</summary>
    static Stage MakeStage(GameObject parent, string name, int stageID, int starsNeeded)
    {
        GameObject stage = Obj(name, parent);
        for (int levelID = 0; levelID < 10; levelID++)
        {
            // Level names count across stages: stage 1, level 4 gives Level15.
            string level = "Level" + (stageID * 10 + levelID + 1);
            // Buttons are spaced 80 apart, from x -360 for the first to 360 for the tenth.
            GameObject button = Obj(level, stage, pos: new Vector3(-360 + levelID * 80, 0, 0));
            Add<Image>(button);
            Image[] stars = Enumerable.Range(1, 3).Select(i => Add<Image>(Obj(level + "Star" + i, button))).ToArray();
            Array.ForEach(stars, s => s.color = s_Grey);
            GameObject locked = Obj(level + "Lock", button);
            Add<Image>(locked);
            // Field names must match exactly, including case, because Set finds them by
            // reflection.
            Add<LevelButton>(button, "m_StageID", stageID, "m_LevelID", levelID, "m_Lable", Label(level + "Label", button),
                "m_Stars", stars, "m_ActiveStarColor", s_Gold, "m_blocker", locked);
        }
        // The blocker is the stage's last child, so it follows all ten buttons. While its Image is
        // enabled, Touchable treats it as covering every button, since its 800 by 480 rect
        // contains all their positions.
        GameObject blocker = Obj(name + "Blocker", stage);
        Add<Image>(blocker).color = new Color(0, 0, 0, 0.8f);
        blocker.GetComponent<RectTransform>().rect = new Rect(-400, -240, 800, 480);
        return Add<Stage>(stage, "m_StarsNeeded", starsNeeded, "m_Blocker", blocker, "m_BlockerText", Label(name + "BlockerText", blocker));
    }

    static void BuildLevel(int id)
    {
        GameObject camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        Add<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>(camera);
        // Add<Camera> returns the new camera inline. Vignette and the other effect objects are
        // separate root objects.
        Add<SettingsSetup>(camera, "m_Camera", Add<Camera>(camera), "m_Vignette", Obj("Vignette"), "m_SkidmarksAndSmoke", Obj("SkidmarksAndSmoke"),
            "m_StaticSkidmarks", Obj("StaticSkidmarks"), "m_Trees", Obj("Trees"));
        Add<CustomInput>(Obj("CustomInput"));

        GameObject car = Obj("Car");
        foreach (string part in new[] { "Front", "Rare", "Side" })
        {
            GameObject carPart = Obj(part, car);
            // Car parts use layer 8. The cone's mask, 1 << 8 = 256, selects exactly that layer.
            carPart.layer = 8;
            Add<Collider>(carPart);
        }
        Add<EVP.VehicleStandardInput>(car);

        GameObject holder = Obj("CheckPoints");
        string[] types = { "None", "Rare", "Side", "Hold", "Last" };
        for (int i = 0; i < types.Length; i++)
        {
            // Check points start inactive. x alternates between 0 and 10, and z steps by 20:
            // CheckPoint2 sits at (10, 0, 40) and CheckPoint3 at (0, 0, 60).
            GameObject checkPoint = Obj("CheckPoint" + (i + 1), holder, false, new Vector3(i % 2 * 10, 0, 20 * (i + 1)));
            // Trigger colliders make Program's hit and stay commands send OnTriggerEnter and
            // OnTriggerStay rather than a collision.
            Add<SphereCollider>(checkPoint).isTrigger = true;
            Add<CheckPoint>(checkPoint, "m_Smoke", Obj(checkPoint.name + "Smoke", checkPoint), "m_Sparks", Obj(checkPoint.name + "Sparks", checkPoint),
                "m_Arrow", Obj(checkPoint.name + "Arrow", checkPoint), "m_Type", types[i], "m_PenaltyAmount", 5, "m_StayAmount", 2);
        }
        // A solid collider, so a hit on the cone sends OnCollisionEnter.
        GameObject cone = Obj("Cone", pos: new Vector3(5, 0, 30));
        Add<Collider>(cone);
        Add<Cone>(cone, "m_CarLayer", new LayerMask { value = 1 << 8 }, "m_PenaltyAmount", 3);
        // Scene "0" gets the brief "Level 1: ...".
        Add<GameController>(Obj("GameController"), "m_MissionBrief", "Level " + (id + 1) + ": drive through every check point. Pass the second with the rear, the third with the side, and stop in the fourth.",
            "m_MissionSprite", new Sprite { name = "Mission" }, "m_OneStarsMax", 60, "m_TwoStarsMax", 45, "m_ThreeStarsMax", 30, "m_CheckPointsHolder", holder.transform);

        GameObject canvas = Obj("Canvas");
        GameUIController ui = Add<GameUIController>(canvas);
        Options options = Add<Options>(canvas);
        Add<Timer>(Label("Timer", canvas, "Timer: 0.00").gameObject);
        Add<FPSTracker>(Label("FPS", canvas).gameObject);
        Text counterText = Label("CheckPointCounter", canvas);
        GameObject flash = Obj("MessageFlash", canvas);
        Add<Animator>(flash);
        Button("Pause", canvas, ui.PauseGame);

        GameObject pause = Obj("PauseScreen", canvas, false);
        Button("Resume", pause, ui.ResumeGame);
        Button("Restart", pause, ui.Restart);
        Button("ShowOptions", pause, ui.ShowOptions);
        Button("PauseMenu", pause, ui.LoadMainMenu);
        Button("PauseLevels", pause, ui.LoadLevelSelector);

        GameObject optionScreen = Obj("OptionsScreen", canvas, false);
        // Both option toggles share this group, so a tap in Program only ever turns one on.
        ToggleGroup group = Add<ToggleGroup>(optionScreen);
        // The toggles' listeners need the Options instance, so it is created first and its toggle
        // fields are filled in afterwards through Set.
        Set(options, "m_ArrowToggle", Toggle("ArrowsToggle", optionScreen, group, options.ToggleArrowControll),
            "m_TiltToggle", Toggle("TiltToggle", optionScreen, group, options.ToggleTiltControll));
        Button("HideOptions", optionScreen, ui.HideOptions);

        GameObject loading = Obj("LoadingScreen", canvas, false);
        Label("LoadingText", loading, "Loading...");
        GameObject message = Obj("MessageWindow", canvas, false);
        Image missionImage = Add<Image>(Obj("MessageImage", message));
        // The mission image starts disabled, which Describe prints as "(image hidden)".
        missionImage.enabled = false;
        Add<Message>(message, "m_Text", Label("MessageText", message), "m_Image", missionImage);
        Button("OK", message, ui.HideMessageWindow);
        // The countdown label starts inactive with empty text.
        Text countDown = Label("CountDown", canvas, "", false);
        Add<CountDown>(countDown.gameObject, "m_CountdownStart", 3, "m_Text", countDown);

        GameObject finish = Obj("FinishScreen", canvas, false);
        // Each finish star is an Image plus a Star that runs from grey to gold.
        Star[] stars = Enumerable.Range(1, 3).Select(i => Obj("FinishStar" + i, finish)).Select(s =>
        {
            Add<Image>(s);
            return Add<Star>(s, "m_StartColor", s_Grey, "m_EndColor", s_Gold);
        }).ToArray();
        // The Next, Replay and Menu buttons start inactive inside the inactive finish screen.
        Add<FinishScreen>(finish, "m_Time", Label("YourTime", finish), "m_Stars", stars, "m_StarCounter", Counter(finish),
            "m_NextButton", Button("Next", finish, ui.NextLevel, false), "m_ReplayButton", Button("Replay", finish, ui.Restart, false),
            "m_MenuButton", Button("FinishMenu", finish, ui.LoadMainMenu, false), "m_StarAnimationLength", 0.5f, "m_CounterAnimationLength", 0.5f);

        // These buttons get no Button component, so a tap invokes no onClick; they react only
        // through their own pointer handlers, for example to press and release.
        Add<Gas>(Button("Gas", canvas, null));
        Add<Break>(Button("Break", canvas, null));
        Add<HandBreak>(Button("HandBreak", canvas, null));
        // Arrow and tilt steering both start hidden; GameUIController gets both as fields.
        GameObject arrows = Obj("ArrowButtons", canvas, false);
        Add<ArrowsController>(Button("SteerLeft", arrows, null), "m_Direction", ArrowsController.Direction.LEFT);
        Add<ArrowsController>(Button("SteerRight", arrows, null), "m_Direction", ArrowsController.Direction.RIGHT);
        GameObject tilt = Obj("TiltSteering", canvas, false);
        Add<TiltController>(tilt, "m_TurnSpeed", 2);

        // GameUIController's fields are set last, because they point at screens built after it.
        Set(ui, "m_PauseScreen", pause, "m_OptionScreen", optionScreen, "m_LoadingScreen", loading, "m_MessageScreen", message,
            "m_CountDown", countDown.gameObject, "m_FinishScreen", finish, "m_MessageFlash", Add<MessageFlash>(flash, "m_Text", Label("FlashText", flash)),
            "m_CheckPointCounter", Add<CheckPointCounter>(counterText.gameObject, "m_Text", counterText), "m_ArrowController", arrows, "m_TiltController", tilt);
    }

    static StarsCounter Counter(GameObject parent)
    {
        // The label "Stars" starts at "0"; its transform is what StarsCounter receives.
        GameObject counter = Obj("StarsCounter", parent);
        return Add<StarsCounter>(counter, "m_Scale", 1.5f, "m_StarsAmount", Label("Stars", counter, "0").transform);
    }

    /// <summary>
    /// A null parent makes a root object. Activity is set last, after parenting and position.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3 pos = default)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        gameObject.transform.localPosition = pos;
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Add<Text>(Obj(name, parent, active));
        label.text = text;
        return label;
    }

    /// <summary>An image that takes touches; a null call leaves the wiring to the pointer handlers.</summary>
    static GameObject Button(string name, GameObject parent, Action onClick, bool active = true)
    {
        GameObject button = Obj(name, parent, active);
        Add<Image>(button);
        if (onClick != null)
        {
            // A Button component is added only when there is a call to attach.
            Add<Button>(button).onClick.AddListener(onClick);
        }
        return button;
    }

    static Toggle Toggle(string name, GameObject parent, ToggleGroup group, Action<bool> onValueChanged)
    {
        Toggle toggle = Add<Toggle>(Obj(name, parent));
        toggle.group = group;
        toggle.onValueChanged.AddListener(onValueChanged);
        return toggle;
    }

    /// <summary>
    /// Fields are set right after the component is added. Awake comes later, because Engine.Load
    /// builds the whole scene before waking anything.
    /// </summary>
    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        return Set(gameObject.AddComponent<T>(), fields);
    }

    /// <summary>Sets serialized fields by name, as the engine does from a scene file.</summary>
    static T Set<T>(T component, params object[] fields)
    {
        // Arguments come in name, value pairs. An odd count throws on the missing value, and a
        // name with no matching field leaves field null, which throws at the next line.
        for (int i = 0; i < fields.Length; i += 2)
        {
            // GetField searches the component's runtime type; it does not return private fields
            // declared only in a base class.
            System.Reflection.FieldInfo field = component.GetType().GetField((string)fields[i],
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            object value = fields[i + 1];
            // A string given for an enum field is parsed by name, so "LEFT" becomes that member.
            if (field.FieldType.IsEnum && value is string name)
            {
                value = Enum.Parse(field.FieldType, name);
            }
            else if (field.FieldType.IsPrimitive)
            {
                // Primitive fields get converted values; for example, an int 2 given for a float
                // field becomes 2f.
                value = Convert.ChangeType(value, field.FieldType);
            }
            // Any other value must already be assignable to the field's type.
            field.SetValue(component, value);
        }
        return component;
    }
}
