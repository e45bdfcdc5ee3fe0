/*
 * Builds each scene as a function that makes GameObjects, adds components and wires their public
 * fields; Host.Load runs it by index. Fields set right after AddComponent are in place by Awake,
 * since Host.Load holds back Awake and OnEnable until every object of the scene is made. Objects
 * are found later by tag or name, so tags such as GameMan, UIManager, Player and MainCamera are
 * part of the wiring. Room sets up the menu room and its toggles; Level lays out tiles, pickups,
 * hazards, a door and the player.
 */
using UnityEngine;
using UnityEngine.UI;
using Valvavan.SnakeGame3d;

/// <summary>
/// Builds the scenes in build order, as the editor would: 0 the room, 1 and 2 a level. Art and
/// sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Lambdas defer each level until it is loaded; 60 and 90 become LevelTimer.thisLevelsTime.
    /// Room's mainMenuIndex and GameManager.firstLevelIndex point at index 1, and NEXTLEVEL adds
    /// one to the build index, leading from the 60 s level to the 90 s one.
    /// </summary>
    public static void Register()
    {
        Host.Scenes.Add(Room);
        Host.Scenes.Add(() => Level(60));
        Host.Scenes.Add(() => Level(90));
    }

    /// <summary>
    /// Position is set after the parent, so x, y and z are world coordinates even for children.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        made.transform.position = new Vector3(x, y, z);
        return made;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Behaviours on an inactive object get no Awake until it is activated, as GameOverMenu's
    /// gameOverMenuScript is by PlayerDeath.
    /// </summary>
    static GameObject Hidden(string name, Transform parent)
    {
        var hidden = Make(name, parent);
        hidden.SetActive(false);
        return hidden;
    }

    static AudioClip Clip()
    {
        return new AudioClip { length = 0.1f };
    }

    static void Interactive(Component target, InteractiveObject.Kind kind)
    {
        // InteractiveObject goes on the toggle's own object, so a click on that object reaches it.
        target.gameObject.AddComponent<InteractiveObject>().kind = kind;
    }

    static void Room()
    {
        var camera = Make("Camera", null, 0, 3, -10, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<DragMouseOrbit>();
        Make("target", null, 0, 1, 2);
        var end = Make("endPos", null, 0, 2, -6);
        end.transform.eulerAngles = new Vector3(10, 20, 0);

        var fade = Add<Image>("Fade");
        fade.color = new Color(0, 0, 0, 1);
        var fader = fade.gameObject.AddComponent<Fade>();
        fader.fadeGraphic = fade;
        fader.fadSpd = 3;

        var radio = Add<RadioToggle>("Radio");
        radio.btnGroup = Add<Canvas>("RadioButtons", radio.transform);
        Interactive(radio, InteractiveObject.Kind.Radio);
        var audio = Add<AudioManager>("AudioManager");
        // PlayRadio indexes stations, so only 0 to 2 are valid here.
        audio.radio = radio.gameObject.AddComponent<AudioSource>();
        audio.stations = new[] { Clip(), Clip(), Clip() };

        var overworld = Add<OverworldManager>("OverworldManager");
        overworld.fadeGraphic = fade;
        overworld.startBTN = Make("StartButton");
        overworld.exploreBTN = Make("ExploreButton");
        overworld.mainMenuIndex = 1;
        overworld.defPos = Make("defPos", null, 0, 3, -10).transform;
        overworld.endPos = end.transform;
        overworld.radioTransform = radio.transform;

        var sound = Add<SoundManager>("SoundManager");
        sound.BGM = sound.gameObject.AddComponent<AudioSource>();
        sound.titleBGM = sound.gameObject.AddComponent<AudioSource>();
        sound.levelBGM = sound.gameObject.AddComponent<AudioSource>();
        sound.masterVolumeValDisplay = Add<Text>("MasterVolume", sound.transform);
        sound.masterVolumeSlider = Add<Slider>("MasterSlider", sound.transform);

        var lamp = Add<ToggleLight>("Lamp");
        lamp.bulb = Add<Light>("Bulb", lamp.transform);
        Interactive(lamp, InteractiveObject.Kind.Light);

        var photos = Add<TogglePhotos>("Photos");
        photos.activImage = Add<Image>("Photo", photos.transform);
        photos.imageTexture = new[] { new Sprite() };
        photos.btn = Make("PhotoBack", photos.transform);
        Interactive(photos, InteractiveObject.Kind.Photo);

        var look = Add<LookToggle>("Look");
        look.btnGroup = Add<Canvas>("LookButtons", look.transform);
        Interactive(look, InteractiveObject.Kind.Look);

        Add<GameToggle>("GameToggle");
    }

    /// <summary>
    /// A flat grid of 6 by 6 tiles ij at (2i, 0, 2j); the snake starts on tile 00 heading +Z, over a
    /// Regenerate (02), an ExtraLife (03) and a Death spike (05). A right turn at 01 leads to the key
    /// (21) and a rot+90X plate around tile 51; a left turn at 31 to an Invert Controls zone (32) and
    /// the exit door (34); a left turn at 11 to a rot+-90Xpo plate (13).
    /// </summary>
    static void Level(float seconds)
    {
        Make("Camera", null, 5, 15, -8, "MainCamera").AddComponent<Camera>();
        var level = Add<Level>("Level");
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Tile ij sits at (2i, 0, 2j) with scale 2, so its unit box collider spans 2 units
                // and neighbours just touch; with the host's overlap margin, touching boxes do not
                // count as overlapping.
                var tile = Make("Tile" + i + j, level.transform, 2 * i, 0, 2 * j, "CubeTile");
                tile.transform.localScale = new Vector3(2, 2, 2);
                tile.AddComponent<BoxCollider>();
                // The points label floats above the tile, starts hidden, and CubeTile1.Start
                // writes its text, +10 by default.
                var points = Make("Points" + i + j, tile.transform, 2 * i, 2, 2 * j);
                points.SetActive(false);
                var hud = points.AddComponent<PlayerHudText>();
                hud.Number = points.AddComponent<TextMesh>();
                hud.startColor = Color.white;
                tile.AddComponent<CubeTile1>().scoretext = points;
            }
        }

        Item("Key", "Key", level.transform, 2, 1).AddComponent<RotateObject>().rotateSpeed = new Vector3(0, 90, 0);
        var regen = Item("Regen", "Regenerate", level.transform, 0, 2);
        regen.AddComponent<RegenPickup>();
        regen.AddComponent<RotateObject>().rotateSpeed = new Vector3(0, 90, 0);
        Item("ExtraLife", "ExtraLife", level.transform, 0, 3).AddComponent<RotateObject>().rotateSpeed = new Vector3(0, 90, 0);
        // Hazard stays at the origin, so the spike's world position is still tile 05.
        Item("Spike", "Death", Make("Hazard", level.transform).transform, 0, 5);
        Item("InvertZone", "Invert Controls", level.transform, 3, 2);
        var door = Item("Door", "Door", level.transform, 3, 4);
        // Disabled so the door sets off no trigger until GameManager.UnlockDoor turns it back on.
        door.GetComponent<BoxCollider>().enabled = false;
        Item("TipPlate", "rot+-90Xpo", level.transform, 1, 3);
        var plate = Make("RotationPlate", level.transform, 10, 0, 2, "rot+90X");
        // At tile 51's centre and tile height; a 1.8 box reaches 0.9 plus the player's 0.5, so a
        // player at height 1 overlaps it only within 1.4 of the centre, not from a neighbouring
        // tile 2 away.
        plate.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.8f, 1.8f);

        // The Rigidbody makes the player's box the one tested against every other collider; at (0,
        // 1, 0) it already overlaps tile 00, since a height gap of 1 is under the 0.5 plus 1
        // reach.
        var player = Make("Player", null, 0, 1, 0, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<Animator>();
        var controls = player.AddComponent<PlayerControls>();
        controls.animateTurn = false;
        controls.TimeScaleWhenSlowdown = 0.5f;

        // GameManager.Awake finds UIManager and Player by tag and LevelTimer by type, so those
        // objects are made in this same scene.
        Make("GameMan", null, 0, 0, 0, "GameMan").AddComponent<GameManager>().exitDoor = door;
        var ui = Make("UIManager", null, 0, 0, 0, "UIManager").AddComponent<UIManager>();
        ui.gameObject.AddComponent<AudioSource>();
        ui.gameObject.AddComponent<NewNextLevelMenuManager>().clickSoundEffect = Clip();
        ui.gameTimeText = Add<Text>("TimeText", ui.transform);
        ui.scoreText = Add<Text>("ScoreText", ui.transform);
        ui.livesText = Add<Text>("LivesText", ui.transform);
        ui.slowdownEffect = Hidden("SlowdownEffect", ui.transform);
        ui.nextLevelMenu = Hidden("NextLevelMenu", ui.transform);
        ui.deathMenu = Hidden("DeathMenu", ui.transform);
        ui.gameOverMenu = Hidden("GameOverMenu", ui.transform).AddComponent<gameOverMenuScript>();
        ui.gameOverMenu.finalScoreText = Add<Text>("FinalScore", ui.gameOverMenu.transform);
        ui.gameOverMenu.countDownText = Add<Text>("CountDown", ui.gameOverMenu.transform);

        Add<LevelMechanics>("LevelMechanics");
        Add<LevelTimer>("LevelTimer").thisLevelsTime = seconds;
        Add<MobileSteeringControls>("MobileSteering");
        Add<LvlChanger>("LvlChanger");
        Add<LeaderBoard>("LeaderBoard");
    }

    // A pickup, door or zone standing on tile ij.
    static GameObject Item(string name, string tag, Transform parent, int i, int j)
    {
        // Items stand at height 1, level with the player, with a unit box collider.
        var item = Make(name, parent, 2 * i, 1, 2 * j, tag);
        item.AddComponent<BoxCollider>();
        return item;
    }
}
