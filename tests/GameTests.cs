using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;
using static UnityEngine.Object;

// The jobs of shared/jobs.md, played in the example's own scenes on the engine stand-in.
public class GameTests
{
    static Player Load(int scene)
    {
        Build();
        UnityEngine.Random.InitState(1);
        SceneManager.LoadScene(scene);
        Run(0.04f);
        return FindObjectOfType<Player>();
    }

    /// <summary>
    /// Picks the first live component of type T whose object has that name, in the order the
    /// objects were made.
    /// </summary>
    static T Find<T>(string name) => FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(c => (c as Component).gameObject.name == name);

    static bool Present(string name) => FindObjectsOfType(typeof(GameObject)).Any(o => o.name == name);

    static int Scene() => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Puts the player on the target and runs one frame, in which Physics2D.Step sees the new
    /// overlap and sends OnTriggerEnter2D to both.
    /// </summary>
    static void Touch(Player player, string name)
    {
        player.transform.position = Find<Transform>(name).position;
        Run(0.02f);
    }

    /// <summary>
    /// Space counts as pressed during this one frame only.
    /// </summary>
    static void Press()
    {
        Input.pressed.Add(KeyCode.Space);
        Run(0.02f);
    }

    [Fact]
    public void WalkEasesTowardSpeedAndTurns()
    {
        var player = Load(2);
        Input.axes["Horizontal"] = 1;
        Run(0.5f);
        Assert.InRange(player.GetComponent<Rigidbody2D>().velocity.x, 7.9f, 8.1f);
        Assert.False(player.GetComponent<Animator>().bools["Still"]);
        var x = player.transform.position.x;
        // Hold ends with a frame at axis 0, and that frame is what lets Still turn true.
        Hold(-1, 0.5f);
        Assert.True(player.transform.position.x < x);
        Assert.Equal(-1, player.transform.localScale.x);
        Assert.True(player.GetComponent<Animator>().bools["Still"]);
    }

    [Fact]
    public void AttackHitsOncePerCooldownNotWhileWalkingAndTwoHitsKill()
    {
        var player = Load(2);
        var enemy = Find<Enemy>("Enemy");
        enemy.speed = 0;
        Input.axes["Horizontal"] = 1;
        Run(0.2f);
        // The axis is still held at 1, so this press must trigger no attack.
        Press();
        Assert.Empty(player.GetComponent<Animator>().triggers);
        Hold(0, 0.2f);
        // The attack point sits 0.8 ahead of a player facing right, so the enemy ends up 0.5 from
        // it.
        enemy.transform.position = player.transform.position + new Vector3(1.3f, 0);
        Press();
        Assert.Contains("Attack", player.GetComponent<Animator>().triggers);
        // The next press comes 46 frames after the hit and is refused; the one after, 52 frames
        // after the hit, lands and removes the 2-health enemy.
        Run(0.9f);
        Press();
        Assert.Equal(1, enemy.health);
        Run(0.1f);
        Press();
        Assert.False(Present("Enemy") || Present("PickUpSpeed(Clone)"));
    }

    [Fact]
    public void BossBleedsDiesAndLeavesItsPickUpBelow()
    {
        Load(2);
        var boss = Find<Enemy>("Boss");
        var at = boss.transform.position;
        // Three hits use up the boss's health of 3, and the next frame applies the destroy.
        boss.TakeDamage();
        boss.TakeDamage();
        boss.TakeDamage();
        Run(0.02f);
        Assert.Equal(at, Find<Transform>("Blood(Clone)").position);
        Assert.False(Present("Boss"));
        // The drop appears half a unit below where the boss stood, and the blood appears exactly
        // there.
        Assert.Equal(at - new Vector3(0, 0.5f), Find<Transform>("PickUpSpeed(Clone)").position);
        Run(3);
        Assert.False(Present("Blood(Clone)"));
    }

