// What the two scene files would hold: objects, components, the scripts' public fields and the buttons' bindings.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Sprites appends a suffix to each of these five names, so Sprites("3") gives Circle3,
    /// Square3, Triangle3, Star3 and Heart3.
    /// </summary>
    static readonly string[] shapeNames = { "Circle", "Square", "Triangle", "Star", "Heart" };
    /// <summary>
    /// Pairs each button's label object with the handler Press calls for it; refilled on every
    /// Build, because the old scene's objects are gone by then.
    /// </summary>
    static readonly List<(GameObject button, Action onClick)> buttons = new List<(GameObject, Action)>();

    /// <summary>
    /// Engine.Frame calls this after removing the old scene's objects that are not kept; any other
    /// scene name builds nothing.
    /// </summary>
    public static void Build(string scene)
    {
        buttons.Clear();
        if (scene == "MainMenu")
        {
            BuildMainMenu();
        }
        else if (scene == "Playing")
        {
            BuildPlaying();
        }
    }

    // Clicks the button of that name on an active panel, as its OnClick would.
    public static bool Press(string name)
    {
        // Several buttons share a name (Back, Home), so only one on an active panel counts, the
        // first added if two are active; with no match FirstOrDefault gives the default pair,
        // whose handler is null, and false is returned.
        Action onClick = buttons.FirstOrDefault(pair => pair.button.activeInHierarchy && pair.button.name == name).onClick;
        onClick?.Invoke();
        return onClick != null;
    }

    static void BuildMainMenu()
    {
        MainCamera();
        // The manager's fields are filled here, before the next Engine.Frame sends it Start.
        UIManagerMainMenu ui = Obj("UIManagerMainMenu").AddComponent<UIManagerMainMenu>();
        ui.uiMainMenu = Obj("MainMenu");
        Button("Play", ui.uiMainMenu, ui.StartGame);
        Button("Options", ui.uiMainMenu, ui.OptionZone);
        Button("Info", ui.uiMainMenu, ui.InfoBoxShow);
        ui.uiOption = Obj("Option");
        // The Sound and Vibrate labels are also handed to the manager as its Text fields.
        ui.buttonTextSound = Button("Sound", ui.uiOption, ui.SoundOption);
        ui.buttonTextVibrate = Button("Vibrate", ui.uiOption, ui.VibrateOption);
        Button("Back", ui.uiOption, ui.OptionBackToMainMenu);
        ui.uiInfoBox = Obj("InfoBox");
        Button("Back", ui.uiInfoBox, ui.InfoBackToMainMenu);
        Obj("AdmobManager").AddComponent<AdmobManager>();
        Obj("GooglePlayServices").AddComponent<GooglePlayServices>();
        GameObject icon = Obj("Icon");
        icon.AddComponent<Image>();
        // The icon choices are CircleIcon, SquareIcon, TriangleIcon, StarIcon and HeartIcon.
        icon.AddComponent<RandomIcon>().listIconToChoice = Sprites("Icon");
        Obj("ScreenFader").AddComponent<ScreenFader>();
    }

    static void BuildPlaying()
    {
        MainCamera().gameObject.AddComponent<CameraShake>();
        GameObject background = Obj("Background");
        background.AddComponent<SpriteRenderer>().sprite = new Sprite("Background");
        // A sprite is 2.56 units across at scale 1, so this makes the background 6 by 10 units,
        // exactly the camera's view: orthographic size 5 gives 10 units high, and aspect 480/800 =
        // 0.6 gives 6 wide.
        background.transform.localScale = new Vector3(6 / 2.56f, 10 / 2.56f, 1);

        GameObject prefab = Obj("Shape");
        // Kept inactive, so it gets no Start or Update, is never hit by Physics2D.Raycast and is
        // left out of show; GeneratorScript receives it below.
        prefab.SetActive(false);
        prefab.tag = "Shape";
        // 0.4 × 2.56 = 1.024 units across, about 82 of the 800 screen pixels in height.
        prefab.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        prefab.AddComponent<SpriteRenderer>().sprite = new Sprite("Shape");
        // The collider makes Physics2D.Raycast consider the object, and the area it hits is the
        // sprite's bounds.
        prefab.AddComponent<BoxCollider2D>();
        ShapeControl shape = prefab.AddComponent<ShapeControl>();
        shape.colorChoice = new[] { new Color(0.9f, 0.2f, 0.2f), new Color(0.2f, 0.7f, 0.2f), new Color(0.2f, 0.4f, 0.9f), new Color(0.9f, 0.8f, 0.1f) };

        // Fields are set before the object wakes, as the scene file would have them.
        GameObject playing = Obj("Playing");
        playing.AddComponent<Animator>();
        GameObject gameObject = Obj("GameControler");
        // Stays inactive until SetActive(true) below, so every field is in place by then.
        gameObject.SetActive(false);
        GameControler game = gameObject.AddComponent<GameControler>();
        for (int set = 1; set <= 10; set++)
        {
            // Sets the public fields spriteList1 to spriteList10 by name, each to its five
            // sprites; if a name had no public field, GetField would return null and SetValue
            // would throw.
            typeof(GameControler).GetField("spriteList" + set).SetValue(game, Sprites(set.ToString()));
        }
        game.colorRandomForBG = new[] { new Color(0.95f, 0.9f, 0.8f), new Color(0.8f, 0.9f, 0.95f), new Color(0.85f, 0.95f, 0.85f) };
        game.backGround = background;
        game.shapePrefabs = shape;
        game.scoreLabel = Label("Score", playing);
        game.hintLabel = Label("HintLabel", playing, "FIND IT!");
        game.hintImage = Picture("Hint", playing, null);
        game.healthIcon1 = Picture("Health1", playing, new Sprite("Life"));
        game.healthIcon2 = Picture("Health2", playing, new Sprite("Life"));
        game.healthIcon3 = Picture("Health3", playing, new Sprite("Life"));
        game.touchSound = Obj("TouchSound");
        game.touchSound.AddComponent<AudioSource>();
        game.gameOverSound = Obj("GameOverSound");
        game.gameOverSound.AddComponent<AudioSource>();
        gameObject.SetActive(true);

        Obj("GeneratorScript").AddComponent<GeneratorScript>().shapePrefab = prefab;
        ShareRateUi share = Obj("ShareRateUi").AddComponent<ShareRateUi>();
        UIManagerPlaying ui = Obj("UIManagerPlaying").AddComponent<UIManagerPlaying>();
        ui.uiPlaying = playing;
        Button("Pause", playing, ui.PauseGame);
        ui.uiPause = Obj("Pause");
        Button("Resume", ui.uiPause, ui.ResumeGame);
        Button("Home", ui.uiPause, ui.Button_GoHome);
        // The pause and game-over panels each hold their own Score and HighScore labels, separate
        // from the playing panel's Score label.
        ui.scorePause = Label("Score", ui.uiPause);
        ui.highScoreLabelPause = Label("HighScore", ui.uiPause);
        ui.uiGameOver = Obj("GameOver");
        Button("Retry", ui.uiGameOver, ui.RetryGame);
        Button("Home", ui.uiGameOver, ui.Button_GoHome);
        // Instance is read only when the button is pressed, not while the scene is built.
        Button("Leaderboard", ui.uiGameOver, () => GooglePlayServices.Instance.UpdateAndShowScoreBoard());
        Button("Rate", ui.uiGameOver, share.RateThisGame);
        Button("Share", ui.uiGameOver, share.SharingThisGame);
        ui.scoreGameOver = Label("Score", ui.uiGameOver);
        ui.highScoreLabelGameOver = Label("HighScore", ui.uiGameOver);
        Obj("AdmobManager").AddComponent<AdmobManager>();

        GameObject particles = Obj("Particles");
        particles.AddComponent<ParticleSystem>();
        // A plain Renderer has zero-size bounds here, so show prints both of its pixel corners as
        // the same point.
        particles.AddComponent<Renderer>();
        particles.AddComponent<SortingLayerFix>().sortingLayerName = "Effects";
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent?.transform;
        return obj;
    }

    static Camera MainCamera()
    {
        GameObject camera = Obj("Main Camera");
        // Only x and y of the camera position enter the screen mapping, so the -10 depth changes
        // no pixel position.
        camera.transform.position = new Vector3(0, 0, -10);
        return camera.AddComponent<Camera>();
    }

    static Sprite[] Sprites(string suffix)
    {
        return shapeNames.Select(shape => new Sprite(shape + suffix)).ToArray();
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Text Button(string name, GameObject panel, Action onClick)
    {
        // The label's text is its name, so show prints a button as "text Play: Play".
        Text label = Label(name, panel, name);
        buttons.Add((label.gameObject, onClick));
        return label;
    }

    static Image Picture(string name, GameObject parent, Sprite sprite)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }
}
