// Example program: plays the engine's part for the game's scripts and shows the screen as text.
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

// Start returns the Menu screen; each later input line runs one command and prints the screen it
// leaves.
Console.WriteLine(Start());
for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    Console.WriteLine(Run(line));
}

public partial class Program
{
    /// <summary>
    /// Set by Game and cleared by Menu; Show adds player lines only while it is set.
    /// </summary>
    public static Player player;
    static Buttons buttons;
    /// <summary>
    /// Enemies that have already collided, so Frame reports each obstacle to the player at most
    /// once.
    /// </summary>
    static HashSet<Enemy> hit = [];
    static Dictionary<string, Action> commands = new()
    {
        ["start"] = () => buttons.StartButton(),
        ["tap left"] = () => Tap(0),
        ["tap right"] = () => Tap(Screen.width - 1),
        ["try again"] = () => buttons.TryAgain(),
        ["continue"] = () => Continue(null),
        ["continue finished"] = () => Continue(ShowResult.Finished),
        ["continue skipped"] = () => Continue(ShowResult.Skipped),
        ["continue failed"] = () => Continue(ShowResult.Failed),
    };

    public static string Start()
    {
        // LoadScene only queues the name; its builder runs at the start of the next Engine.Frame,
        // which "wait 0" supplies.
        Engine.scenes = new() { ["Menu"] = Menu, ["Game"] = Game };
        SceneManager.LoadScene("Menu");
        return Run("wait 0");
    }

    public static string Run(string line)
    {
        var seconds = 0f;
        if (commands.TryGetValue(line, out var command))
        {
            command();
        }
        else if (!line.StartsWith("wait ") || !float.TryParse(line[5..], out seconds))
        {
            return "commands: " + string.Join(", ", commands.Keys) + ", wait S";
        }
        // Counts 0 to seconds * 60 inclusive: "wait 2" runs 121 frames, and a command, leaving
        // seconds 0, gets one frame after it.
        for (var i = 0; i <= seconds * 60; i++)
        {
            Frame();
        }
        return Show();
    }

    static void Menu()
    {
        player = null;
        buttons = New("Canvas").AddComponent<Buttons>();
        Label("START");
    }

    static void Game()
    {
        player = New("Player", -1.5f, -3.25f).AddComponent<Player>();
        player.gameObject.AddComponent<AudioSource>();
        // As the player's child it is removed by Destroy on the player and can be reached by the
        // player's Transform.Find.
        New("PlayerModel").transform.parent = player.transform;
        player.musicObject = New("Music").AddComponent<AudioSource>().gameObject;
        player.explosion = New("Explosion").AddComponent<ParticleSystem>();
        buttons = New("Canvas").AddComponent<Buttons>();
        buttons.gameObject.AddComponent<Animator>();
        player.canvas = buttons.transform;
        // Show lists enabled labels in the order they are created here.
        player.scoreText = Label("");
        player.bestScoreText = Label("");
        player.startText = Label("TAP TO START");
        player.adText = buttons.adText = Label("NO AD AVAILABLE");
        player.tryAgainButton = Label("TRY AGAIN").gameObject.AddComponent<Button>();
        player.continueButton = Label("CONTINUE").gameObject.AddComponent<Button>();
        var spawner = New("Spawner").AddComponent<Spawner>();
        player.spawner = spawner.transform;
        spawner.spawnRate = 1;
        spawner.spawn1 = New("Spawn1", -1.5f, 6).transform;
        spawner.spawn2 = New("Spawn2", 1.5f, 6).transform;
        spawner.enemy1 = New("Enemy1");
        spawner.enemy2 = New("Enemy2");
        spawner.enemy1.AddComponent<Enemy>().speed = spawner.enemy2.AddComponent<Enemy>().speed = 5;
        // FindObjectsOfType skips inactive prototypes, so they never run or collide; only active
        // copies count as obstacles.
        spawner.enemy1.SetActive(false);
        spawner.enemy2.SetActive(false);
    }

    static GameObject New(string name, float x = 0, float y = 0)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector2(x, y);
        return gameObject;
    }

    static Text Label(string text)
    {
        var label = New(text).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Tap(int x)
    {
        // The touch lasts a single Frame, so scripts see touchCount 1 in one Update only; "tap
        // right" sends x 1079 of 1080.
        Input.touches = [new Touch { position = new Vector2(x, 0) }];
        Frame();
        Input.touches = [];
    }

    static void Continue(ShowResult? adEnding)
    {
        // null makes IsReady false, so no ad shows; any other value is the ending Show hands to
        // the result callback.
        Advertisement.nextEnding = adEnding;
        buttons.Continue();
    }

    static void Frame()
    {
        Engine.Frame(1 / 60f);
        // A hit needs both gaps under 1: player (-1.5, -3.25) and obstacle (-1.5, -2.5) give 0 and
        // 0.75. hit.Add comes last, so only enemies in range are recorded, and Any stops at the
        // first new one.
        if (FindObjectsOfType<Enemy>().Any(enemy => Math.Abs(enemy.transform.position.x - player.transform.position.x) < 1 &&
            Math.Abs(enemy.transform.position.y - player.transform.position.y) < 1 && hit.Add(enemy)))
        {
            player.SendMessage("OnCollisionEnter2D", new Collision2D());
        }
    }

    static string Show()
    {
        var screen = FindObjectsOfType<Text>().Where(text => text.enabled).Select(text => text.text).Prepend(Engine.sceneName).ToList();
        if (player != null)
        {
            var music = player.musicObject.GetComponent<AudioSource>().enabled ? "on" : "off";
            screen.Add($"player x {player.transform.position.x:0.##}, time scale {Time.timeScale:0.##}, music {music}");
            screen.AddRange(FindObjectsOfType<Enemy>().Select(enemy => $"obstacle {enemy.transform.position.x}, {enemy.transform.position.y:0.##}"));
            // Engine.played is cleared on each scene load, so only this scene's plays appear.
            screen.AddRange(Engine.played.Select(name => name + " played"));
        }
        return string.Join("\n", screen);
    }
}
