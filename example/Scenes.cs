/*
 * Builds the game's content without an editor: Register resets the host, registers 24 audio clips
 * and the bird prefabs as assets, then adds four scene builders whose order sets their build
 * index. Each builder runs when its scene loads and creates new objects with Make and Body,
 * attaches the game's scripts and fills their private fields through Set. The arenas lay out four
 * players with ragdolls, score texts, hidden end screens, three props and four walls; the menu
 * wires the thrower and the submenu.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The build's data, which Unity's editor would hold: the assets that the scripts load and the four
/// scenes (0 the menu, 1 and 2 the arenas, 3 a blank last scene), each built with its fields set
/// before anything wakes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Prefab names and asset paths; entry i belongs to player i + 1, whose FireBall gets it as
    /// m_Path.
    /// </summary>
    public static readonly string[] BIRDS = { "RedBird", "BlueBird", "GreenBird", "YellowBird" };
    /// <summary>
    /// Start spots of players 1 to 4 and their ragdolls, all inside the walls at distance 20.
    /// </summary>
    public static readonly Vector3[] SPOTS = { new Vector3(-10f, 0f, 0f), new Vector3(10f, 0f, 0f), new Vector3(0f, 0f, 15f), new Vector3(0f, 0f, -15f) };

    /// <summary>The menu's submenu, which starts inactive and so cannot be found by name.</summary>
    public static GameObject Submenu;

    /// <summary>Starts the engine afresh and registers the assets and the scenes.</summary>
    public static void Register()
    {
        // Must come first, since it clears the assets and scenes that the rest registers.
        Host.Reset();
        // The asset table ignores case, so "sfx/RecallPigeon_1" and "SFX/RecallPigeon_1" name the
        // same asset.
        IEnumerable<string> clips = new[] { "SFX/ThrowPigeon", "SFX/hitWithPigeon", "SFX/Rico & Whiz By Single 06" }
            .Concat(Numbered("SFX/Hitting Garbage/Metal & Wood Impact {0:00}", 4))
            .Concat(Numbered("SFX/Hitting Garbage/Metal Crash {0:00}", 3))
            .Concat(Numbered("SFX/Hitting Garbage/Glass Break {0:00}", 5))
            .Concat(Numbered("SFX/Pigeon Bouncing/Rico & Whiz By Single {0:00}", 6))
            .Concat(Numbered("sfx/RecallPigeon_{0}", 3));
        // Each clip lasts 22050 / 44100 = 0.5 s, so an AudioSource reports isPlaying for half a
        // second after playing one.
        foreach (string clip in clips)
        {
            // Blank half-second clips.
            Host.AddAsset(clip, AudioClip.Create(clip, 22050, 1, 44100, false));
        }
        for (int i = 0; i < BIRDS.Length; i++)
        {
            GameObject bird = Make(BIRDS[i]);
            bird.AddComponent<BallMove>();
            // The child "Pigeon" holds the body, collider and the tag p1Ball to p4Ball that Play's
            // contacts search for.
            GameObject body = Body(Make("Pigeon", bird, default, "p" + (i + 1) + "Ball"));
            body.AddComponent<projectile>();
            body.AddComponent<environmentSounds>();
            // Registered only once the whole tree is built: AddAsset takes the root and its
            // children out of the world, so the prefab never wakes and tag searches miss it.
            Host.AddAsset(BIRDS[i], bird);
        }
        GameObject menuBird = Body(Make("MenuBird", null, default, "bird"));
        menuBird.AddComponent<wallCollideSoundMenu>();
        Host.AddAsset("MenuBird", menuBird);

        // Each lambda runs on every load of its scene, so a reload builds new objects.
        Host.AddScene(() => Menu(menuBird));
        Host.AddScene(() => Arena(1f));
        Host.AddScene(() => Arena(-1f));
        Host.AddScene(() => { });
    }

    /// <summary>
    /// One-based: with "{0:00}" and 3 it gives 01, 02 and 03; a count of 0 gives none.
    /// </summary>
    private static IEnumerable<string> Numbered(string format, int count)
    {
        return Enumerable.Range(1, count).Select(i => string.Format(format, i));
    }

    private static void Menu(GameObject menuBird)
    {
        Singletons();
        EventSystem events = Make("EventSystem").AddComponent<EventSystem>();
        GameObject home = Make("Home");
        Button("Play", home);
        GameObject options = Button("Options", home);
        Submenu = Make("Submenu");
        Button("Volume", Submenu);
        MenuBack back = Set(Submenu.AddComponent<MenuBack>(), "m_SelectOnBack", options);
        // Set returns its target, so MenuBack's three fields are set by nesting calls.
        Set(Set(back, "m_Event", events), "m_Home", home);
        // Deactivated only once its children and fields are set; Submenu keeps it reachable, since
        // Find cannot see it now.
        Submenu.SetActive(false);

        shootPigeonMainMenu toy = Make("Thrower").AddComponent<shootPigeonMainMenu>();
        toy.shootForce = 2000f;
        toy.projectile = menuBird;
        // A bird reaches this wall once its z passes 30: at z = 31 the dot with the wall's forward
        // is -1.
        Wall(new Vector3(0f, 0f, 30f), new Vector3(0f, 0f, 1f));
    }

    private static GameObject Button(string name, GameObject menu)
    {
        GameObject button = Make(name, menu);
        button.AddComponent<UIGlow>();
        // Glow must be the button's first child, because Play reads GetChild(0) for its Image.
        Make("Glow", button).AddComponent<Image>();
        return button;
    }

    /// <summary>An arena; side mirrors the props across the x axis.</summary>
    private static void Arena(float side)
    {
        // Made first: the host wakes objects in s_World order, which is creation order, so this
        // Awake sets ObjectPool.instance before later objects wake.
        Make("ObjectPool").AddComponent<ObjectPool>();
        Singletons();
        TextMeshProUGUI[] texts = Enumerable.Range(1, 4).Select(i => Make("Score" + i, Make("Panel" + i)).AddComponent<TextMeshProUGUI>()).ToArray();
        Canvas end = Make("End").AddComponent<Canvas>();
        end.enabled = false;
        ScoreManager score = Set(Set(Make("ScoreManager").AddComponent<ScoreManager>(), "m_ScoreText", texts), "m_EndCanvas", end);
        for (int i = 1; i <= 4; i++)
        {
            TextMeshProUGUI screen = Make("Player " + i + " wins", end.gameObject).AddComponent<TextMeshProUGUI>();
            // Inactive from the start, so Find sees a screen only once it is shown.
            screen.gameObject.SetActive(false);
            Set(score, "m_EndScreen" + i, screen);

            GameObject player = Body(Make("Player" + i, null, SPOTS[i - 1], "player" + i));
            Set(player.AddComponent<PlayerDie>(), "playerNumber", i);
            Set(player.AddComponent<reload>(), "playerNumber", i);
            player.AddComponent<playerRotate>().playerNum = (ushort)i;
            player.AddComponent<playerSounds>().playerNum = (ushort)i;
            player.AddComponent<environmentSounds>();
            player.AddComponent<Animator>();
            player.AddComponent<PlayerAnimation>();
            FireBall fire = Set(player.AddComponent<FireBall>(), "m_Path", BIRDS[i - 1]);
            fire.playerNum = i;
            // Untagged, so contacts never involve the ragdoll.
            GameObject ragdoll = Body(Make("Ragdoll" + i, null, SPOTS[i - 1]));
            Set(ragdoll.AddComponent<RagdollFollow>(), "m_Other", player.GetComponent<Rigidbody>());
        }
        // With side 1 the box is at (0, 0, -10) and with -1 at (0, 0, 10); the can and dumpster
        // flip z the same way. Props have no Rigidbody, so they never move.
        Make("Box", null, new Vector3(0f, 0f, -10f * side), "box").AddComponent<Collider>();
        Make("GarbageCan", null, new Vector3(-10f, 0f, 10f * side), "garbageCan").AddComponent<Collider>();
        Make("Dumpster", null, new Vector3(10f, 0f, -10f * side), "dumpster").AddComponent<Collider>();
        foreach (Vector3 facing in new[] { new Vector3(1f, 0f, 0f), new Vector3(-1f, 0f, 0f), new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, -1f) })
        {
            // Walls at (±20, 0, 0) and (0, 0, ±20), each facing out of the play area.
            Wall(facing * 20f, facing);
        }
    }

    /// <summary>The effect players, each with its AudioSource, tagged so a test can count them.</summary>
    private static void Singletons()
    {
        // Called by both the menu and the arenas, so every scene load makes a new pair.
        Make("SFX", null, default, "audio").AddComponent<SFXSingleton>().gameObject.AddComponent<AudioSource>();
        Make("ReloadSFX", null, default, "audio").AddComponent<reloadSFXSingleton>().gameObject.AddComponent<AudioSource>();
    }

    /// <summary>A wall whose forward points out of the play area.</summary>
    private static void Wall(Vector3 at, Vector3 facing)
    {
        Make("Wall", null, at, "wall").AddComponent<Collider>().transform.forward = facing;
    }

    private static GameObject Make(string name, GameObject parent = null, Vector3 at = default, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        // SetParent keeps the world position and the next line sets the world position, so at is
        // always in world space: a child made at default sits at the origin, not at its parent.
        made.transform.SetParent(parent?.transform);
        made.transform.position = at;
        return made;
    }

    private static GameObject Body(GameObject made)
    {
        made.AddComponent<Rigidbody>();
        made.AddComponent<Collider>();
        return made;
    }

    /// <summary>Sets a serialized field, as a scene file does.</summary>
    private static T Set<T>(T target, string field, object value)
    {
        // These flags find fields declared on the runtime type but not private fields of base
        // types; an unknown name makes GetField return null so SetValue throws, and value must fit
        // the field's type.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }
}