    // Each step is the enemy's speed in the way it faces (a roll to the right walks toward larger x),
    // or none; rolls change it only on whole seconds.
    [Fact]
    public void EnemyWandersEitherWayFacingItOrStands()
    {
        Load(2);
        var enemy = Find<Enemy>("Enemy");
        var seen = new int[3];
        // 1000 frames is 20 seconds; at 50 frames a second, frame % 50 == 0 marks each whole
        // second.
        for (int frame = 0, last = 0; frame < 1000; frame++)
        {
            var x = enemy.transform.position.x;
            Run(0.02f);
            int step = (int)Math.Round((enemy.transform.position.x - x) / 0.02f);
            // With speed 1 a step is -1, 0 or 1. A y turn of 0 makes rotation * Vector3.left give
            // x -1, and a turn of 180 gives 1.
            Assert.True(step == 0 || step == (enemy.transform.rotation * Vector3.left).x);
            Assert.True(step == last || frame % 50 == 0);
            seen[step + 1]++;
            last = step;
        }
        // seen counts steps -1, 0 and 1 at indices 0 to 2, so having no zero count means every
        // kind came up.
        Assert.DoesNotContain(0, seen);
    }

    [Fact]
    public void EnemyCostsALifeAndAHeartAndABossAllOfThem()
    {
        var player = Load(2);
        var ui = FindObjectOfType<UIManager>();
        Touch(player, "Enemy");
        Run(0.02f);
        Assert.Equal(2, player.lives);
        Assert.False(Present("Enemy"));
        Assert.True(Present("Blood(Clone)"));
        Assert.False(ui.heart1.activeSelf);
        Assert.True(ui.heart2.activeSelf);
        player.lives = 3;
        Touch(player, "Boss");
        Run(0.02f);
        Assert.Equal(0, player.lives);
        Assert.False(Present("Boss") || ui.heart3.activeSelf);
    }

    [Fact]
    public void NoLivesRestartsTheLevel()
    {
        var player = Load(2);
        player.lives = 0;
        // After 0.9 s the loader's Start trigger has fired but the old player still stands. After
        // 0.2 s more, scene 2 is made afresh, with a new player of 3 lives and its hearts shown.
        Run(0.9f);
        Assert.Contains("Start", FindObjectOfType<LevelLoaderScript>().transition.triggers);
        Assert.Same(player, FindObjectOfType<Player>());
        Run(0.2f);
        Assert.Equal(2, Scene());
        Assert.Equal(3, FindObjectOfType<Player>().lives);
        Assert.True(FindObjectOfType<UIManager>().heart1.activeSelf);
    }

    // The pickup touched is the one used, though the other was made first.
    [Fact]
    public void PickUpsRaiseRangeResizeTheCameraAndSpeedUp()
    {
        var player = Load(2);
        // PickUp3 has id 3, which raises attackRange to 1.5; PickUp1 has id 1, which triggers
        // Resize on the camera.
        Touch(player, "PickUp3");
        Assert.Equal(1.5f, player.attackRange);
        Assert.False(Present("PickUp3"));
        Assert.True(Present("PickUp1"));
        Touch(player, "PickUp1");
        Assert.Contains("Resize", Find<Animator>("Camera").triggers);
        Assert.False(Present("PickUp1"));
        Find<Enemy>("Boss").health = 1;
        Find<Enemy>("Boss").TakeDamage();
        Run(0.04f);
        // The copy keeps id 2 from the prefab, and touching it takes movementSpeed from 40 to 20.
        Touch(player, "PickUpSpeed(Clone)");
        Assert.Equal(20, player.movementSpeed);
        Assert.False(Present("PickUpSpeed(Clone)"));
    }

    [Fact]
    public void PickUpWithOtherIdStays()
    {
        var player = Load(2);
        // Id 4 is none of 1 to 3, so the pickup stays and the camera gets no trigger.
        typeof(PickUp).GetField("id", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Find<PickUp>("PickUp1"), 4);
        Touch(player, "PickUp1");
        Assert.True(Present("PickUp1"));
        Assert.Empty(Find<Animator>("Camera").triggers);
    }

