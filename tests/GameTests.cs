/*
 * Drives the snake game's scenes through the engine stubs. Most tests start a game with
 * World.NewGame, advance simulated time with Host.Run or Host.Frame, and give input through
 * Host.Press and Host.Release, World.Tap or SendMessage. They then check positions, scores, UI
 * text and the active build index. Objects are looked up by name through Host.Find and World.Get,
 * so the tests depend on the scene's object names. Static engine state such as Time.timeScale,
 * Application.dataPath and Application.quitting is shared with every later test.
 */
using System;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Valvavan.SnakeGame3d;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Passes when the points are under 0.01 units apart. On failure the message shows both points
    /// with two decimals each, through Vector3.ToString.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " expected, " + actual + " found");
    }

    /// <summary>
    /// 0.8 units along +z in 0.2 s means the snake runs at 4 units a second, at height 1. After D
    /// it must still finish at z = 2, the next tile centre, and only then head +x.
    /// </summary>
    [Fact]
    public void SnakeRunsAtTheLevelSpeedAndTurnsAtTheNextTileCentre()
    {
        World.NewGame();
        Host.Run(0.2f);
        var player = Host.Find("Player").transform;
        Near(new Vector3(0, 1, 0.8f), player.position);
        Host.Press(KeyCode.D);
        Host.Run(1);
        Assert.Equal(2f, player.position.z, 3);
        Assert.True(player.position.x > 1);
        // TurnLeft arrives as a message rather than a key. Heading +x, the snake must hold x = 4,
        // the next centre, and then head +z, which is left in Unity's left-handed axes.
        Host.Find("MobileSteering").SendMessage("TurnLeft");
        Host.Run(1);
        Assert.Equal(4f, player.position.x, 3);
        Assert.True(player.position.z > 3);
    }

    /// <summary>
    /// Within 0.4 s the zone sets inverted, and D must then steer the snake the way A would. The
    /// test checks this as x ending below 5.
    /// </summary>
    [Fact]
    public void InsideAnInvertControlsZoneTheKeysSwap()
    {
        World.NewGame();
        var player = World.Place(6, 2.5f);
        Host.Run(0.4f);
        Assert.True(World.Get<PlayerControls>("Player").inverted);
        Host.Press(KeyCode.D);
        Host.Run(0.5f);
        Assert.True(player.position.x < 5);
    }

    /// <summary>
    /// The start tile is worth 10: within 0.1 s both the score and ScoreText read 10, and Points00
    /// shows +10 with its forward pointing from the camera to the text.
    /// </summary>
    [Fact]
    public void EnteringATileScoresItsPointsOnceAndShowsItsFadingText()
    {
        var gameMan = World.NewGame();
        Host.Run(0.1f);
        Assert.Equal(10, gameMan.score);
        Assert.Equal("10", World.Get<Text>("ScoreText").text);
        Assert.True(Host.Find("Points00").activeSelf);
        Assert.Equal("+10", World.Get<TextMesh>("Points00").text);
        var text = Host.Find("Points00").transform;
        Near((text.position - Host.Find("Camera").transform.position).normalized, text.forward);
        // A second hit on the same tile must add nothing. By 3.6 s the text has faded and Points00
        // is inactive.
        World.Get<CubeTile1>("Tile00").CheckCubeHitAndUpdateScore();
        Assert.Equal(10, gameMan.score);
        Host.Run(3.5f);
        Assert.False(Host.Find("Points00").activeSelf);
    }

    /// <summary>
    /// With 100 points, holding LeftControl for a second halves timeScale, shows the effect and
    /// costs about 10 points; 88 to 92 leaves room for frame timing. Releasing the key restores 1
    /// after one frame. At 31 points, half a second of drain at that rate would drop the score
    /// below 30. By then timeScale must be back to 1 while the key is still held.
    /// </summary>
    [Fact]
    public void SlowdownSlowsTimeAndDrainsPointsUntilReleasedOrUnderThirty()
    {
        var gameMan = World.NewGame();
        World.Place(20, 0);
        gameMan.score = 100;
        Host.Press(KeyCode.LeftControl);
        Host.Run(1);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Host.Find("SlowdownEffect").activeSelf);
        Assert.InRange(gameMan.score, 88, 92);
        Host.Release(KeyCode.LeftControl);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Host.Find("SlowdownEffect").activeSelf);
        gameMan.score = 31;
        Host.Press(KeyCode.LeftControl);
        Host.Run(0.5f);
        Assert.Equal(1f, Time.timeScale);
        Host.Release(KeyCode.LeftControl);
        Host.Frame();
    }

    /// <summary>
    /// At the door's spot, deathState stays 0 while the key is still in the level. After the key is
    /// taken at Place(4, 0.5), the door sets deathState 1, opens NextLevelMenu and stops movement.
    /// TimeText must not change over the next 1.5 s, and Y then loads build index 2.
    /// </summary>
    [Fact]
    public void KeyUnlocksTheDoorWhichEndsTheLevelAndYesLoadsTheNext()
    {
        World.NewGame();
        var ui = World.Get<UIManager>("UIManager");
        World.Place(6, 5);
        Host.Run(1.5f);
        Assert.Equal(0, ui.deathState);
        World.Place(4, 0.5f);
        Host.Run(0.5f);
        Assert.Null(Host.Find("Key"));
        World.Place(6, 5);
        Host.Run(1);
        Assert.Equal(1, ui.deathState);
        Assert.True(Host.Find("NextLevelMenu").activeSelf);
        Assert.False(World.Get<PlayerControls>("Player").PlayerCanMove);
        string time = World.Get<Text>("TimeText").text;
        Host.Run(1.5f);
        Assert.Equal(time, World.Get<Text>("TimeText").text);
        World.Tap(KeyCode.Y);
        Host.Run(0.2f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Y with no menu open must not reload, so the same GameManager is still found. After
    /// ExitDoorHit with 500 points, N returns to build index 1, and the GameMan found there has
    /// less than 500.
    /// </summary>
    [Fact]
    public void MenuKeysFollowTheDeathState()
    {
        var gameMan = World.NewGame();
        World.Tap(KeyCode.Y);
        Host.Run(0.2f);
        Assert.Same(gameMan, World.Get<GameManager>("GameMan"));
        gameMan.score = 500;
        gameMan.ExitDoorHit();
        World.Tap(KeyCode.N);
        Host.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(World.Get<GameManager>("GameMan").score < 500);
    }

    /// <summary>
    /// Within 0.9 s the score reaches 60 and Regen has turned past 45 degrees about y. Regen is
    /// still present then but gone by 2 s. ExtraLife has been taken by then, and lives are 4.
    /// </summary>
    [Fact]
    public void RegenerateGivesPointsAndVanishesASecondLaterAndExtraLifeAddsALife()
    {
        var gameMan = World.NewGame();
        var regen = Host.Find("Regen");
        Host.Run(0.9f);
        Assert.Equal(60, gameMan.score);
        Assert.True(regen.transform.eulerAngles.y > 45);
        Assert.NotNull(Host.Find("Regen"));
        Host.Run(1.1f);
        Assert.Null(Host.Find("Regen"));
        Assert.Null(Host.Find("ExtraLife"));
        Assert.Equal(4, gameMan.lives);
    }

    /// <summary>
    /// Running 2.8 s without steering ends in a death. With lives left, this gives deathState 2 and
    /// DeathMenu, and lives still read 5. Y builds a new GameManager that keeps the 5.
    /// </summary>
    [Fact]
    public void DeathWithLivesLeftOffersARestartThatKeepsTheLives()
    {
        var gameMan = World.NewGame();
        gameMan.lives = 5;
        Host.Run(2.8f);
        Assert.True(gameMan.deathHasOccurred);
        Assert.Equal(2, World.Get<UIManager>("UIManager").deathState);
        Assert.True(Host.Find("DeathMenu").activeSelf);
        Assert.Equal(5, gameMan.lives);
        World.Tap(KeyCode.Y);
        Host.Run(0.2f);
        Assert.NotSame(gameMan, World.Get<GameManager>("GameMan"));
        Assert.Equal(5, World.Get<GameManager>("GameMan").lives);
    }

    /// <summary>
    /// On the last life, PlayerDeath goes straight to deathState 3, copies 70 into FinalScore and
    /// starts CountDown at 10. After 5 s it reads 5, and by 11.5 s a new GameManager exists with 3
    /// lives.
    /// </summary>
    [Fact]
    public void DeathOnTheLastLifeCountsDownOnTheGameOverMenuThenRestartsTheGame()
    {
        var gameMan = World.NewGame();
        gameMan.lives = 1;
        gameMan.score = 70;
        gameMan.PlayerDeath();
        Assert.Equal(3, World.Get<UIManager>("UIManager").deathState);
        Assert.Equal("70", World.Get<Text>("FinalScore").text);
        Assert.Equal("10", World.Get<Text>("CountDown").text);
        Host.Run(5);
        Assert.Equal("5", World.Get<Text>("CountDown").text);
        Host.Run(6.5f);
        Assert.NotSame(gameMan, World.Get<GameManager>("GameMan"));
        Assert.Equal(3, World.Get<GameManager>("GameMan").lives);
    }

    /// <summary>
    /// With a one-second level time, the 0.7 s left at 0.3 s shows as 1. By 1.1 s time has run out,
    /// and the death takes the deathState 2 path because lives remain.
    /// </summary>
    [Fact]
    public void TimerShowsTheTimeLeftAndKillsWhenItRunsOut()
    {
        var gameMan = World.NewGame();
        World.Get<LevelTimer>("LevelTimer").thisLevelsTime = 1;
        var text = World.Get<Text>("TimeText");
        Host.Run(0.3f);
        Assert.Equal("1", text.text);
        Assert.False(gameMan.deathHasOccurred);
        Host.Run(0.8f);
        Assert.True(gameMan.deathHasOccurred);
        Assert.Equal(2, World.Get<UIManager>("UIManager").deathState);
    }

    /// <summary>
    /// Tile positions are recorded before the snake is put on the plate. Movement stays off during
    /// the turn, which must be done within 1.5 s.
    /// </summary>
    [Fact]
    public void RotationPlateTurnsTheLevelAboutTheWorldAxisThroughThePlayersTile()
    {
        World.NewGame();
        var tiles = UnityEngine.Object.FindObjectsOfType<CubeTile1>().Select(t => t.transform).ToArray();
        var before = tiles.Select(t => t.position).ToArray();
        var player = World.Place(7, 2, 90);
        var controls = World.Get<PlayerControls>("Player");
        Host.Run(0.5f);
        Assert.False(controls.PlayerCanMove);
        Host.Run(1);
        var pivot = new Vector3(10, 0, 2);
        for (int i = 0; i < tiles.Length; i++)
        {
            // Each tile must end at its old position turned 90 degrees about world x through the
            // pivot. For example, a tile at (0, 0, 0) would be offset (-10, 0, -2) from the pivot;
            // that offset turns to (-10, 2, 0), so the tile would land at (0, 2, 2).
            Near(pivot + Quaternion.AngleAxis(90, Vector3.right) * (before[i] - pivot), tiles[i].position);
        }
        Assert.True(controls.PlayerCanMove);
        Vector3 at = player.position;
        Host.Run(0.2f);
        Near(at + new Vector3(0.8f, 0, 0), player.position);
    }

    /// <summary>
    /// Within 0.3 s of being placed on the tip plate, the snake's up vector must be +z and its z
    /// must be 7.
    /// </summary>
    [Fact]
    public void TipPlateTipsTheSnakeOntoItsTilesNextFace()
    {
        World.NewGame();
        var player = World.Place(2, 4);
        Host.Run(0.3f);
        Near(new Vector3(0, 0, 1), player.up);
        Assert.Equal(7f, player.position.z, 3);
    }

    /// <summary>
    /// After one frame the volume is scaled (6, 1, 6), the active level's size in tiles.
    /// </summary>
    [Fact]
    public void LevelMechanicsTakesTheActiveLevelsPlaceAndSizeInTiles()
    {
        World.NewGame();
        Host.Frame();
        var volume = Host.Find("LevelMechanics").transform;
        Near(new Vector3(6, 1, 6), volume.localScale);
        var level = World.Get<Level>("Level");
        var mechanics = World.Get<LevelMechanics>("LevelMechanics");
        mechanics.enabled = false;
        mechanics.enabled = true;
        level.transform.position = new Vector3(1, 2, 3);
        // No frame runs between moving the level and this check, so the volume must follow the
        // level to (1, 2, 3) during the ActiveLevel assignment itself.
        Game.ActiveLevel = level;
        Near(new Vector3(1, 2, 3), volume.position);
    }

    /// <summary>
    /// The scene loads at the end of a frame, so each message needs one Host.Frame before its
    /// check. ChangeLevels with 2 loads index 2, and resetGame returns to index 1.
    /// </summary>
    [Fact]
    public void LevelChangerLoadsASceneAndResetGameRestartsThroughGameMan()
    {
        World.NewGame();
        Host.Find("LvlChanger").SendMessage("ChangeLevels", 2);
        Host.Frame();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Host.Find("LvlChanger").SendMessage("resetGame");
        Host.Frame();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// The new temporary StreamingAssets folder is empty, so the board falls back to five AAA
    /// entries with score 0. The JSON written next maps ranks 1 to 5 to name and score pairs, and
    /// after the reload the board must hold them in rank order.
    /// </summary>
    [Fact]
    public void LeaderboardLoadsFiveEntriesFromItsFileOrFiveDefaults()
    {
        string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(data, "StreamingAssets"));
        Application.dataPath = data;
        World.Load(1);
        Host.Frame();
        var board = World.Get<LeaderBoard>("LeaderBoard").LB;
        Assert.Equal(5, board.Count(s => s.name == "AAA" && s.score == 0));
        File.WriteAllText(Path.Combine(data, "StreamingAssets", "leaderboard.json"), "{\"1\": [\"ANN\", 50], \"2\": [\"BO\", 40], \"3\": [\"CY\", 30], \"4\": [\"DI\", 20], \"5\": [\"ED\", 10]}");
        World.Load(1);
        Host.Frame();
        board = World.Get<LeaderBoard>("LeaderBoard").LB;
        Assert.Equal(new[] { "ANN", "BO", "CY", "DI", "ED" }, board.Select(s => s.name));
        Assert.Equal(new[] { 50, 40, 30, 20, 10 }, board.Select(s => s.score));
        Directory.Delete(data, true);
    }

    /// <summary>
    /// Quitting is seen through Application.quitting. The handler is detached before the assert, so
    /// it is removed even when the check fails.
    /// </summary>
    [Fact]
    public void NoOnADeathMenuQuits()
    {
        var gameMan = World.NewGame();
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        gameMan.PlayerDeath();
        World.Tap(KeyCode.N);
        Host.Run(0.2f);
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    /// <summary>
    /// Image derives from MonoBehaviour, so both of those checks match, while Text does not.
    /// Calling the method on a null Component works because it is an extension method; it must give
    /// false there, not throw.
    /// </summary>
    [Fact]
    public void IsSameOrSubclassOfMatchesTheComponentsTypeAndItsBases()
    {
        var image = new GameObject("Probe").AddComponent<Image>();
        Assert.True(image.IsSameOrSubclassOf<Image>());
        Assert.True(image.IsSameOrSubclassOf<MonoBehaviour>());
        Assert.False(image.IsSameOrSubclassOf<Text>());
        Assert.False(((Component)null).IsSameOrSubclassOf<Image>());
    }
}
