// The example: it does the editor's part for the game on the engine stand-in in stubs/ (the build list,
// each scene's objects with the values the Inspector would hold, the keys held), then plays the game
// from typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // LoadScene only records the index; this one frame makes the menu's objects at its end, so
        // Print can list them before their Awake and Start run on the next frame.
        Build();
        SceneManager.LoadScene(0);
        Run(Time.deltaTime);
        Print();
        // The loop ends when input runs out or a script calls Application.Quit, which sets
        // Application.quit.
        for (string line; !Application.quit && (line = Console.ReadLine()) != null; )
        {
            // The added space means words[1] always exists: "attack" splits to ["attack", ""] and
            // "wait 2" to ["wait", "2", ""].
            var words = (line.Trim() + " ").Split(' ');
            // Parsed with the invariant culture, so "0.5" reads the same on any machine. A
            // negative time counts as not timed and falls through to the help text.
            var timed = float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds) && seconds >= 0;
            var menu = Object.FindObjectOfType<MainMenu>();
            // DeclaredOnly keeps inherited members such as GetComponent out, so only methods
            // declared on MainMenu itself can be clicked. An unknown name gives null.
            var button = typeof(MainMenu).GetMethod(words[1].Trim(), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            var player = Object.FindObjectOfType<Player>();
            if (timed && (words[0] == "right" || words[0] == "left"))
            {
                Hold(words[0] == "right" ? 1 : -1, seconds);
            }
            else if (timed && words[0] == "wait")
            {
                Run(seconds);
            }
            else if (words[0] == "attack")
            {
                // Engine.Frame clears pressed at its end, so GetKeyDown sees Space during exactly
                // this one frame.
                Input.pressed.Add(KeyCode.Space);
                Run(Time.deltaTime);
            }
            else if (words[0] == "click" && menu != null && button != null)
            {
                // Invoked with no arguments, so only a parameterless method can be clicked.
                button.Invoke(menu, null);
                Run(Time.deltaTime);
            }
            else if (words[0] == "gizmos" && player != null)
            {
                player.gameObject.SendMessage("OnDrawGizmosSelected");
            }
            else
            {
                Console.WriteLine("commands: right S, left S, wait S, attack, click NAME, gizmos");
                continue;
            }
            Print();
        }
    }

    // Runs the game for about this many seconds, one frame at a time.
    public static void Run(float seconds)
    {
        // Rounds to whole frames of 0.02 s: 1 second is 50 frames, and anything under half a
        // frame, such as 0.009, runs none.
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--)
        {
            Engine.Frame();
        }
    }

    // Holds the Horizontal axis that way for this many seconds, then lets it go for one frame.
    public static void Hold(float axis, float seconds)
    {
        Input.axes["Horizontal"] = axis;
        Run(seconds);
        // Setting the axis back to 0 and running one more frame lets the scripts see the release;
        // the tests rely on it to find the player still after Hold.
        Input.axes["Horizontal"] = 0;
        Run(Time.deltaTime);
    }

    static void Print()
    {
        // Only root objects are listed, so children such as AttackPoint are left out. Prefabs and
        // destroyed objects are never found.
        var roots = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == null);
        Console.WriteLine($"[{SceneManager.GetActiveScene().name} {Time.time:0.00}s] {string.Join(" ", roots.Select(t => t.gameObject.name + t.position))}");
        var player = Object.FindObjectOfType<Player>();
        if (player != null)
        {
            Console.WriteLine($"player: lives {player.lives}, speed {player.movementSpeed}, attack range {player.attackRange}, facing {(player.transform.localScale.x > 0 ? "right" : "left")}");
        }
    }

    // The build list, as the build settings hold it.
    public static void Build()
    {
        // Clearing first lets Build run again, as each test does, without adding the scenes twice.
        // The list positions 0 to 4 are the build indices that LoadScene takes.
        SceneManager.scenes.Clear();
        SceneManager.scenes.AddRange(new (string, Action)[]
        {
            ("Menu", () => { Make<MainMenu>("Menu"); Make<MusicPlayer>("Music"); }),
            ("Intro", Intro),
            ("Level", Level),
            ("Ending", () => { Make<Ending>("Ending"); Loader(); MakePlayer(); }),
            ("Creditos", () => { Make<End>("End"); Loader(); MakePlayer(); Make<MainMenu>("Menu"); }),
        });
    }

    static void Intro()
    {
        var fade = Make<FadeController>("Slideshow");
        fade._image = fade.gameObject.AddComponent<Image>();
        fade.images.Add(new Sprite { name = "Slide1" });
        fade.images.Add(new Sprite { name = "Slide2" });
        // Maps the FadeFade state's hash to nextImage, so Animator.Play on that state sends
        // nextImage to the slideshow object a second later.
        fade.gameObject.AddComponent<Animator>().events[Animator.StringToHash("FadeFade")] = "nextImage";
    }

    static void Level()
    {
        var blood = MakePlayer().blood;
        Loader();
        Make<CinemachineVirtualCamera>("Camera").gameObject.AddComponent<Animator>();
        var ui = Make<UIManager>("UI");
        (ui.heart1, ui.heart2, ui.heart3) = (new GameObject("Heart1"), new GameObject("Heart2"), new GameObject("Heart3"));
        // The speed pickup is a prefab kept out of the scene, and both enemies share it as the
        // thing they leave behind.
        var drop = MakePickUp(Engine.Prefab("PickUpSpeed"), 2);
        MakeEnemy("Enemy", 10, false, blood, drop);
        MakeEnemy("Boss", 50, true, blood, drop);
        MakePickUp(Make<Transform>("PickUp1", 20).gameObject, 1);
        MakePickUp(Make<Transform>("PickUp3", 16).gameObject, 3);
        // Each zone is found by its tag. Its collider keeps the default 0.5 radius, so with the
        // player's 0.4 the two touch within 0.9 units.
        foreach (var (tag, x) in new[] { ("Decoration", 24f), ("Random", 28f), ("Evento", 32f), ("Evento2", 38f), ("End", 64f) })
        {
            Make<Collider2D>(tag, x).gameObject.tag = tag;
        }
    }

    static Player MakePlayer()
    {
        var player = Make<Player>("Player");
        var body = player.gameObject;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        body.AddComponent<Collider2D>().radius = 0.4f;
        player.lives = 3;
        player.movementSpeed = 40;
        // Bit 8 matches the layer 8 that MakeEnemy gives enemies, since OverlapCircleAll keeps
        // only colliders whose layer bit is set in the mask.
        player.enemyLayer = 1 << 8;
        player.blood = Engine.Prefab("Blood");
        // A child's position is scaled by its parent's localScale, so when the player's x scale
        // turns to -1 the attack point moves to 0.8 on the other side.
        player.attackPoint = Child(body, "AttackPoint", 0.8f, 0);
        // These names must match the private fields exactly, or GetField gives null and SetValue
        // throws.
        Set(player, "emojiPos", Child(body, "EmojiPos", 0, 1.5f));
        Set(player, "recuerdoPos", Child(body, "RecuerdoPos", -2, 2));
        Set(player, "recuerdo", Engine.Prefab("Recuerdo"));
        Set(player, "emoji", Engine.Prefab("Emoji"));
        Set(player, "emoji2", Engine.Prefab("Emoji2"));
        Set(player, "bus", Engine.Prefab("Bus").AddComponent<Car>().gameObject);
        Set(player, "carro", Engine.Prefab("Carro").AddComponent<Car>().gameObject);
        return player;
    }

    static void Loader()
    {
        var loader = Make<LevelLoaderScript>("LevelLoader");
        loader.transition = loader.gameObject.AddComponent<Animator>();
    }

    static void MakeEnemy(string name, float x, bool boss, GameObject blood, GameObject drop)
    {
        var enemy = Make<Enemy>(name, x);
        enemy.gameObject.tag = "Enemy";
        enemy.gameObject.layer = 8;
        enemy.gameObject.AddComponent<Collider2D>().radius = 0.4f;
        (enemy.isBoss, enemy.health, enemy.speed, enemy.blood) = (boss, boss ? 3 : 2, 1, blood);
        Set(enemy, "pickUp", drop);
    }

    static GameObject MakePickUp(GameObject item, int id)
    {
        item.tag = "PickUp";
        item.AddComponent<Collider2D>();
        Set(item.AddComponent<PickUp>(), "id", id);
        return item;
    }

    static T Make<T>(string name, float x = 0) where T : Component, new()
    {
        var item = new GameObject(name);
        item.transform.position = new Vector3(x, 0);
        // Every new GameObject already holds a Transform, so Make<Transform> returns that one
        // instead of adding a second.
        return item.GetComponent<T>() ?? item.AddComponent<T>();
    }

    static Transform Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.localPosition = new Vector3(x, y);
        return child;
    }

    // Sets a private [SerializeField] field, as the Inspector does.
    static void Set(object script, string field, object value)
    {
        // Only fields declared on the script's own type are found; a private field of a base class
        // gives null here.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
