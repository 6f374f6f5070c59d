// The scenes in build order, each built from the classes of src/ with their fields wired as the editor would.
// Art is a blank placeholder: a Material or Sprite with a name.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Order matters. Index 0, Classic, is the only skin unlocked at start, each name must match
    /// LevelSelector members found by reflection in Selector, and ActiveSkin gets its materials in
    /// this same order.
    /// </summary>
    static readonly string[] Skins = { "Classic", "Green", "Red", "Pink", "Purple", "Rainbow", "Galaxy", "Bronze", "Silver", "Gold", "Flame", "BlueFlame", "Diamond" };
    static readonly string[] Crowns = { "Bronze", "Silver", "Gold", "Diamond", "Flame", "BlueFlame" };

    /// <summary>
    /// Call order sets build indices: main2 is 0, Level Select1 is 1, Level n is n + 1, Endless is
    /// 32 and Collection is 33.
    /// </summary>
    public static void Register()
    {
        Add("main2", MainMenu);
        Add("Level Select1", LevelSelect);
        for (int n = 1; n <= 30; n++)
        {
            // A fresh copy per pass is needed, because the lambda would otherwise capture the one
            // shared loop variable and every level scene would be built as level 31.
            int level = n;
            Add("Level " + n, () => Level(level));
        }
        Add("Endless", Endless);
        Add("Collection", Collection);
    }

    static void Add(string name, Action build)
    {
        SceneManager.AddScene(name, () =>
        {
            Console.WriteLine("Scene " + name);
            build();
        });
    }

    static void MainMenu()
    {
        GameObject menuPanel = Panel("Main menu");
        Rate rate = Script<Rate>();
        rate.menuUI = menuPanel;
        // The Tap button sits at top level, outside the menu panel, so it stays visible while that
        // panel is still inactive.
        rate.play = Button("Tap", rate.playButton);
        Menu menu = Script<Menu>();
        menu.infoUI = Panel("Info");
        PlayButton play = Script<PlayButton>();
        // The cast turns the method group into an Action so that + combines the two: a click runs
        // PlayGame first, then menu.start.
        Button("Play", (Action)play.PlayGame + menu.start, menuPanel);
        Button("Info", menu.infoActive, menuPanel);
        Button("Close", menu.infoDisable, menu.infoUI);
        Button("Rate", rate.rater, menuPanel);
        Button("Skins", Script<SkinMenu>().skinMenu, menuPanel);
        Button("Quit", Script<Credits>().Quit, menuPanel);
    }

    static void LevelSelect()
    {
        // Parenting the skin buttons, lock texts and markers under this inactive object keeps them
        // hidden here while LevelSelector still gets its references.
        GameObject collection = new GameObject("Skin collection") { active = false };
        LevelSelector selector = Selector(collection);
        // Replaces the empty array that Selector set. Each lambda captures its own n from Range,
        // so the button Level 7 selects Level 7.
        selector.levelButtons = Enumerable.Range(1, 30).Select(n => Button("Level " + n, () => selector.Select("Level " + n))).ToArray();
        PauseUI();
    }

    static void Collection()
    {
        GameObject cube = Cube();
        Selector(null).rb = cube.GetComponent<Rigidbody>();
        Materials materials = Script<Materials>();
        materials.Player = cube;
        Material paint = new Material { name = "Paint" };
        Button("Paint", () => materials.playerchangeColor(paint));
        PauseUI();
    }

    static void Level(int n)
    {
        GameManager manager = Play();
        manager.completeLevelUI = Panel("Level complete");
        manager.nextLevel = "Level " + (n + 1);
        manager.levelToUnlock = n + 1;
        LevelComplete complete = Script<LevelComplete>();
        Button("Next", complete.LoadNextLevel, manager.completeLevelUI);
        Button("Redo", complete.Redo, manager.completeLevelUI);
        Button("Continue", complete.start, manager.completeLevelUI);
        Material red = new Material { name = "Red" };
        for (int i = 0; i < 3; i++)
        {
            // Three obstacles sit at z 30, 60 and 90, one in each lane x -4, 0 or 4, with the
            // lanes turned by n: for level 1 they are at x 0, 4 and -4.
            Obstacle(((n + i) % 3 - 1) * 4, 30 + 30 * i, red);
        }
        // The cylinder at z 120 takes the lane of the second obstacle, x 4 on level 1.
        GameObject cylinder = Obstacle(((n + 1) % 3 - 1) * 4, 120, red);
        cylinder.name = "Cylinder";
        cylinder.transform.localScale = new Vector3(2, 2, 2);
        CylinderMovement roll = cylinder.AddComponent<CylinderMovement>();
        roll.rb = cylinder.AddComponent<Rigidbody>();
        roll.rb.constraints = RigidbodyConstraints.FreezePositionY;
        GameObject end = GameObject.CreatePrimitive(PrimitiveType.Cube);
        end.name = "End";
        end.transform.position = new Vector3(0, 1, 150);
        // A trigger 20 wide, spanning x -10 to 10 across all three lanes, which the cube reaches
        // at z 150, past the cylinder.
        end.transform.localScale = new Vector3(20, 2, 1);
        end.GetComponent<Collider>().isTrigger = true;
        end.AddComponent<EndTrigger>().gameManager = manager;
    }

    static void Endless()
    {
        GameManager manager = Play();
        GameObject restart = manager.restartUi;
        Difficulty difficulty = Script<Difficulty>();
        difficulty.scoreText = Text("Score", "");
        difficulty.highScoreText = Text("Highscore", "");
        // These two texts are children of the restart menu, so they show only with it; the Score
        // and Highscore texts above are top-level.
        difficulty.scoreText2 = Text("Scored", "", restart);
        difficulty.highScoreText2 = Text("Best", "", restart);
        difficulty.speedup = Text("Speed up", "");
        difficulty.speedup.enabled = false;
        difficulty.RestartUI = restart;
        difficulty.pauseUI = manager.pauseMenuUI;
        // The highscore and medal panels are inactive children of the restart menu, so each needs
        // both itself and the menu active to be seen.
        difficulty.highscoreUI = Panel("New highscore", restart);
        difficulty.bronzeM = Panel("Bronze medal", restart);
        difficulty.silverM = Panel("Silver medal", restart);
        difficulty.goldM = Panel("Gold medal", restart);
        difficulty.flameM = Panel("Flame medal", restart);
        difficulty.blueflameM = Panel("BlueFlame medal", restart);
        // Tiles built under this inactive object are not live, so they neither collide nor appear
        // in Show.
        GameObject kinds = new GameObject("Tile kinds") { active = false };
        Material red = new Material { name = "Red" };
        Script<TileManager>().tilePrefabs = Enumerable.Range(0, 21).Select(k =>
        {
            GameObject tile = new GameObject("Tile " + k);
            tile.transform.SetParent(kinds.transform);
            // Each tile has one obstacle, at x = k * 4 % 9 - 4 (within -4 to 4) and z = 10 + k * 7
            // % 30 (within 10 to 39): tile 3 has it at x -1, z 31.
            Obstacle(k * 4 % 9 - 4, 10 + k * 7 % 30, red).transform.SetParent(tile.transform);
            return tile;
        }).ToArray();
        PlayServiceDTR play = Script<PlayServiceDTR>();
        Button("Leaderboard", play.showLeaderboard);
        Button("Achievements", play.showAchievements);
    }

    // What levels and Endless share: the driven cube and its camera, the pause and restart menus, the game
    // manager and the ads.
    static GameManager Play()
    {
        GameManager manager = Script<GameManager>();
        manager.pauseMenuUI = PauseUI();
        manager.restartUi = Panel("Restart menu");
        GameObject cube = Cube();
        Rigidbody rb = cube.GetComponent<Rigidbody>();
        PlayerMovement movement = cube.AddComponent<PlayerMovement>();
        movement.rb = rb;
        cube.AddComponent<LockConstraint>().rb = rb;
        PlayerCollision collision = cube.AddComponent<PlayerCollision>();
        collision.Player = cube;
        collision.movement = movement;
        // The restart UI reference, the crash material and the Restart button all hang on the
        // restart menu made above, which starts inactive.
        collision.RestartUI = manager.restartUi;
        collision.mat = new Material { name = "Crashed" };
        Button("Restart", collision.Restart, manager.restartUi);
        // The name Main Camera is what Show looks for; the offset puts the camera 2 above and 6
        // behind the cube.
        FollowPlayer follow = new GameObject("Main Camera").AddComponent<FollowPlayer>();
        follow.player = cube.transform;
        follow.offset = new Vector3(0, 2, -6);
        AdManager ads = Script<AdManager>();
        ads.pauseMenuUI = manager.pauseMenuUI;
        ads.attempts = Text("Attempts", "");
        ads.attempts2 = Text("Attempts taken", "");
        return manager;
    }

    static GameObject PauseUI()
    {
        PauseMenu menu = Script<PauseMenu>();
        menu.pauseMenuUI = Panel("Pause menu");
        // Pause is top-level, so it shows while the pause panel is inactive; the other buttons sit
        // inside the panel.
        Button("Pause", menu.Pause);
        Button("Resume", menu.Resume, menu.pauseMenuUI);
        Button("Main menu", menu.goToMenu, menu.pauseMenuUI);
        Button("Level select", menu.goToLevelSelect, menu.pauseMenuUI);
        Button("Endless", menu.endless, menu.pauseMenuUI);
        Button("Collection", menu.collection, menu.pauseMenuUI);
        Button("Quit", menu.quitter, menu.pauseMenuUI);
        return menu.pauseMenuUI;
    }

    static GameObject Cube()
    {
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.name = "Player";
        cube.tag = "Player";
        cube.transform.position = new Vector3(0, 1, 0);
        cube.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
        ActiveSkin skin = cube.AddComponent<ActiveSkin>();
        skin.Player = cube;
        skin.playerSkins = Skins.Select(s => new Material { name = s }).ToArray();
        skin.crowns = Crowns.Select(c => new GameObject(c + " crown") { active = false }).ToArray();
        foreach (GameObject crown in skin.crowns)
        {
            crown.transform.SetParent(cube.transform);
        }
        return cube;
    }

    // The collection's skin buttons (locked but for Classic), lock texts, markers and sprites.
    static LevelSelector Selector(GameObject parent)
    {
        LevelSelector selector = Script<LevelSelector>();
        // Emptied here; only Level Select1 fills it with level buttons afterwards.
        selector.levelButtons = new Button[0];
        selector.skinButtons = new Button[Skins.Length];
        selector.medalTexts = new Text[Skins.Length];
        for (int i = 0; i < Skins.Length; i++)
        {
            string skin = Skins[i];
            // Binds the LevelSelector method named skin + Text to this selector; a missing method
            // makes GetMethod return null and this line throw.
            Action choose = (Action)typeof(LevelSelector).GetMethod(skin + "Text").CreateDelegate(typeof(Action), selector);
            selector.skinButtons[i] = Button(skin, choose, parent);
            selector.skinButtons[i].interactable = i == 0;
            // The skin + Txt field must exist, since GetField is used without a null check.
            // Classic's lock text is empty; every other skin's reads Locked.
            typeof(LevelSelector).GetField(skin + "Txt").SetValue(selector, Text(skin + " lock", i == 0 ? "" : "Locked", parent));
            typeof(LevelSelector).GetField(skin)?.SetValue(selector, new Sprite { name = skin });
            // Markers are stored with Classic last: skin i goes to slot i - 1 and Classic to slot
            // 12, so Green is 0 and Diamond is 11.
            selector.medalTexts[i == 0 ? 12 : i - 1] = Text(skin + " marker", "Selected", parent);
            selector.medalTexts[i == 0 ? 12 : i - 1].enabled = false;
        }
        return selector;
    }

    static GameObject Obstacle(float x, float z, Material material)
    {
        GameObject obstacle = GameObject.CreatePrimitive(PrimitiveType.Cube);
        obstacle.name = "Obstacle";
        obstacle.tag = "Obstacle";
        obstacle.transform.position = new Vector3(x, 1, z);
        obstacle.transform.localScale = new Vector3(2, 2, 1);
        obstacle.GetComponent<Renderer>().material = material;
        return obstacle;
    }

    static T Script<T>() where T : Component, new()
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static GameObject Panel(string name, GameObject parent = null)
    {
        // Panels start inactive and tagged Panel; a null parent leaves the panel at top level.
        GameObject panel = new GameObject(name) { tag = "Panel", active = false };
        panel.transform.SetParent(parent?.transform);
        return panel;
    }

    static Button Button(string name, Action onClick, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static Text Text(string name, string text, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        Text label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }
}
