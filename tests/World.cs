using UnityEngine;
using Valvavan.SnakeGame3d;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class World
{
    static World()
    {
        Scenes.Register();
    }

    public static void Load(int scene)
    {
        Host.Load(scene);
    }

    public static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    // A new game: level 1 with the score and lives it starts with.
    public static GameManager NewGame()
    {
        Load(1);
        Host.Find("GameMan").SendMessage("RestartGame");
        Host.Frame();
        return Get<GameManager>("GameMan");
    }

    public static Transform Place(float x, float z, float yaw = 0)
    {
        var player = Host.Find("Player").transform;
        player.position = new Vector3(x, 1, z);
        player.eulerAngles = new Vector3(0, yaw, 0);
        return player;
    }

    public static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Release(key);
    }
}
