// The host's part: builds each scene's objects in code, with the game's scripts wired to them, since
// the scenes are not in the repository. UI sits at screen positions, the level at world positions.
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder below runs inside Engine's end of frame, right after the old scene's objects are
/// destroyed, so what it makes fills a fresh Engine.Objects list; the scripts it adds get Start
/// only on the following frame, which Host.Step runs straight away.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order sets each binding's index, which is both its slot in controlButtons and the number
    /// passed to KeyControlButton; each name also names three objects: the button, its
    /// "&lt;name&gt; Key" text and its "&lt;name&gt; Marker" image.
    /// </summary>
    static readonly string[] bindings = { "Player1Up", "Player1Down", "Player1Left", "Player1Right", "Player1Jump", "Player2Up", "Player2Down", "Player2Left", "Player2Right", "Player2Jump" };

    /// <summary>
    /// Registers the scenes in build order: Splash, Game, Level1 to Level5, End.
    /// </summary>
    public static void Register()
    {
        // AddScene appends, so the list position is the build index: Splash 0, Game 1, Level1 to
        // Level5 at 2 to 6, End 7. Reset clears the list first; registering twice would add
        // duplicates, and SceneIndex takes the first match.
        Engine.AddScene("Splash", Splash);
        Engine.AddScene("Game", Menu);
        for (int level = 1; level <= 5; level++)
        {
            // A C# for loop shares one variable across its passes, so a lambda capturing level
            // would read 6 whenever any level is built later; this copy gives each lambda its own
            // number.
            int number = level;
            Engine.AddScene("Level" + number, () => Level(number));
        }
        Engine.AddScene("End", End);
    }

    static void Splash()
    {
        // The picture is a blank placeholder.
        Ui<Image>("Logo").gameObject.AddComponent<BriraTixFading>().nameOfSceneToGo = "Game";
    }

    static void Menu()
    {
        // A single "Menu" object carries the audio source and all three menu scripts; their fields
        // are filled here, before their Start runs on the next frame.
        GameObject menu = new GameObject("Menu");
        menu.AddComponent<AudioSource>();
        OnClick onClick = menu.AddComponent<OnClick>();
        KeyMenu keyMenu = menu.AddComponent<KeyMenu>();
        CloseLevels closeLevels = menu.AddComponent<CloseLevels>();
        Music();

        onClick.MenuImages = Ui<RawImage>("MenuImages");
        // A blank placeholder picture.
        onClick.controlsTexture = new Texture { name = "controlsTexture" };
        // Each ButtonFor pairs a button name with the OnClick method given to its listener, so a
        // name such as buttonGameStart is tied to menuStatus1.
        keyMenu.buttonGameStart = ButtonFor("buttonGameStart", onClick.menuStatus1);
        keyMenu.buttonOptions = ButtonFor("buttonOptions", onClick.menuStatus2);
        keyMenu.buttonHighscores = ButtonFor("buttonHighscores", onClick.menuStatus3);
        keyMenu.buttonCredits = ButtonFor("buttonCredits", onClick.menuStatus4);
        keyMenu.buttonQuit = ButtonFor("buttonQuit", onClick.menuStatus5);
        keyMenu.button1 = ButtonFor("button1", onClick.Button1);
        keyMenu.button2 = ButtonFor("button2", onClick.Button2);
        keyMenu.button3 = ButtonFor("button3", onClick.Button3);
        keyMenu.button4 = ButtonFor("button4", onClick.Button4);
        keyMenu.button5 = ButtonFor("button5", onClick.Button5);
        keyMenu.yesButton = ButtonFor("yesButton", onClick.QuitGame);
        keyMenu.noButton = ButtonFor("noButton", onClick.NoButton);
        onClick.yesButton = keyMenu.yesButton.gameObject;
        onClick.noButton = keyMenu.noButton.gameObject;
        // Deactivated objects are skipped by Host.Find and Host.Show, so "click yesButton" fails
        // until a script activates it.
        onClick.yesButton.SetActive(false);
        onClick.noButton.SetActive(false);

        onClick.controlButtons = new GameObject[bindings.Length];
        for (int i = 0; i < bindings.Length; i++)
        {
            // A per-pass copy for the same reason as in Register: without it every control button
            // would call KeyControlButton(10).
            int index = i;
            GameObject controlButton = ButtonFor(bindings[i], () => onClick.KeyControlButton(index)).gameObject;
            // The key text and the marker are children of the button, so deactivating the button
            // below hides both through activeInHierarchy; the marker is also inactive on its own.
            Text(bindings[i] + " Key", "", controlButton).gameObject.AddComponent<ZoomingText>();
            Ui<Image>(bindings[i] + " Marker", controlButton).gameObject.SetActive(false);
            controlButton.SetActive(false);
            onClick.controlButtons[i] = controlButton;
        }

        // These texts start disabled while their objects stay active: Show leaves them out, but
        // Host.Find and look still reach them.
        onClick.musikToggler = Text("Music", "", null, false);
        onClick.geräuscheToggler = Text("Sounds", "", null, false);
        onClick.multiplayerToggler = Text("Multiplayer", "", null, false);
        onClick.highscorelvl1 = Text("Highscore1", "", null, false);
        onClick.highscorelvl2 = Text("Highscore2", "", null, false);
        onClick.highscorelvl3 = Text("Highscore3", "", null, false);
        onClick.highscorelvl4 = Text("Highscore4", "", null, false);
        onClick.highscorelvl5 = Text("Highscore5", "", null, false);
        onClick.closeInfo = Ui<RawImage>("closeInfo");
        onClick.closeInfo.enabled = false;

        keyMenu.anvisierung1 = Marker("anvisierung1");
        keyMenu.anvisierung2 = Marker("anvisierung2");
        keyMenu.anvisierung3 = Marker("anvisierung3");
        keyMenu.anvisierung4 = Marker("anvisierung4");
        keyMenu.anvisierung5 = Marker("anvisierung5");
        keyMenu.anvisierung6 = Marker("anvisierung6");
        keyMenu.anvisierung7 = Marker("anvisierung7");

        // These four images start active and enabled, so Show lists them until a script changes
        // them.
        closeLevels.closeLevel2 = Ui<Image>("closeLevel2").gameObject;
        closeLevels.closeLevel3 = Ui<Image>("closeLevel3").gameObject;
        closeLevels.closeLevel4 = Ui<Image>("closeLevel4").gameObject;
        closeLevels.closeLevel5 = Ui<Image>("closeLevel5").gameObject;
    }

    /// <summary>
    /// Any number outside 1 to 4 falls into the last branch and gets level 5's floor; Register
    /// passes only 1 to 5.
    /// </summary>
    static void Level(int number)
    {
        GameObject levelManager = new GameObject("LevelManager");
        levelManager.AddComponent<AudioSource>();
        GameOver gameOver = levelManager.AddComponent<GameOver>();
        Timer timer = levelManager.AddComponent<Timer>();
        KeyControl keyControl = levelManager.AddComponent<KeyControl>();
        gameOver.lost = Ui<Image>("Lost").gameObject;
        gameOver.closeNextLevel = Ui<Image>("CloseNextLevel").gameObject;
        gameOver.info = Text("Info", "");
        timer.newHighscoreText = Text("NewHighscore", "New Highscore!").gameObject;
        timer.youBeatThisGameText = Text("YouBeatThisLevel", "You beat this level!").gameObject;
        timer.timertext = Text("Timer", "");
        keyControl.pauseImage = Ui<RawImage>("PauseImage");
        keyControl.okImage = Ui<Image>("OkImage").gameObject;
        Text("OkTitle", "", keyControl.okImage);
        Text("OkText", "", keyControl.okImage);

        GameObject buttons = new GameObject("Buttons");
        buttons.AddComponent<AudioSource>();
        OnClick onClick = buttons.AddComponent<OnClick>();
        onClick.levelmanager = levelManager;
        // An empty array rather than null for OnClick's control buttons, as in End.
        onClick.controlButtons = new GameObject[0];
        ButtonFor("Restart", onClick.Restart);
        ButtonFor("Menu", onClick.Menu);
        ButtonFor("NextLevel", onClick.NextLevel);
        Music();

        // Solid gives each player a Renderer and a Collider, which look and hit need; the players
        // stand 4 apart at x = -2 and x = 2.
        GameObject player = Solid("Player", null, -2, 0.5f, 0);
        GameObject player2 = Solid("Player2", null, 2, 0.5f, 0);
        foreach (GameObject body in new[] { player, player2 })
        {
            body.AddComponent<Rigidbody>();
            body.AddComponent<PlayerController>();
        }
        player2.AddComponent<Multiplayer>();
        GameObject camera = new GameObject("Camera");
        camera.transform.position = new Vector3(0, 10, -10);
        camera.AddComponent<AudioSource>();

        if (number == 1)
        {
            GameObject walls = new GameObject("Walls");
            walls.AddComponent<MoveAndFall>();
            for (int i = 1; i <= 4; i++)
            {
                // All four walls share one position, (0, -50, 15), under the Walls parent.
                Solid("Wall " + i, walls, 0, -50, 15);
            }
            GameObject floor = new GameObject("Floor");
            floor.AddComponent<BottomMove>();
            // A 5 × 5 grid with spacing 4: tile 0 is at x = (0 - 2) × 4 = -8, z = -8, and tile 24
            // at x = 8, z = 8.
            Tiles(floor, 25, 5, 4);
            player.AddComponent<BottomTransportsPlayer>();
            player2.AddComponent<BottomTransportsPlayer>();
        }
        else if (number == 2)
        {
            GameObject lava = new GameObject("Lava");
            lava.AddComponent<Spawn_Move>();
            for (int i = 0; i < 4; i++)
            {
                // Four objects all named "Object"; Host.Find returns the newest, so commands by
                // that name reach only the fourth.
                GameObject template = Solid("Object", lava, 0, -20, 0);
                template.AddComponent<AudioSource>();
                template.AddComponent<CollisionFireObject>().levelManager = levelManager;
            }
            Solid("Floor", null, 0, 0, 0);
        }
        else if (number == 3)
        {
            GameObject floor = new GameObject("Floor");
            floor.AddComponent<PlatteFalling>();
            // 100 tiles in rows of 10: x from -5 to 4 and z from -2 to 7.
            Tiles(floor, 100, 10, 1);
            CameraFollowPlayerLvl3 follow = camera.AddComponent<CameraFollowPlayerLvl3>();
            follow.player1 = player;
            follow.player2 = player2;
            follow.levelManager = levelManager;
        }
        else if (number == 4)
        {
            GameObject floor = new GameObject("Floor");
            floor.AddComponent<CubeFalling>().Player = player;
            foreach (GameObject tile in Tiles(floor, 80, 9, 1))
            {
                // Renaming every tile to "Platte" means Host.Find("Platte") returns tile 79, the
                // last made, while look "Platte" lists all 80 by prefix.
                tile.name = "Platte";
            }
            foreach (GameObject body in new[] { player, player2 })
            {
                body.AddComponent<AudioSource>();
                body.AddComponent<CrushPlayer>().levelManager = levelManager;
            }
            CameraFollowPlayerLvl4 follow = camera.AddComponent<CameraFollowPlayerLvl4>();
            follow.player1 = player;
            follow.player2 = player2;
            follow.levelManager = levelManager;
        }
        else
        {
            GameObject floor = new GameObject("Floor");
            SnakeAbyss snakes = floor.AddComponent<SnakeAbyss>();
            // A blank placeholder material for the four corner portals.
            snakes.portalMaterial = new Material { name = "portalMaterial" };
            snakes.player1 = player;
            snakes.player2 = player2;
            snakes.levelManager = levelManager;
            // 150 tiles in rows of 10, so z runs from -2 to 12; each tile gets its own audio
            // source and abyss script tied to both players.
            foreach (GameObject tile in Tiles(floor, 150, 10, 1))
            {
                tile.AddComponent<AudioSource>();
                CollisionAbyss abyss = tile.AddComponent<CollisionAbyss>();
                abyss.levelManager = levelManager;
                abyss.player = player;
                abyss.player2 = player2;
            }
        }

        // Levels 3 and 4 got their own follow scripts above; the other three share this one.
        if (number == 1 || number == 2 || number == 5)
        {
            CameraFollowsPlayer follow = camera.AddComponent<CameraFollowsPlayer>();
            follow.player1 = player;
            follow.player2 = player2;
            follow.levelManager = levelManager;
            follow.manuellY = 10;
        }
    }

    static void End()
    {
        GameObject buttons = new GameObject("Buttons");
        buttons.AddComponent<AudioSource>();
        OnClick onClick = buttons.AddComponent<OnClick>();
        onClick.controlButtons = new GameObject[0];
        // The end scene holds only the Back button, with no music object.
        ButtonFor("Back", onClick.Back);
    }

    static void Music()
    {
        GameObject music = new GameObject("BackgroundMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<BackgroundMusic>();
    }

    static T Ui<T>(string name, GameObject parent = null) where T : Graphic, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        // Every UI element starts at the middle of the screen's width, at y 540; Show hides
        // graphics left of 0 or right of Screen.width, so each starts within that range.
        gameObject.transform.position = new Vector3(Screen.width / 2, 540, 0);
        return gameObject.AddComponent<T>();
    }

    static TextMeshProUGUI Text(string name, string text, GameObject parent = null, bool enabled = true)
    {
        // A disabled label keeps its object active, so it is hidden from Show yet still found by
        // name.
        TextMeshProUGUI label = Ui<TextMeshProUGUI>(name, parent);
        label.text = text;
        label.enabled = enabled;
        return label;
    }

    static RawImage Marker(string name)
    {
        RawImage marker = Ui<RawImage>(name);
        marker.enabled = false;
        return marker;
    }

    static Button ButtonFor(string name, UnityAction action)
    {
        // The Image is the Graphic here, so Show lists a button among the images, not as text.
        Button button = Ui<Image>(name).gameObject.AddComponent<Button>();
        button.onClick.AddListener(action);
        return button;
    }

    static GameObject Solid(string name, GameObject parent, float x, float y, float z)
    {
        GameObject solid = new GameObject(name);
        solid.transform.parent = parent?.transform;
        solid.transform.position = new Vector3(x, y, z);
        solid.AddComponent<Renderer>();
        // Host.Hit needs a Collider on both objects, and look reports colour only for objects with
        // a Renderer.
        solid.AddComponent<Collider>();
        return solid;
    }

    /// <summary>
    /// Floor tiles "Platte 0" and on, as children of the floor, in rows of the given width; index =
    /// row × width + column.
    /// </summary>
    static GameObject[] Tiles(GameObject floor, int count, int width, float size)
    {
        GameObject[] tiles = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Integer division centres the columns: with width 10, tile 23 is column 3, row 2, so
            // x = (3 - 5) × 1 = -2 and z = (2 - 2) × 1 = 0; even widths therefore reach one tile
            // further on the negative side.
            tiles[i] = Solid("Platte " + i, floor, (i % width - width / 2) * size, 0, (i / width - 2) * size);
        }
        return tiles;
    }
}
