using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing a player does, through the example's scenes, then the rules those rest on.
/// </summary>
public class Tests
{
    /// <summary>
    /// Pad 2's right bumper, on the same "joystick N button 5" pattern that the last test uses for
    /// pad 3.
    /// </summary>
    private const string RIGHT_BUMPER_2 = "joystick 2 button 5";

    public Tests()
    {
        // Runs before every test, so a test that calls SetPads again overrides these two pads.
        Scenes.Register();
        Host.SetPads("Pad 1", "Pad 2");
    }

    /// <summary>
    /// LoadScene only records the pending index, so the one step is what actually builds the scene
    /// before Player1 is looked up.
    /// </summary>
    private static GameObject Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Play.Step();
        return GameObject.Find("Player1");
    }

    /// <summary>
    /// Each tagged bird is reduced to its Rigidbody, so tests can check velocities and count birds
    /// by length.
    /// </summary>
    private static Rigidbody[] Birds(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Select(b => b.GetComponent<Rigidbody>()).ToArray();
    }

    /// <summary>
    /// Only pad 1's right stick is set. Tilts above three quarters turn the player, and positive Y
    /// faces -Z.
    /// </summary>
    private static void Aim(float x, float y)
    {
        Host.SetAxis("RightStickX1", x);
        Host.SetAxis("RightStickY1", y);
    }

    /// <summary>
    /// Reads the text of the object named "Score" plus the player number, for example Score1 for
    /// player 1.
    /// </summary>
    private static string Score(int player)
    {
        return GameObject.Find("Score" + player).GetComponent<TextMeshProUGUI>().text;
    }

    [Fact]
    public void ReleaseThrowsAlongTheHeadingWithForceByHold()
    {
        Animator anim = Load(1).GetComponent<Animator>();
        Aim(1f, 0f);
        Host.Press(Play.RIGHT_BUMPER_1);
        // Holding for 0.3 s gives the 58 along X checked after release; a shorter hold in a later
        // test yields 41.2.
        Play.Run(0.3f);
        Assert.True(anim.GetBool("Throw"));

        Host.Release(Play.RIGHT_BUMPER_1);
        Play.Step();
        Assert.False(anim.GetBool("Throw"));
        Assert.Equal("(58.0, 0.0, 0.0)", Birds("p1Ball").Single().velocity.ToString());
        Assert.Contains(("SFX/ThrowPigeon", 0.7f), Host.Heard);
    }

    [Fact]
    public void ThrowRules_LongHoldThrowsItself_Cooldown_EmptyPoolStillAnimates()
    {
        Animator anim = Load(1).GetComponent<Animator>();
        Host.Press(Play.RIGHT_BUMPER_1);
        // 0.52 s of holding throws with no release, so releasing later must not throw a second
        // bird.
        Play.Run(0.52f);
        Assert.Single(Birds("p1Ball"));
        Play.Run(0.2f);
        Host.Release(Play.RIGHT_BUMPER_1);
        Play.Step();
        Assert.Single(Birds("p1Ball"));

        // Nine more throws make ten birds out, which empties player 1's supply for the checks that
        // follow.
        for (int i = 0; i < 9; i++)
        {
            Play.Run(0.3f);
            Play.Throw(0.02f);
        }
        Assert.Equal(10, Birds("p1Ball").Length);
        Play.Run(0.3f);
        Host.Press(Play.RIGHT_BUMPER_1);
        Play.Run(0.1f);
        Assert.True(anim.GetBool("Throw"));
        Host.Release(Play.RIGHT_BUMPER_1);
        Play.Step();
        Assert.False(anim.GetBool("Throw"));
        // Pressing again right after the release stays in cooldown, so the animation flag stays
        // false for 0.2 s.
        Host.Press(Play.RIGHT_BUMPER_1);
        Play.Run(0.2f);
        Assert.False(anim.GetBool("Throw"));
        Assert.Equal(10, Birds("p1Ball").Length);
    }

    [Fact]
    public void RightStickTurnsThePlayer()
    {
        GameObject player = Load(1);
        Aim(-1f, 1f);
        Play.Step();
        // Stick (-1, 1) faces down both X and -Z. Each component is about 0.707, which prints as
        // 0.7.
        Assert.Equal("(-0.7, 0.0, -0.7)", player.transform.forward.ToString());
    }

    [Fact]
    public void AimRule_TiltOfThreeQuartersOrLessKeepsTheHeading()
    {
        GameObject player = Load(1);
        // A tilt of 0.75 and a tilt of about 0.707 for (0.5, 0.5) both stay at or under the limit,
        // so the starting heading (0, 0, 1) is kept. The 0.8 tilt is above it and turns the
        // player.
        Aim(0.75f, 0f);
        Play.Step();
        Aim(0.5f, 0.5f);
        Play.Step();
        Assert.Equal("(0.0, 0.0, 1.0)", player.transform.forward.ToString());
        Aim(0f, 0.8f);
        Play.Step();
        Assert.Equal("(0.0, 0.0, -1.0)", player.transform.forward.ToString());
    }

    [Fact]
    public void LeftBumperPullsBackOwnBirdsOnly()
    {
        Load(1);
        Play.Throw(0.3f);
        Host.Press(RIGHT_BUMPER_2);
        Play.Step();
        Host.Release(RIGHT_BUMPER_2);
        Play.Step();
        Host.Press(Play.LEFT_BUMPER_1);
        Play.Step();

        Rigidbody own = Birds("p1Ball").Single();
        // The pulled bird's Z speed must be non-negative and must drop as the bird gets further
        // along Z.
        Assert.InRange(own.velocity.z, 0f, 58f - own.transform.position.z + 1f);
        // Player 2's bird keeps its throw velocity, because player 1's recall pulls only player
        // 1's birds.
        Assert.Equal("(0.0, 0.0, 41.2)", Birds("p2Ball").Single().velocity.ToString());
        Assert.Contains(Host.Heard, h => h.clip.StartsWith("sfx/RecallPigeon_") && h.volume == 1f);
    }

    [Fact]
    public void RecallRules_OncePerThreeQuartersOfASecond_OneSoundAtATime()
    {
        Load(1);
        Play.Throw(0.3f);
        Host.Press(Play.LEFT_BUMPER_1);
        Play.Step();
        Rigidbody bird = Birds("p1Ball").Single();
        string pulled = bird.velocity.ToString();
        // At 0.45 s only the first recall sound exists. By 0.7 s a second has played, yet the
        // velocity is unchanged until after 0.75 s.
        Play.Run(0.45f);
        Assert.Single(Host.Heard, h => h.clip.StartsWith("sfx/"));
        Play.Run(0.25f);
        Assert.Equal(pulled, bird.velocity.ToString());
        Assert.Equal(2, Host.Heard.Count(h => h.clip.StartsWith("sfx/")));
        Play.Run(0.1f);
        Assert.NotEqual(pulled, bird.velocity.ToString());
    }

    [Fact]
    public void OwnReturningBirdIsCaughtAndFreeAgain()
    {
        Load(1);
        Play.Throw(0.3f);
        Rigidbody bird = Birds("p1Ball").Single();
        Host.Press(Play.LEFT_BUMPER_1);
        // 3.5 s of holding recall lets the bird return and be caught. It is then no longer found
        // by tag, its velocity is zeroed, and it counts as available.
        Play.Run(3.5f);

        Assert.Empty(Birds("p1Ball"));
        Assert.Equal(Vector3.zero, bird.velocity);
        Assert.True(bird.GetComponentInParent<BallMove>().IsAvailable());
    }

    [Fact]
    public void OwnBirdsNeitherKnockOutNorAreCaughtByOthers()
    {
        GameObject player = Load(1);
        Play.Throw(0.02f);
        GameObject bird = GameObject.FindGameObjectsWithTag("p1Ball").Single();

        // Collision and trigger messages are sent directly, to check that neither player 1 nor
        // player 2 reacts to player 1's bird.
        player.SendMessage("OnCollisionEnter", new Collision(bird));
        GameObject.Find("Player2").SendMessage("OnTriggerEnter", bird.GetComponent<Collider>());
        Assert.True(player.activeSelf);
        Assert.True(bird.activeInHierarchy);
        Assert.Equal("0", Score(1));
    }

    [Fact]
    public void AnotherPlayersBirdKnocksOutAndScoresForTheThrower()
    {
        Load(1);
        Aim(1f, 0f);
        Play.Throw(0.3f);
        // Aimed along +X, the bird reaches Player2 within 0.5 s and removes it, and the thrower's
        // score goes up by one.
        Play.Run(0.5f);

        Assert.Null(GameObject.Find("Player2"));
        Assert.Contains(("SFX/hitWithPigeon", 0.7f), Host.Heard);
        Assert.Equal("1", Score(1));
    }

    [Fact]
    public void PlayersWithoutAPadAreRemovedAndCountedOut()
    {
        Host.SetPads("Pad 1");
        GameObject player = Load(1);
        Assert.Null(GameObject.Find("Player2"));
        Assert.Null(GameObject.Find("Panel4"));
        Assert.NotNull(GameObject.Find("Panel1"));

        // With only one player left, the round ends and a fresh Player1 appears within 1.6 s.
        Play.Run(1.6f);
        Assert.NotSame(player, GameObject.Find("Player1"));
    }

    [Fact]
    public void NextArenaKeepsTheScoresAndTheFirstSingletons()
    {
        GameObject player = Load(1);
        SFXSingleton sfx = SFXSingleton.instance;
        reloadSFXSingleton reload = reloadSFXSingleton.instance;
        Aim(1f, 0f);
        Play.Throw(0.3f);
        Play.Run(1.5f);
        // At 1.5 s after the knockout the arena is still the same; by 2.1 s a new one is loaded.
        Assert.Same(player, GameObject.Find("Player1"));
        Play.Run(0.6f);

        Assert.NotSame(player, GameObject.Find("Player1"));
        Assert.Equal("1", Score(1));
        Assert.Same(sfx, SFXSingleton.instance);
        Assert.Same(reload, reloadSFXSingleton.instance);
        // Two "audio" objects show that the first singletons survived the load and no duplicates
        // were kept.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("audio").Length);
    }

    [Fact]
    public void NextArenaIsAlwaysBetweenTheFirstAndTheSecondToLastIndex()
    {
        Host.SetPads("Pad 1");
        Load(1);
        HashSet<int> arenas = new HashSet<int>();
        for (int round = 0; round < 20; round++)
        {
            // Each round ends by itself with one pad. The 20 recorded scene indices must cover 1
            // and 2 and nothing else.
            Play.Run(1.6f);
            arenas.Add(Host.Scene);
        }
        Assert.Equal(new HashSet<int> { 1, 2 }, arenas);
    }

    [Fact]
    public void AWinnerSeesTheEndScreenThenTheMenuWithScoresReset()
    {
        Load(1);
        Aim(1f, 0f);
        // The round count is capped at 20 so that the loop ends even if no win screen appears.
        for (int round = 0; round < 20 && !GameObject.Find("Player 1 wins"); round++)
        {
            Play.Run(1.5f);
            Play.Throw(0.3f);
            Play.Run(0.5f);
        }
        Assert.True(GameObject.Find("End").GetComponent<Canvas>().enabled);
        Assert.Null(GameObject.Find("Player 2 wins"));
        Assert.Equal("10", Score(1));
        // The end screen still holds at 3.5 s, and the menu, scene 0, is reached by 4.0 s.
        Play.Run(3.5f);
        Assert.NotEqual(0, Host.Scene);
        Play.Run(0.5f);
        Assert.Equal(0, Host.Scene);

        Load(1);
        // Loading an arena after the menu shows the score reset from 10 to 0.
        Assert.Equal("0", Score(1));
    }

    [Fact]
    public void RagdollIsPulledHorizontallyToWhereThePlayerWillBe()
    {
        Load(1).GetComponent<Rigidbody>().velocity = new Vector3(20f, 0f, 0f);
        // The ragdoll is lifted 3 above the plane, yet its checked velocity has zero Y, so only
        // horizontal motion is applied.
        GameObject.Find("Ragdoll1").transform.position = new Vector3(-10f, 3f, 0f);
        Play.Step();

        Assert.Equal("(2.0, 0.0, 0.0)", GameObject.Find("Ragdoll1").GetComponent<Rigidbody>().velocity.ToString());
    }

    [Fact]
    public void PropsPlayImpactsAndBirdsBounceOffWallsButPlayersDoNot()
    {
        GameObject player = Load(1);
        // A diagonal tilt of about 1 exceeds the limit. The throw should strike a prop, played at
        // 0.33, and bounce off a wall, played at 1.5.
        Aim(0.7071f, 0.7071f);
        Play.Throw(0.3f);
        Play.Run(0.6f);
        Assert.Contains(Host.Heard, h => h.clip.StartsWith("SFX/Hitting Garbage/") && h.volume == 0.33f);
        Assert.Contains(Host.Heard, h => h.clip.StartsWith("SFX/Pigeon Bouncing/") && h.volume == 1.5f);

        int heard = Host.Heard.Count;
        player.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("Wall")));
        // A player hitting the wall adds no sound, which is why the count is unchanged.
        Assert.Equal(heard, Host.Heard.Count);
    }

    [Fact]
    public void RightFaceButtonClosesTheSubmenuAndSelectsTheButton()
    {
        Load(0);
        GameObject.Find("Home").SetActive(false);
        Scenes.Submenu.SetActive(true);
        Play.Tap("joystick 2 button 1");

        Assert.False(Scenes.Submenu.activeSelf);
        Assert.NotNull(GameObject.Find("Home"));
        // Pad 2's button 1 closes the submenu, restores Home and moves the selection to Options.
        Assert.Same(GameObject.Find("Options"), GameObject.Find("EventSystem").GetComponent<EventSystem>().currentSelectedGameObject);
    }

    [Fact]
    public void GlowShowsOnHoverAndSelection()
    {
        Load(0);
        GameObject play = GameObject.Find("Play");
        UIGlow button = play.GetComponent<UIGlow>();
        Image glow = play.transform.GetChild(0).GetComponent<Image>();
        EventSystem events = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        Assert.False(glow.enabled);
        button.OnPointerEnter(new PointerEventData());
        Assert.True(glow.enabled);
        button.OnPointerExit(new PointerEventData());
        Assert.False(glow.enabled);
        events.SetSelectedGameObject(play);
        Assert.True(glow.enabled);
        events.SetSelectedGameObject(GameObject.Find("Options"));
        Assert.False(glow.enabled);

        button.OnPointerEnter(new PointerEventData());
        GameObject.Find("Home").SetActive(false);
        Scenes.Submenu.SetActive(true);
        // The glow was turned on by hover just before, yet closing the submenu turns it off.
        Play.Tap("joystick 1 button 1");
        Assert.False(glow.enabled);
    }

    [Fact]
    public void MenuToyThrowsBirdsThatBounce()
    {
        Load(0);
        // The first tap of "e" alone must not spawn a bird.
        Play.Tap("e");
        Assert.Empty(GameObject.FindGameObjectsWithTag("bird"));
        Play.Run(0.5f);
        Play.Tap("e");
        Host.Press(Play.RIGHT_BUMPER_1);
        Play.Step();
        Vector3 spot = GameObject.FindGameObjectsWithTag("bird").Single().transform.position;
        // The thrown bird must start within 40 units of the origin in the XY plane.
        Assert.InRange(new Vector3(spot.x, spot.y, 0f).magnitude, 0f, 40f);
        Assert.Contains(("SFX/ThrowPigeon", 1f), Host.Heard);
        Play.Run(0.1f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("bird").Length);

        Play.Run(1f);
        Assert.Contains(("SFX/Rico & Whiz By Single 06", 0.5f), Host.Heard);
    }

    [Fact]
    public void PoolHandsOutAFreeBirdThenNullOnceAllAreOut()
    {
        ObjectPool pool = new GameObject("Pool").AddComponent<ObjectPool>();
        // The pool gets one frame before use, ahead of CreatePool.
        Host.Frame();
        int index = pool.CreatePool("RedBird", 2);
        BallMove first = (BallMove)pool.GetObject(index);
        first.Fire(Vector3.zero, Vector3.zero);
        BallMove second = (BallMove)pool.GetObject(index);
        Assert.NotSame(first, second);
        second.Fire(Vector3.zero, Vector3.zero);
        // Both birds are fired, so the pool has nothing free and returns null.
        Assert.Null(pool.GetObject(index));

        first.gameObject.SetActive(false);
        // Deactivating a fired bird makes the pool hand that same bird out again.
        Assert.Same(first, pool.GetObject(index));
    }

    [Fact]
    public void PadZeroAnswersForAnyPad()
    {
        Host.Press("joystick 3 button 5");

        // Pad 0 reads any pad, while pad 1 must not see pad 3's bumper.
        Assert.True(JoyInput.RightBumper(0));
        Assert.True(JoyInput.RightBumper(3));
        Assert.False(JoyInput.RightBumper(1));
        Assert.False(JoyInput.LeftBumper(0));
    }
}
