/*
 * Builds both levels in code. Register gives PlayerLoop a builder for each level index, and each
 * builder creates game objects, adds components and fills the fields that the scripts read. The
 * helpers make named textures and assets, child objects, menus with shared settings, list-row
 * rects and obstacle prefabs. Both levels start from the same Controllers set. Level 1 adds the
 * game-only properties, the menus, the interface, the person, the object pool and the world, in an
 * order that later Awake methods depend on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of the two scenes, built in code: the objects, components and inspector values
/// that the scripts look up, with placeholder art, skins, sounds and prefabs. Layout values are in
/// the scaled units of Tools, for a 320x480 layout.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index 0 is the level loaded at start-up; the location menu moves on to index 1.
        PlayerLoop.RegisterLevel(0, BuildMenuScene);
        PlayerLoop.RegisterLevel(1, BuildGameScene);
    }

    #region Helpers

    static Texture2D Art(string name)
    {
        // A 1x1 texture that only its name tells apart from the others.
        return new Texture2D(1, 1) { name = name };
    }

    static T Asset<T>(string name) where T : Object, new()
    {
        // Creates any Object type that has a parameterless constructor and names it; it is used
        // here for audio clips and materials.
        return new T { name = name };
    }

    static GUISkin MenuSkin
    {
        // Each read calls Resources.Load again by name, so every assignment below does its own
        // load.
        get { return (GUISkin)Resources.Load("DM_GUI_Menu_Skin"); }
    }

    static GUISkin InGameSkin
    {
        // This skin also fills the options, no-borders and inventory skin fields across the menus.
        get { return (GUISkin)Resources.Load("DM_GUI_In-Game_Menu_Skin"); }
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3))
    {
        var child = new GameObject(name);
        // The parent is set before localPosition, so the position is relative to the parent; by
        // default the child sits at the parent's origin.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static T Add<T>(string name) where T : Component
    {
        // Returns the component rather than its new root object; callers reach the object through
        // gameObject.
        return new GameObject(name).AddComponent<T>();
    }

    static GUIText Text(GameObject parent, string name, Vector3 position)
    {
        // The position is a local position under the parent, as set by Child.
        return Child(parent, name, position).AddComponent<GUIText>();
    }

    static GUITexture Picture(GameObject parent, string name, Vector3 position, Texture2D texture)
    {
        // The texture is assigned after the component is added, on the child object.
        var picture = Child(parent, name, position).AddComponent<GUITexture>();
        picture.texture = texture;
        return picture;
    }

    static MenuScreen Menu(string name, string header, GameObject parent = null)
    {
        // Without a parent, the menu is a root object. The pause and death-screen menus pass the
        // UI object so that they become its children.
        var menu = parent == null ? Add<MenuScreen>(name) : Child(parent, name).AddComponent<MenuScreen>();
        menu.menuSkin = MenuSkin;
        menu.background = Art("menu-background");
        // Every menu gets the same background, one cloud that starts at (0.2, 0.8), the header
        // centred near the top, scroll smoothness 5 and the store arrow from Resources.
        menu.clouds.Add(new MenuScreen.MenuCloud { image = Art("cloud"), speed = 0.05f, startingPos = new Vector2(0.2f, 0.8f) });
        menu.cloudsSize = 0.2f;
        menu.header.text = header;
        menu.header.position = new Vector2(0.5f, 0.95f);
        menu.scrollSmoothness = 5;
        menu.storeArrow = (Texture)Resources.Load("menuStoreArrow");
        return menu;
    }

    static T Info<T>(T info) where T : MenuListButton.ButtonInfo
    {
        // These are the background and name rects shared by the rows of both list menus. The same
        // object is returned so that it can be used inline.
        info.backgroundRect = new Rect(0, 30, 300, 56);
        info.nameRect = new Rect(-40, 18, 160, 20);
        return info;
    }

    #endregion

    static void Controllers(GameObject controllers)
    {
        // Both levels add these four components to a "Controllers" object. AudioController's Awake
        // reads only PlayerPrefs, so setting ButtonsSound after AddComponent is enough.
        controllers.AddComponent<StatsController>();
        controllers.AddComponent<AudioController>().ButtonsSound = Asset<AudioClip>("button");
        controllers.AddComponent<InputController>();
        var fonts = controllers.AddComponent<FontsController>();
        fonts.menuSkin = MenuSkin;
        fonts.inGameMenuSkin = InGameSkin;
        fonts.optionsMenuSkin = InGameSkin;
    }

    /// <summary>
    /// The six menus and the controller that switches them. The location menu comes before the main
    /// menu, so that the main menu draws "Loading..." in the frame in which a location starts level 1.
    /// </summary>
    static void Menus()
    {
        var location = Menu("LocationMenu", "Choose location").gameObject.AddComponent<LocationMenuController>();
        location.locationsTextures.AddRange(new[] { Art("location-normal"), Art("location-survival") });
        location.locationsSize = new Vector2(120, 160);
        location.startPosition = new Vector2(100, 120);
        location.lockTexture = Art("lock");
        location.lockedRect = new Rect(-100, 80, 40, 40);
        location.menuSkin = MenuSkin;
        location.noBordersSkin = InGameSkin;
        location.buttonBackRect = new Rect(0, 440, 100, 40);

        // The main menu has an empty header.
        var main = Menu("MainMenu", "").gameObject.AddComponent<MainMenuController>();
        main.menuSkin = MenuSkin;
        main.buttonsPos = new Vector2(0, 200);
        main.buttonsSize = new Vector2(160, 50);
        main.presentsTexture = Art("presents");
        main.presentsTextureWidth = 200;
        main.SettingButton = Art("settings");
        main.StatsButton = Art("stats");
        main.UpgradeButton = Art("upgrade");
        main.LeaderBoardButton = Art("leaderboard");

        var options = Menu("OptionsMenu", "Options").gameObject.AddComponent<OptionsController>();
        options.menuSkin = MenuSkin;
        options.optionsMenuSkin = InGameSkin;
        options.optionsPos = new Vector2(0, 150);
        options.optionsPadding = new Vector2(60, 60);
        options.sliderThumbSize = 12;
        options.backButtonRect = new Rect(0, 440, 100, 40);

        var stats = Menu("StatsMenu", "Stats").gameObject.AddComponent<StatsMenuController>();
        stats.menuSkin = MenuSkin;
        stats.inGameSkin = InGameSkin;
        stats.singleHeaderRect = new Rect(0, 90, 300, 30);
        stats.singleTextRect = new Rect(0, 130, 280, 25);
        stats.singleTextPadding = new Vector2(20, 30);
        stats.totalHeaderRect = new Rect(0, 240, 300, 30);
        stats.totalTextRect = new Rect(0, 280, 280, 25);
        stats.totalTextPadding = new Vector2(20, 30);
        stats.buttonBackRect = new Rect(0, 440, 100, 40);

        // The store's MenuScreen is kept, because its scroll fields are set here and
        // SelectModeSceneController takes it directly.
        var storeMenu = Menu("StoreMenu", "Store");
        storeMenu.scrollViewRect = new Rect(0, 275, 320, 350);
        storeMenu.scrollHeight = 700;
        var store = storeMenu.gameObject.AddComponent<StoreMenuController>();
        store.menuSkin = MenuSkin;
        store.inGameSkin = InGameSkin;
        store.optionsSkin = InGameSkin;
        store.bannerRect = new Rect(0, 35, 300, 50);
        store.bottlesRect = new Rect(60, 80, 80, 24);
        store.bottlesIconRect = new Rect(12, 80, 18, 18);
        store.getBottlesButtonRect = new Rect(70, 80, 140, 24);
        store.backButtonRect = new Rect(0, 465, 100, 28);
        store.labelsRect = new Rect(0, 15, 300, 30);
        store.labelsTopPadding = 60;
        store.labelsBottomPadding = 30;
        store.buttonsPadding = 60;
        // The normal rows and the checked rows get the same rects; each info is changed in place.
        foreach (var info in new[] { store.buttonsInfo, store.buttonsCheckedInfo })
        {
            Info(info);
            info.iconRect = new Rect(-120, 30, 40, 40);
            info.bottlesRect = new Rect(60, 44, 80, 16);
            info.descriptionRect = new Rect(-40, 44, 160, 16);
            info.bottleIconRect = new Rect(105, 18, 12, 12);
            info.levelIconRect = new Rect(-80, 48, 8, 8);
            info.levelIconPaddingX = 10;
            info.buyButtonRect = new Rect(120, 30, 50, 30);
        }
        store.buttonBackground = Art("store-row");
        store.iconBackground = Art("icon-background");
        store.bottleIcon = Art("fuel-cell");
        store.levelIconOn = Art("level-on");
        store.levelIconOff = Art("level-off");
        store.bannerTexture = Art("banner");
        // The banner texture also serves as the background of the custom style.
        store.customGUIStyle.normal.background = store.bannerTexture;

        var bottles = Menu("BottlesMenu", "Fuel cells").gameObject.AddComponent<BottlesMenuController>();
        bottles.menuSkin = MenuSkin;
        bottles.optionsSkin = InGameSkin;
        bottles.inGameSkin = InGameSkin;
        bottles.buttonBackground = Art("store-row");
        Info(bottles.buttonsInfo);
        bottles.buttonsInfo.iconRect = new Rect(-120, 30, 40, 40);
        bottles.buttonsInfo.bottlesRect = new Rect(40, 44, 100, 16);
        bottles.buttonsInfo.priceRect = new Rect(40, 18, 100, 16);
        bottles.buttonsInfo.buyButtonRect = new Rect(120, 30, 50, 30);
        bottles.seriesInfo.labelRect = new Rect(0, 15, 300, 30);
        bottles.seriesInfo.labelBottomPadding = 30;
        bottles.seriesInfo.labelTopPadding = 60;
        bottles.seriesInfo.buttonsPadding = new Rect(0, 0, 0, 60);
        bottles.backButtonRect = new Rect(0, 455, 100, 30);
        bottles.bannerRect = new Rect(0, 40, 300, 50);
        // This reuses the store's banner texture, so the store has to be built before this point.
        bottles.customGUIStyle.normal.background = store.bannerTexture;

        // The scene controller takes the MenuScreen of each of the six menus built above.
        var selectMode = Add<SelectModeSceneController>("SelectModeScene");
        selectMode.mainMenu = main.GetComponent<MenuScreen>();
        selectMode.locationMenu = location.GetComponent<MenuScreen>();
        selectMode.optionsMenu = options.GetComponent<MenuScreen>();
        selectMode.statsMenu = stats.GetComponent<MenuScreen>();
        selectMode.storeMenu = storeMenu;
        selectMode.bottlesMenu = bottles.GetComponent<MenuScreen>();
    }

    /// <summary>Level 0: the menus.</summary>
    public static void BuildMenuScene()
    {
        var controllers = new GameObject("Controllers");
        Controllers(controllers);
        // This component is added only to level 0.
        controllers.AddComponent<chartboostshow>();
        Menus();
    }

    /// <summary>
    /// Level 1: the game, with the menus for the store and the death screen after a game over.
    /// </summary>
    public static void BuildGameScene()
    {
        var controllers = new GameObject("Controllers");
        Controllers(controllers);
        // Level 1 adds the music, skyboxes, character prefabs and obstacle and item lists to the
        // shared Controllers set.
        var sounds = controllers.AddComponent<SoundsProperties>();
        sounds.sceneMusicNormal = Asset<AudioClip>("music-normal");
        sounds.sceneMusicSurvival = Asset<AudioClip>("music-survival");
        sounds.buttonsSound = Asset<AudioClip>("button");
        sounds.highscoreSound = Asset<AudioClip>("highscore");
        var characters = controllers.AddComponent<CharactersProperties>();
        // Each character animation is a prefab made from an empty object that only has a name.
        characters.TheFatDragonAnimation = PlayerLoop.Prefab(new GameObject("TheFatDragon"));
        characters.HoverBoardAnimation = PlayerLoop.Prefab(new GameObject("HoverBoard"));
        characters.StolenCapeAnimation = PlayerLoop.Prefab(new GameObject("StolenCape"));
        characters.UFOFromPlutoAnimation = PlayerLoop.Prefab(new GameObject("UFOFromPluto"));
        characters.RoosterAnimation = PlayerLoop.Prefab(new GameObject("Rooster"));
        var skyboxes = controllers.AddComponent<SkyboxesProperties>();
        skyboxes.normalSkybox = Asset<Material>("sky-normal");
        skyboxes.survivalSkybox = Asset<Material>("sky-survival");
        // Barrier and Arc are the obstacles. The items follow, and ObstaclesController later
        // merges both lists.
        controllers.AddComponent<HidrancesProperties>().obstacles.AddRange(new[] {
            Item("Barrier", Obstacle.ObstacleType.Obstacle, 20, 3, new Vector3(4, 3, 2)),
            Arc() });
        // Frequencies act as weights across both lists: 3 + 1 + 4 + 4 × 0.4 = 9.6. A bottle is
        // then picked about 4/9.6, or 42%, of the time.
        var bottle = Item("Bottle", Obstacle.ObstacleType.Alcohol, 10, 4, new Vector3(2, 2, 2));
        bottle.gameObject.AddComponent<LookAtCamera>();
        controllers.AddComponent<ItemsProperties>().obstacles.AddRange(new[] {
            bottle,
            Item("GoldenStaff", Obstacle.ObstacleType.GoldenStaff, 10, 0.4f, new Vector3(2, 2, 2)),
            Item("Portal", Obstacle.ObstacleType.Portal, 10, 0.4f, new Vector3(2, 2, 2)),
            Item("WineBooster", Obstacle.ObstacleType.WineBooster, 10, 0.4f, new Vector3(2, 2, 2)),
            Item("Claw", Obstacle.ObstacleType.Claw, 10, 0.4f, new Vector3(2, 2, 2)) });

        // The menus, interface and person come before the pool and world, because the world's
        // controllers look up Instance fields that these create.
        Menus();
        InterfaceAndGame();
        Person();

        // ObstaclesController's Awake adds pool entries through ObjectsPool.Instance and reads
        // both properties lists, so the pool and the Controllers set exist before World is built.
        var pool = Add<ObjectsPool>("ObjectsPool");
        var road = PlayerLoop.Prefab(RoadPart());
        // Eight road parts are pooled from the same prefab that TerrainController is given.
        pool.elements.Add(new ObjectsPool.PoolElement { obj = road.transform, count = 8 });
        var world = new GameObject("World");
        world.AddComponent<ObstaclesController>().poolCount = 20;
        // One environment is added, with its type left at the enum's first value, Town. Restart
        // makes it current, and Item and Arc mark every obstacle for Town.
        world.AddComponent<BuildingsController>().environments.Add(new BuildingsController.Environment());
        world.AddComponent<TerrainController>().roadPart = road.transform;
    }

    static Obstacle Item(string name, Obstacle.ObstacleType type, float length, float frequency, Vector3 size)
    {
        var item = new GameObject(name);
        var box = item.AddComponent<BoxCollider>();
        box.size = size;
        // The centre is half the height, so the box rests on the object's origin; a size of (4, 3,
        // 2) gives a centre y of 1.5.
        box.center = new Vector3(0, size.y / 2, 0);
        var obstacle = item.AddComponent<Obstacle>();
        obstacle.Type = type;
        // lenght is the spacing that ObstaclesController adds along the road after placing this
        // object, and Frequency is its pick weight.
        obstacle.lenght = length;
        obstacle.Frequency = frequency;
        obstacle.environmentTypes.Add(BuildingsController.Environment.EnvironmentType.Town);
        // The object itself becomes the prefab, and its Obstacle component goes into the
        // properties lists.
        PlayerLoop.Prefab(item);
        return obstacle;
    }

    /// <summary>An arc over the three stripes; the box over its free stripe is hidden.</summary>
    static Obstacle Arc()
    {
        var arc = new GameObject("Arc");
        var holder = Child(arc, "ModelHolder");
        for (var i = 1; i <= 3; i++)
        {
            // For i from 1 to 3, x is -9.5, 0 and 9.5, one box over each stripe; the planes sit on
            // top of the boxes at height 3.
            var box = Child(holder, "box" + i, new Vector3((i - 2) * 9.5f, 0, 0)).AddComponent<BoxCollider>();
            box.size = new Vector3(8, 3, 2);
            box.center = new Vector3(0, 1.5f, 0);
            Child(holder, "plane0" + i, new Vector3((i - 2) * 9.5f, 3, 0));
        }
        var obstacle = arc.AddComponent<Obstacle>();
        obstacle.Type = Obstacle.ObstacleType.Arc;
        // With AllStripes, ObstaclesController gives the arc stripe 0 and one free stripe chosen
        // at random.
        obstacle.Width = Obstacle.ObstacleWidth.AllStripes;
        obstacle.AvoidWay = Obstacle.ObstacleAvoidWay.Aside;
        obstacle.lenght = 20;
        obstacle.Frequency = 1;
        obstacle.environmentTypes.Add(BuildingsController.Environment.EnvironmentType.Town);
        PlayerLoop.Prefab(arc);
        return obstacle;
    }

    static GameObject RoadPart()
    {
        // The road part carries a renderer and the normal and survival textures that
        // SurvivalObject switches between.
        var road = new GameObject("RoadPart");
        road.AddComponent<TerrainPart>();
        road.AddComponent<Renderer>();
        var survival = road.AddComponent<SurvivalObject>();
        survival.normalTexture = Art("road");
        survival.survivalTexture = Art("road-survival");
        return road;
    }

    static void Person()
    {
        var person = new GameObject("Person");
        var box = person.AddComponent<BoxCollider>();
        // The person's box is a trigger of height 3, with its bottom at the origin.
        box.isTrigger = true;
        box.size = new Vector3(2, 3, 2);
        box.center = new Vector3(0, 1.5f, 0);
        var controller = person.AddComponent<PersonController>();
        var character = Child(person, "Character");
        Child(character, "Holder");
        controller.Character = character.transform;
        // Character and Person both point to the same child transform.
        controller.Person = character.transform;
        // The person camera sits 2 above the person, and the following camera sits 6 above and 10
        // behind.
        controller.personCamera = Child(person, "PersonCamera", new Vector3(0, 2, 0)).AddComponent<Camera>();
        controller.followingCamera = Child(person, "FollowingCamera", new Vector3(0, 6, -10)).AddComponent<Camera>();
        var grass = person.AddComponent<GrassTerrainController>();
        grass.grass = Child(person, "Grass").transform;
        grass.grass.gameObject.AddComponent<Renderer>();
        grass.offsetCoefficient = 0.1f;
    }

    /// <summary>The in-game interface, the new highscore banner and GameController.</summary>
    static void InterfaceAndGame()
    {
        var ui = Add<UIController>("UI");
        var inGame = Child(ui.gameObject, "InGame");
        // These texts sit under InGame at viewport-style positions, and GameController receives
        // them below.
        var scoreText = Text(inGame, "ScoreText", new Vector3(0.5f, 0.95f));
        var multiplierText = Text(inGame, "MultiplierText", new Vector3(0.5f, 0.89f));
        var bottlesText = Text(inGame, "BottlesText", new Vector3(0.15f, 0.85f));
        ui.alcoholBar.position = new Vector3(0.5f, 0.05f);
        ui.alcoholBar.width = 0.5f;
        ui.alcoholBar.background = Picture(inGame, "AlcoholBar", ui.alcoholBar.position, Art("bar"));
        // The level foreground starts at the origin, while the background sits at the bar's
        // position.
        ui.alcoholBar.foreground = Picture(inGame, "AlcoholLevel", Vector3.zero, Art("bar-level"));
        ui.inGameMenu = inGame.transform;
        // Pause and DeathScreen are MenuScreens under the UI object; the controller keeps only
        // their transforms.
        ui.pausedMenu = Menu("Pause", "Paused", ui.gameObject).transform;
        ui.deathScreenMenu = Menu("DeathScreen", "Game over", ui.gameObject).transform;
        ui.NoneMenu = Child(ui.gameObject, "None").transform;
        ui.inGameSkin = InGameSkin;
        ui.menuSkin = MenuSkin;
        ui.pauseButton = Art("pause");
        ui.pauseButtonRect = new Rect(130, 25, 40, 40);
        // The power-up icons come from Resources by name, unlike the named textures made with Art.
        ui.goldenStaffIcon = (Texture2D)Resources.Load("icon-golden-staff");
        ui.wormholeIcon = (Texture2D)Resources.Load("icon-wormhole");
        ui.wineBoosterIcon = (Texture2D)Resources.Load("icon-megabottle");
        ui.tigerClawIcon = (Texture2D)Resources.Load("icon-lion");
        ui.bottleIcon = Art("fuel-cell");
        ui.powerUpIconRect = new Rect(-130, 25, 40, 40);
        ui.bottleIconRect = new Rect(-130, 25, 40, 40);
        ui.pauseMenuLeftTextRect = new Rect(-60, 120, 120, 25);
        ui.pauseMenuRightTextRect = new Rect(60, 120, 120, 25);
        ui.pauseMenuTextPadding = 30;
        ui.deathScreenTextRect = new Rect(0, 100, 300, 30);
        ui.deathScreenScoreRect = new Rect(0, 140, 300, 40);
        ui.deathScreenLeftTextRect = new Rect(-60, 190, 120, 25);
        ui.deathScreenRightTextRect = new Rect(60, 190, 120, 25);
        ui.deathScreenTextPadding = 30;
        ui.buttonsPaddingY = 50;
        ui.buttonsSize = new Vector2(160, 40);
        ui.pauseButtonsPos = new Vector2(0, 300);
        ui.deathScreenTwitterRect = new Rect(-40, 440, 50, 50);
        ui.deathScreenFacebookRect = new Rect(40, 440, 50, 50);
        ui.deathScreenTwitterButton = Art("twitter");
        ui.deathScreenFacebookButton = Art("facebook");

        var highscore = new GameObject("NewHighscore");
        // An x of -1 lies left of the 0 to 1 range that the other GUI positions here use.
        highscore.transform.position = new Vector3(-1, 0.7f, 0);
        highscore.AddComponent<GUITexture>().texture = Art("new-highscore");
        highscore.AddComponent<NewHighscore>();

        var game = new GameObject("Game");
        var countdown = game.AddComponent<GUITexture>();
        // The countdown texture starts disabled on the centred Game object and is handed to
        // GameController.
        countdown.enabled = false;
        game.transform.position = new Vector3(0.5f, 0.5f, 0);
        var controller = game.AddComponent<GameController>();
        controller.timeScale = 1;
        controller.scoreText = scoreText;
        controller.multiplierText = multiplierText;
        controller.bottlesText = bottlesText;
        controller.countdownTexture = countdown;
    }
}
