/*
 * Builds each scene in code and registers the builders in Engine.scenes, so that loading a scene
 * by name clears the old objects and runs the matching method. Each builder makes a main camera
 * that carries the scene's music, then the controller behaviours, the UI wired to them, and their
 * sounds and sprites. The stage builder also makes the players and pickups as prefabs under an
 * inactive holder, and places 833 robots and a seagull along the track from the start. The helpers
 * at the end make objects, buttons and blank named assets, which keeps the builders short.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built as their scene files would hold them: objects, names, tags, components,
/// field values, the UI wiring and the prefabs. Prefabs sit under the inactive "Prefabs" object, so
/// they are only cloned. Sprites and clips are blank placeholders with names.
/// </summary>
public static class Scenes
{
    /// <summary>The master mixer asset, shared by every scene.</summary>
    public static readonly AudioMixer mixer = new AudioMixer { name = "Master" };

    /// <summary>
    /// Must run before the first LoadScene, which rejects names it cannot find here. The three
    /// stage names share one builder, so each of them gets an identical fresh track.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Title"] = Title;
        Engine.scenes["CharSelect"] = CharSelect;
        Engine.scenes["Main1"] = Engine.scenes["Main2"] = Engine.scenes["Main3"] = Stage;
        Engine.scenes["Quiz"] = Quiz;
    }

    static void Title()
    {
        MainCamera(new Vector3(0, 1, -10), "title music");
        TitleController title = Add<TitleController>("TitleController", null, typeof(AudioSource));
        // Both popups are plain objects that start active. Their labels, sliders and buttons are
        // parented to them, so hiding a popup also hides what it contains.
        GameObject optionPopup = new GameObject("OptionPopup"), recordPopup = new GameObject("RecordPopup");
        title.optionPopup = optionPopup;
        title.recordPopup = recordPopup;
        title.totalCoinLabel = Add<Text>("TotalCoin");
        title.highScoreLabel = Add<Text>("HighScore", recordPopup);
        title.quizRightCntLabel = Add<Text>("QuizRight", recordPopup);
        title.quizWrongCntLabel = Add<Text>("QuizWrong", recordPopup);
        title.slider = Add<Slider>("Volume", optionPopup);
        title.effectSlider = Add<Slider>("EffectVolume", optionPopup);
        // The range is set before the starting value, so -80 lies inside it; the listener is
        // attached only after that.
        title.effectSlider.minValue = -80;
        title.effectSlider.maxValue = 0;
        title.effectSlider.value = -80;
        title.effectSlider.onValueChanged.AddListener(title.SetEffectVol);
        title.masterMixer = mixer;
        title.uiOptionSound = Clip("option");
        title.uiOkExitSound = Clip("ok exit");
        title.uiStartSound = Clip("start");
        title.uiToggleSound = Clip("toggle");
        // Start and Exit are wired to handlers but not stored on the controller; the other buttons
        // are stored so the controller can reach them.
        Button("Start", title.OnStartButtonClicked);
        title.optionButton = Button("Option", title.OnOptionButtonClicked);
        title.recordButton = Button("Record", title.OnRecordButtonClicked);
        title.okButton = Button("Ok", title.OnOkButtonClicked, optionPopup);
        title.cancelButton = Button("Cancel", title.OnCancelButtonClicked, optionPopup);
        title.resetButton = Button("Reset", title.OnResetButtonClicked, recordPopup);
        Button("Exit", title.OnExitButtonClicked, recordPopup);

        // The box points at its own object and at the title controller, and the controller holds
        // the box in turn.
        QuizBox quizBox = Add<QuizBox>("QuizBox");
        quizBox.QuizBoxObj = quizBox.gameObject;
        quizBox.titleController = title;
        title.quizBox = quizBox;
        ToggleGroup group = Add<ToggleGroup>("Level");
        // The three toggles share one group, and Normal is the one that starts on.
        quizBox.easy = LevelToggle("Easy", group, quizBox, false);
        quizBox.normal = LevelToggle("Normal", group, quizBox, true);
        quizBox.hard = LevelToggle("Hard", group, quizBox, false);
    }

    static Toggle LevelToggle(string name, ToggleGroup group, QuizBox quizBox, bool isOn)
    {
        // The toggle is parented under the group's object as well as joined to the group. isOn is
        // set before QuizLevelCall is attached.
        Toggle toggle = Add<Toggle>(name, group.gameObject);
        toggle.group = group;
        toggle.isOn = isOn;
        toggle.onValueChanged.AddListener(quizBox.QuizLevelCall);
        return toggle;
    }

    static void CharSelect()
    {
        MainCamera(new Vector3(0, 1, -10), "select music");
        CharacterSelect select = Add<CharacterSelect>("CharacterSelect", null, typeof(AudioSource));
        select.uiCharSelectClip1 = Clip("voice 1");
        select.uiCharSelectClip2 = Clip("voice 2");
        select.uiCharSelectClip3 = Clip("voice 3");
        select.uiCharSelectClip4 = Clip("voice 4");
        select.backButtonSound = Clip("back");
        // Each character button passes its number, 1 to 4, through a lambda, because the click
        // event supplies no argument.
        Button("Char1", () => select.OnClickCharButton(1));
        Button("Char2", () => select.OnClickCharButton(2));
        Button("Char3", () => select.OnClickCharButton(3));
        Button("Char4", () => select.OnClickCharButton(4));
        Button("Back", select.OnClickBackButton);
    }

    /// <summary>Main1, Main2 and Main3: one track, a new word each time.</summary>
    static void Stage()
    {
        // Engine.Live skips everything under this inactive holder. The players and pickups made
        // under it get no Awake, Update or collisions, and Find and FindWithTag cannot see them;
        // only their clones take part.
        GameObject prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        GameObject camera = MainCamera(new Vector3(0, 3, -6), "stage music").gameObject;
        SimpleFollow follow = camera.AddComponent<SimpleFollow>();
        camera.AddComponent<GM>();
        follow.followSpeed = 5;
        // The steering buttons get no listener from the scene, so their click events start empty.
        follow.buttonLeft = Button("Left", null);
        follow.buttonRight = Button("Right", null);
        follow.buttonJump = Button("Jump", null);
        follow.charcall = Add<CharCall>("CharCall");
        // The four player prefabs, in this order. The arguments are forward speed, forward
        // acceleration and the height of the collision box's middle, which sits higher for the
        // flyer.
        follow.charcall.players = new[]
        {
            Player(prefabs, "Runner1", 6, 10, 0.7f),
            Player(prefabs, "Runner2", 5, 8, 0.7f),
            Player(prefabs, "Runner3", 5.5f, 9, 0.7f),
            Player(prefabs, "Flyer", 10, 15, 1.8f),
        };

        GameController game = Add<GameController>("GameController", null, typeof(AudioSource));
        game.gameObject.tag = "GameController";
        game.unityAds = game.gameObject.AddComponent<UnityAdsHelper>();
        game.unityAds.gm = game;
        game.simpleFollow = follow;
        game.scoreLabel = Add<Text>("Score");
        game.coinLabel = Add<Text>("Coin");
        game.coinRewardLabel = Add<Text>("CoinReward");
        game.lifePanel = Add<LifePanel>("LifePanel");
        // The panel gets three icons as children, one per life, all with the same life sprite.
        game.lifePanel.icons = new[] { "Life1", "Life2", "Life3" }.Select(name => Add<Image>(name, game.lifePanel.gameObject)).ToArray();
        foreach (Image icon in game.lifePanel.icons) icon.sprite = Sprite("life");
        game.pauseSprite = Sprite("pause");
        game.resumeSprite = Sprite("resume");
        game.pause = Button("Pause", game.OnClickPause);
        game.pause.GetComponent<Image>().sprite = game.pauseSprite;
        game.pauseResumeSound = Clip("pause");
        game.dieSound = Clip("die");

        Image fever = Add<Image>("FeverImage");
        fever.gameObject.tag = "FEVERIMAGE";
        fever.sprite = Sprite("fever");
        Add<Text>("FeverText").gameObject.tag = "FEVERTEXT";

        // Pickups come 2 m above the spawner, where the runner's and the flyer's boxes meet them.
        SpawnerItem spawner = Add<SpawnerItem>("SpawnerItem");
        spawner.gameObject.tag = "SPAWNITEM";
        // A pickup spawned 2 m above this point has its middle at y 1.2, so its 1 m box spans y
        // 0.7 to 1.7. A runner's box on the ground spans 0 to 1.4 and the flyer's spans 1.1 to
        // 2.5, so both overlap it.
        spawner.transform.position = new Vector3(0, -0.8f, 0);
        spawner.controller = game;
        spawner.simpleFollow = follow;
        // Each letter in preObjsText becomes a prefab named and tagged with that letter, added to
        // qItemList in the same order.
        foreach (string letter in spawner.preObjsText) spawner.qItemList.Add(Pickup<Item>(prefabs, letter, letter));
        // The three power-up prefabs stay Untagged and differ only in their component type.
        spawner.busterItem = Pickup<ItemTurbo>(prefabs, "Buster", "Untagged");
        spawner.bigItem = Pickup<ItemBig>(prefabs, "Big", "Untagged");
        spawner.coinItem = Pickup<ItemCoin>(prefabs, "Coin", "Untagged");

        // Robots every 12 m along the whole track (10 km), lanes 1, -1, 2, -2, 0 in turn: a runner
        // that never steers meets one every 60 m.
        int[] lanes = { 0, 1, -1, 2, -2 };
        // i runs from 1 to 833, so the last robot stands at 9996 m.
        for (int i = 1; 12 * i <= 10000; i++)
        {
            // Robots are solid boxes, not triggers, so a controller that overlaps one is sent
            // OnControllerColliderHit. The Rigidbody's gravity step keeps them at y 0.
            BoxCollider robot = Add<BoxCollider>("Robo" + i, null, typeof(Animator), typeof(Rigidbody), typeof(EnemyMove));
            robot.gameObject.tag = "Robo";
            robot.transform.position = new Vector3(lanes[i % 5], 0, 12 * i);
            // With center y 0.5 and height 1, the box spans y 0 to 1, and x from lane - 0.25 to
            // lane + 0.25.
            robot.size = new Vector3(0.5f, 1, 0.5f);
            robot.center = new Vector3(0, 0.5f, 0);
        }
        Add<SeagullMove>("Seagull").transform.position = new Vector3(3, 1.5f, 25);
    }

    static GameObject Player(GameObject prefabs, string name, float speedZ, float accelerationZ, float centerY)
    {
        // Made under the prefab holder, so each player exists only as a template until it is
        // cloned.
        NejikoController player = Add<NejikoController>(name, prefabs, typeof(CharacterController), typeof(Animator), typeof(AudioSource));
        player.gameObject.tag = "Player";
        CharacterController controller = player.GetComponent<CharacterController>();
        // With radius and height both 0.7, the engine's box has a half size of 0.7 on every axis,
        // so it is 1.4 m wide, tall and deep around centerY.
        controller.radius = 0.7f;
        controller.height = 0.7f;
        controller.center = new Vector3(0, centerY, 0);
        player.gravity = 20;
        player.speedZ = speedZ;
        player.speedX = 5;
        player.speedJump = 8;
        player.accelerationZ = accelerationZ;
        player.jumpSound = Clip("jump");
        player.ctrlSound = Clip("lane");
        player.damageSound = Clip("damage");
        player.itemSound = Clip("letter");
        player.busterItemSound = Clip("buster");
        player.bigItemSound = Clip("big");
        player.coinItemSound = Clip("coin");
        return player.gameObject;
    }

    static GameObject Pickup<T>(GameObject prefabs, string name, string tag) where T : Component
    {
        BoxCollider box = Add<BoxCollider>(name, prefabs, typeof(T));
        box.gameObject.tag = tag;
        // A trigger, so a controller moving into it gets OnTriggerEnter sent once per entry rather
        // than a hit every frame.
        box.isTrigger = true;
        box.size = new Vector3(0.5f, 1, 0.5f);
        return box.gameObject;
    }

    static void Quiz()
    {
        MainCamera(new Vector3(0, 1, -10), "quiz music");
        GameObject panel = new GameObject("AlphaPanel") { tag = "ALPHAPANEL" };
        QList quiz = Add<QList>("QList", null, typeof(AudioSource));
        quiz.hText = Add<Text>("Hint");
        quiz.answerText = Add<Text>("AnswerText");
        quiz.second10Text = Add<Text>("Timer");
        quiz.answerField = Add<InputField>("Answer");
        // One blank sprite for each entry of objsText, named after it and in the same order.
        quiz.objsSprite = quiz.objsText.Select(Sprite).ToArray();
        quiz.spawnPos = new RectTransform[4];
        for (int i = 0; i < 4; i++)
        {
            // Passing RectTransform makes the slot's transform a RectTransform, which the cast
            // below depends on.
            Image slot = Add<Image>("Slot" + (i + 1), panel, typeof(RectTransform));
            slot.color = Color.clear;
            // Slots sit 100 units apart at x -150, -50, 50 and 150; the clear colour makes them
            // invisible.
            slot.transform.position = new Vector3(-150 + 100 * i, 0, 0);
            quiz.spawnPos[i] = (RectTransform)slot.transform;
        }
        quiz.correctSound = Clip("correct");
        quiz.wrongSound = Clip("wrong");
        quiz.nextSound = Clip("next");
        Button("Submit", quiz.SubmitAnswerButton);
        Button("Next", quiz.OnClickNextScene);
    }

    static AudioSource MainCamera(Vector3 position, string music)
    {
        // The MainCamera tag and the enabled Camera make this the object Camera.main returns; the
        // screen reads the music volume from this AudioSource.
        AudioSource source = Add<AudioSource>("Main Camera", null, typeof(Camera));
        source.gameObject.tag = "MainCamera";
        source.transform.position = position;
        // The music clip is only assigned here, not played.
        source.clip = Clip(music);
        return source;
    }

    /// <summary>A new object, under parent if given, with these components; returns the T.</summary>
    static T Add<T>(string name, GameObject parent = null, params Type[] others) where T : Component
    {
        // The GameObject constructor adds a Transform first, or a RectTransform when one is
        // listed, and then the other types.
        GameObject go = new GameObject(name, others);
        if (parent != null) go.transform.SetParent(parent.transform);
        // A T that is already among the others is returned as it is instead of being added a
        // second time.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>A button with its image; onClick is its handler from the scene file, if it has one.</summary>
    static Button Button(string name, UnityAction onClick, GameObject parent = null)
    {
        Button button = Add<Button>(name, parent, typeof(Image));
        // The sprite is named after the button, for example "Start button".
        button.GetComponent<Image>().sprite = Sprite(name + " button");
        // A null handler leaves onClick with no listeners.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    static Sprite Sprite(string name) { return new Sprite { name = name }; }
}
