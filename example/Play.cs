/*
 * Runs a scripted session of the game: Main registers the build, loads scenes and presses keys,
 * pad buttons and stick axes through Host, while Run, Throw and Tap turn seconds into fixed
 * frames. Every frame goes through Step: the host's frame, then Contacts, which decides from
 * positions which bird meets which target and sends the touch messages, then Show, which prints
 * new sounds and any watched value that changed. Static sets remember ongoing contact pairs and
 * the last printed value per label, so each event prints once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part while the game runs: frames, the contacts that a physics engine would report,
/// and one printed line for each thing a player would see or hear.
/// </summary>
public static class Play
{
    public const string RIGHT_BUMPER_1 = "joystick 1 button 5";
    public const string LEFT_BUMPER_1 = "joystick 1 button 4";
    private const float REACH = 2.5f;
    private static readonly string[] BIRD_TAGS = { "p1Ball", "p2Ball", "p3Ball", "p4Ball", "bird" };
    private static readonly string[] TARGET_TAGS = { "player1", "player2", "player3", "player4", "box", "garbageCan", "dumpster", "wall" };
    /// <summary>
    /// Pairs in contact as of the last pass; a pair is reported only when it is added, so it must
    /// leave contact before it can be reported again.
    /// </summary>
    private static readonly HashSet<(GameObject, GameObject)> s_Touching = new HashSet<(GameObject, GameObject)>();
    private static readonly Dictionary<string, string> s_Seen = new Dictionary<string, string>();
    private static int s_Heard;

    public static void Main()
    {
        // Must come first: it resets the host, and the scenes it registers take build indexes 0 to
        // 3 in order.
        Scenes.Register();
        Host.SetPads("Pad 1", "Pad 2");
        SceneManager.LoadScene(0);
        Run(0.6f);
        Console.WriteLine("-- the menu toy: E, then the right bumper");
        Tap("e");
        Run(0.5f);
        // Pad 2's right bumper; a query for any pad, "joystick button 5", also matches it, since
        // Input.GetKey accepts any held "joystick N button 5".
        Tap("joystick 2 button 5");
        Run(1f);
        Console.WriteLine("-- the options submenu, then back with the right face button");
        // Find sees only active objects, so the inactive submenu is reached through Scenes.Submenu
        // instead.
        GameObject.Find("Home").SetActive(false);
        Scenes.Submenu.SetActive(true);
        Step();
        Tap("joystick 2 button 1");
        Console.WriteLine("-- play: player 1 throws at the box and recalls the bird");
        SceneManager.LoadScene(1);
        Step();
        // Equal tilt on both axes, with length about 1 (0.7071² × 2 ≈ 1).
        Host.SetAxis("RightStickX1", 0.7071f);
        Host.SetAxis("RightStickY1", 0.7071f);
        Throw(0.3f);
        Host.Press(LEFT_BUMPER_1);
        Run(3.5f);
        Host.Release(LEFT_BUMPER_1);
        Console.WriteLine("-- player 1 aims at player 2, round after round");
        Host.SetAxis("RightStickY1", 0f);
        Host.SetAxis("RightStickX1", 1f);
        // Ends after 20 rounds or once the screen named "Player 1 wins" is active, since Find
        // ignores inactive objects.
        for (int round = 0; round < 20 && !GameObject.Find("Player 1 wins"); round++)
        {
            Throw(0.3f);
            Run(2f);
        }
        Run(4f);
    }

    /// <summary>Holds the right bumper of pad 1 for held seconds, then lets go.</summary>
    public static void Throw(float held)
    {
        Host.Press(RIGHT_BUMPER_1);
        Run(held);
        Host.Release(RIGHT_BUMPER_1);
        Step();
    }

    /// <summary>
    /// Two frames: in the first the press is in Input's keys-down set, so GetKeyDown(KeyCode.E)
    /// matches "e" there only; the second runs with the key up.
    /// </summary>
    public static void Tap(string key)
    {
        Host.Press(key);
        Step();
        Host.Release(key);
        Step();
    }

    public static void Run(float seconds)
    {
        // The frame count is rounded: 0.3 s at 0.02 gives 15 frames, and zero or negative seconds
        // give none.
        for (int i = 0; i < Math.Round(seconds / Host.STEP); i++)
        {
            Step();
        }
    }

    /// <summary>
    /// Contacts run after the frame has moved the bodies, and Show after Contacts, so printed lines
    /// include that frame's touches.
    /// </summary>
    public static void Step()
    {
        Host.Frame();
        Contacts();
        Show();
    }

    /// <summary>
    /// A bird meets a wall once past its face, anything else once within reach while flying toward
    /// it; each contact is reported when it begins.
    /// </summary>
    private static void Contacts()
    {
        foreach (GameObject bird in BIRD_TAGS.SelectMany(GameObject.FindGameObjectsWithTag))
        {
            foreach (GameObject other in TARGET_TAGS.SelectMany(GameObject.FindGameObjectsWithTag))
            {
                Vector3 to = other.transform.position - bird.transform.position;
                // Wall example: a wall at (20, 0, 0) facing (1, 0, 0) and a bird at (21, 0, 0)
                // give a dot of -1, so they touch. Other example: a box at (0, 0, -10) and a bird
                // at (0, 0, -8) moving at (0, 0, -5) give a distance of 2, under 2.5, and a dot of
                // 10.
                bool touching = other.tag == "wall" ? Vector3.Dot(to, other.transform.forward) < 0f
                    : to.magnitude < REACH && Vector3.Dot(bird.GetComponent<Rigidbody>().velocity, to) > 0f;
                if (!touching)
                {
                    s_Touching.Remove((bird, other));
                }
                else if (bird.activeInHierarchy && other.activeInHierarchy && s_Touching.Add((bird, other)))
                {
                    Touch(bird, other);
                }
            }
        }
    }

    /// <summary>A player's catch trigger is met first; a bird that it catches touches nothing more.</summary>
    private static void Touch(GameObject bird, GameObject other)
    {
        other.SendMessage("OnTriggerEnter", bird.GetComponent<Collider>());
        // If the trigger message deactivates the bird, the collision messages are skipped.
        if (bird.activeInHierarchy)
        {
            other.SendMessage("OnCollisionEnter", new Collision(bird));
            bird.SendMessage("OnCollisionEnter", new Collision(other));
        }
    }

    private static void Show()
    {
        for (; s_Heard < Host.Heard.Count; s_Heard++)
        {
            // Time is right-aligned in six characters with two decimals, such as " 12.34s".
            Console.WriteLine($"{Time.time,6:F2}s  sound: {Host.Heard[s_Heard].clip} at {Host.Heard[s_Heard].volume}");
        }
        Say("scene", Host.Scene.ToString());
        Say("menu", string.Join(" ", new[] { "Home", "Submenu" }.Where(m => GameObject.Find(m))));
        // A button glows when its first child's Image is enabled; a missing button counts as not
        // glowing.
        Say("glowing", string.Join(" ", new[] { "Play", "Options", "Volume" }.Where(b => GameObject.Find(b)?.transform.GetChild(0).GetComponent<Image>().enabled == true)));
        Say("players standing", string.Join(" ", Enumerable.Range(1, 4).Where(i => GameObject.Find("Player" + i))));
        Say("player 1 arm", GameObject.Find("Player1")?.GetComponent<Animator>().GetBool("Throw") == true ? "raised" : "down");
        Say("scores", string.Join(" ", Enumerable.Range(1, 4).Select(i => GameObject.Find("Score" + i)?.GetComponent<TextMeshProUGUI>().text ?? "-")));
        Say("birds in the air", BIRD_TAGS.Sum(t => GameObject.FindGameObjectsWithTag(t).Length).ToString());
        Say("end screen", string.Join(" ", Enumerable.Range(1, 4).Select(i => "Player " + i + " wins").Where(s => GameObject.Find(s))));
    }

    private static void Say(string what, string now)
    {
        // A new label gives null and the values are never null, so each label prints on its first
        // Step.
        if (s_Seen.GetValueOrDefault(what) != now)
        {
            s_Seen[what] = now;
            Console.WriteLine($"{Time.time,6:F2}s  {what}: {now}");
        }
    }
}
