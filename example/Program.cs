// Plays the engine's part for the scripts, on the stand-in in stubs/UnityEngine: makes each scene's
// objects with the values a scene would hold, gives a player's input and runs frames of 1/60 s.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Stub physics treats every collider as a box centred on the position with the scale as its
    /// size, so a floor at y 0 with height 1 has its top at 0.5.
    /// </summary>
    static GameObject Box(string name, float x, float y, float z, Vector3 size, bool trigger = false)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y, z);
        box.transform.localScale = size;
        box.AddComponent<BoxCollider>().isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Each AddComponent returns the new component, so .gameObject walks back to the same object
    /// for the next one.
    /// </summary>
    static GameObject Hud() => new GameObject("HUD").AddComponent<TextMesh>().gameObject.AddComponent<HudBehaviour>().gameObject;

    static void Splash()
    {
        // The RectTransform goes on first and takes the place of the object's plain Transform.
        var splash = new GameObject("Splash").AddComponent<RectTransform>().gameObject.AddComponent<SplashBehaviour>();
        splash.SplashLimit = 2;
        splash.ScalingFactor = 100;
    }

    // The camera is the player; with no gyroscope it looks around by drag, and runs along -z.
    static void Level1()
    {
        var player = new GameObject("Player");
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Camera>();
        player.AddComponent<sc_Player>().JumpHeight = 5;
        player.AddComponent<GyroCam>().GyroButtonGO = new GameObject("GyroButton");
        // The floor spans z 10 to -310 with its top at 0.5, so the player at z 0 stands on it; the
        // hazard spans z 9.5 to 10.5, at the floor's +z end.
        Box("Floor", 0, 0, -150, new Vector3(40, 1, 320)).AddComponent<PlatformBehaviour>().IsFriendly = true;
        Box("Hazard", 0, 1, 10, new Vector3(10, 1, 1)).AddComponent<PlatformBehaviour>();
        var hud = Hud();
        for (int i = 1; i <= 3; i++)
        {
            // Pickups sit at z -8, -16 and -24.
            var pickup = Box("Pickup", 0, 1, -8 * i, new Vector3(1, 1, 1), true);
            pickup.AddComponent<PickupBehaviour>().GameInfo = hud;
            pickup.AddComponent<RotateAroundAxis>()._Speed = 90;
        }
        // LevelNumber counts build indices, as the portal test shows, so 2 is Level2 in Main's
        // list.
        Box("Portal", 0, 1, -160, new Vector3(40, 4, 1), true).AddComponent<PortalBehaviour>().LevelNumber = 2;
        var billboard = new GameObject("Billboard").AddComponent<sc_Billboard>();
        billboard.IdleMaterial = new Material { name = "Idle" };
        billboard.HighlightedMaterial = new Material { name = "Lit" };
        billboard.BillboardParts = Enumerable.Range(0, 3).Select(i => new GameObject("Light" + i).AddComponent<Renderer>().gameObject).ToArray();
        var elephant = new GameObject("Elephant");
        elephant.AddComponent<Renderer>().sharedMaterial = new Material();
        elephant.AddComponent<RotatingBehaviour>();
        elephant.AddComponent<HueShifter>();
        new GameObject("ElephantSpawner").AddComponent<sc_ElephantSpwaner>().Elephant = elephant;
        new GameObject("FPS").AddComponent<sc_FPSDisplay>();
    }

    static void Level2()
    {
        var player = Box("Player", 0, 1, 0, new Vector3(1, 1, 1));
        player.AddComponent<Rigidbody>();
        player.AddComponent<sc_AlternativePlayer>().JumpHeight = 5;
        Box("Floor", 0, 0, 100, new Vector3(10, 1, 220));
        Hud();
    }

    static void Main()
    {
        Screen.width = 1280;
        Screen.height = 720;
        // List order sets the build indices: Splash 0, Level1 1, Level2 2.
        foreach (var (name, build) in new (string, Action)[] { ("Splash", Splash), ("Level1", Level1), ("Level2", Level2) })
            Engine.scenes.Add((name, () => { Console.WriteLine($"-- scene {name} loaded"); build(); }));
        // This only marks the scene pending; it is built at the end of the first frame and its
        // scripts wake in the second.
        SceneManager.LoadScene(0);
        for (int frame = 1; frame <= 600; frame++)
        {
            // A click starts each level, Space jumps, and a held drag turns the view a little.
            Input.mouseDown = frame == 150 || frame == 420;
            // The engine clears pressed keys after each frame, so Space counts for frame 235
            // alone.
            if (frame == 235) Input.keysDown.Add(KeyCode.Space);
            Input.mouseHeld = frame > 200 && frame < 230;
            // The mouse sits at x 40 through frames 201 to 229 and at 0 otherwise.
            Input.mousePosition = new Vector3(Input.mouseHeld ? 40 : 0, 0, 0);
            Engine.Frame(1 / 60f);
            if (frame % 60 == 0)
            {
                var hud = Engine.objects.Select(o => o.GetComponent<TextMesh>()).FirstOrDefault(t => t != null);
                var p = Engine.objects.FirstOrDefault(o => o.name == "Player")?.transform.position;
                // With no label drawn, the default tuple's null text prints as nothing.
                Console.WriteLine($"{frame / 60}s {SceneManager.GetActiveScene().name} | {hud?.text.Replace("\n", ", ")} | player at "
                    + (p is Vector3 v ? $"{v.x:0.0}, {v.y:0.0}, {v.z:0.0}" : "-") + $" | {Engine.labels.FirstOrDefault().text}");
            }
        }
    }
}