    [Fact]
    public void MemoriesShowOnceForSevenSeconds()
    {
        var player = Load(2);
        Touch(player, "Decoration");
        Assert.Equal(Find<Transform>("RecuerdoPos").position, Find<Transform>("Recuerdo(Clone)").position);
        Assert.Equal(Find<Transform>("EmojiPos").position, Find<Transform>("Emoji(Clone)").position);
        Touch(player, "Random");
        Assert.True(Present("Emoji2(Clone)"));
        Assert.False(Present("Decoration") || Present("Random"));
        Run(7);
        Assert.False(Present("Recuerdo(Clone)") || Present("Emoji(Clone)") || Present("Emoji2(Clone)"));
    }

    [Fact]
    public void StreetEventsBringBusAndCar()
    {
        var player = Load(2);
        Touch(player, "Evento");
        Assert.Equal(new Vector3(24.8f, -0.8f), Find<Transform>("Bus(Clone)").position);
        // Five seconds on, the bus copy is gone; Evento2 then makes a car at the player's place
        // and a bus again.
        Run(5);
        Assert.False(Present("Bus(Clone)"));
        Touch(player, "Evento2");
        Assert.Equal(player.transform.position, Find<Transform>("Carro(Clone)").position);
        Assert.True(Present("Bus(Clone)"));
        Run(1);
        Assert.Equal(player.transform.position.x + 5, Find<Transform>("Carro(Clone)").position.x, 3);
    }

    [Fact]
    public void LevelEndLoadsTheNextScene()
    {
        var player = Load(2);
        Touch(player, "End");
        Assert.Contains("Start", FindObjectOfType<LevelLoaderScript>().transition.triggers);
        Run(1);
        Assert.Equal(3, Scene());
    }

    [Fact]
    public void EndingLeadsToCreditsAndBackToTheMenu()
    {
        Load(3);
        // Ending and Creditos each move on within 2.6 s: Ending to 4, then Creditos to the menu at
        // 0.
        Run(2.6f);
        Assert.Equal(4, Scene());
        Run(2.6f);
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void SlideshowShowsEachImageThenLoadsTheNextScene()
    {
        Load(1);
        var image = FindObjectOfType<Image>();
        Assert.Equal("Slide1", image.sprite.name);
        // By 4.9 s the animator is in FadeFade, whose event sends nextImage a second after Play,
        // and by 5.1 s Slide2 shows.
        Run(4.9f);
        Assert.Equal(Animator.StringToHash("FadeFade"), image.GetComponent<Animator>().state);
        Run(0.2f);
        Assert.Equal("Slide2", image.sprite.name);
        Run(5);
        Assert.Equal(2, Scene());
    }

    [Fact]
    public void MenuButtonsLoadPlayCreditsBackAndQuit()
    {
        Load(0);
        FindObjectOfType<MainMenu>().PlayGame();
        Run(0.02f);
        Assert.Equal(1, Scene());
        Load(0);
        FindObjectOfType<MainMenu>().Credits();
        Run(0.04f);
        Assert.Equal("Creditos", SceneManager.GetActiveScene().name);
        FindObjectOfType<MainMenu>().Back();
        Run(0.02f);
        Assert.Equal(0, Scene());
        FindObjectOfType<MainMenu>().QuitGame();
        Assert.True(Application.quit);
    }

    [Fact]
    public void MusicLivesOnThroughSceneLoads()
    {
        Load(0);
        var music = FindObjectOfType<MusicPlayer>();
        Load(1);
        Assert.Same(music, FindObjectOfType<MusicPlayer>());
        // Loading the menu again leaves only one MusicPlayer, even though the menu makes a new one
        // on each load.
        Load(0);
        Assert.Single(FindObjectsOfType(typeof(MusicPlayer)));
    }

    [Fact]
    public void GizmoShowsTheAttackRange()
    {
        var player = Load(2);
        var (shown, output) = (new StringWriter(), Console.Out);
        Console.SetOut(shown);
        player.gameObject.SendMessage("OnDrawGizmosSelected");
        Console.SetOut(output);
        Assert.Equal($"Gizmo: red wire sphere at {player.attackPoint.position} radius 0.5", shown.ToString().Trim());
    }
}
