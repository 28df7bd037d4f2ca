/*
 * Builds small levels from the game's scripts on the stub engine and runs frames of 1/60 s with
 * scripted clicks and key presses, checking the splash, both players' running and jumping,
 * pickups, hazards and portals. Play registers scenes and runs one frame so that the first scene
 * is built at that frame's end, and its scripts wake on the next frame. Objects made directly in a
 * test instead wake on their first frame. Clicks and key presses set here last one frame, because
 * the engine clears them after each frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunnerTests : EngineTest
{
    static void Play(params (string, Action)[] scenes)
    {
        Engine.scenes.AddRange(scenes);
        SceneManager.LoadScene(0);
        Run(1);
    }

    static BoxCollider Platform(bool friendly, float z, float length)
    {
        var platform = Make<PlatformBehaviour>("Platform");
        platform.IsFriendly = friendly;
        // A friendly platform is the floor, with its top at 0.5; an unfriendly one sits at y 1,
        // where a runner standing on the floor meets it.
        platform.transform.position = new Vector3(0, friendly ? 0 : 1, z);
        platform.transform.localScale = new Vector3(10, 1, length);
        return platform.gameObject.AddComponent<BoxCollider>();
    }

    static BoxCollider Trigger<T>(float z) where T : Component
    {
        var trigger = Make<T>(typeof(T).Name).gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.transform.position = new Vector3(0, 1, z);
        return trigger;
    }

    // The camera is the player, standing on a long floor.
    static sc_Player Runner()
    {
        Platform(true, 0, 1000);
        var runner = Make<sc_Player>("Main Camera");
        runner.gameObject.AddComponent<Camera>();
        runner.transform.position = new Vector3(0, 1, 0);
        runner.JumpHeight = 5;
        return runner;
    }

    static void AssertRunsAndJumps(Transform runner)
    {
        // Without a click the runner stays at z 0; the click is cleared after one frame.
        Run(10);
        Assert.Equal(0f, runner.position.z);
        Input.mouseDown = true;
        Run(1);
        float Step()
        {
            float z = runner.position.z;
            Run(1);
            return runner.position.z - z;
        }
        // After 48 more frames a step is expected to be longer than the first, so the run speeds
        // up.
        float first = Step();
        Run(48);
        Input.keysDown.Add(KeyCode.Space);
        Assert.True(Step() > first);
        Assert.Equal(1f, runner.position.y, 3);
        Input.keysDown.Add(KeyCode.Space);
        Run(10);
        Assert.True(runner.position.y > 1.5f);
        // Landing puts y at the floor's 0 plus half of each height, (1 + 1) / 2, which is 1.
        Run(100);
        Assert.Equal(1f, runner.position.y, 3);
    }

    [Fact]
    public void SplashGrowsThenHandsOverToTheFirstLevel()
    {
        Play(("Splash", () =>
        {
            var splash = new GameObject("Splash").AddComponent<RectTransform>().gameObject.AddComponent<SplashBehaviour>();
            splash.SplashLimit = 1;
            splash.ScalingFactor = 60;
        }), ("Level1", () => { }));
        Run(30);
        var size = Engine.objects[0].GetComponent<RectTransform>().sizeDelta;
        // Rounding to three places absorbs the drift from summing 1/60 thirty times.
        Assert.Equal((30f, 30f), ((float)Math.Round(size.x, 3), (float)Math.Round(size.y, 3)));
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        // Thirty-one more frames take the run past the one-second SplashLimit, and the splash is
        // expected to hand over to the second scene.
        Run(31);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PlayerRunsJumpsAndRestarts()
    {
        Play(("Level1", () => Runner()));
        var runner = Camera.main.GetComponent<sc_Player>();
        AssertRunsAndJumps(runner.transform);
        float speed = runner.GetSpeed(), z = runner.transform.position.z;
        Run(1);
        Assert.Equal(speed, runner.transform.position.z - z, 3);
        // After Reset and one frame the old camera is gone and a camera stands again at z 0, so
        // the level was built anew.
        runner.Reset();
        Run(1);
        Assert.DoesNotContain(runner.gameObject, Engine.objects);
        Assert.Equal(0f, Camera.main.transform.position.z);
    }

    [Fact]
    public void AlternativePlayerRunsAndJumps()
    {
        Platform(true, 0, 1000);
        var runner = Make<sc_AlternativePlayer>("Player");
        runner.gameObject.AddComponent<Rigidbody>();
        runner.gameObject.AddComponent<BoxCollider>();
        runner.transform.position = new Vector3(0, 1, 0);
        runner.JumpHeight = 5;
        AssertRunsAndJumps(runner.transform);
    }

    [Fact]
    public void PickupScoresOnTheHudAndGoes()
    {
        Runner();
        var hud = Make<TextMesh>("HUD");
        hud.gameObject.AddComponent<HudBehaviour>();
        var pickup = Trigger<PickupBehaviour>(5).GetComponent<PickupBehaviour>();
        pickup.GameInfo = hud.gameObject;
        Input.mouseDown = true;
        Run(30);
        Assert.DoesNotContain(pickup.gameObject, Engine.objects);
        Assert.EndsWith("Points: 1", hud.text);
    }

    [Fact]
    public void HazardRestartsTheLevelWhileAFriendlyPlatformCarries()
    {
        BoxCollider hazard = null;
        Play(("Level1", () =>
        {
            Runner();
            hazard = Platform(false, 15, 1);
        }));
        var runner = Camera.main.transform;
        Input.mouseDown = true;
        // The hazard spans z 14.5 to 15.5, so after 20 frames the runner is past z 5 but still
        // carried by the floor at y 1.
        Run(20);
        Assert.True(hazard.isTrigger);
        Assert.Equal(1f, runner.position.y, 3);
        Assert.True(runner.position.z > 5);
        Run(20);
        Assert.DoesNotContain(runner.gameObject, Engine.objects);
        Assert.Equal(0f, Camera.main.transform.position.z);
    }

    [Fact]
    public void PortalLoadsItsLevel()
    {
        Play(("Level1", () =>
        {
            Runner();
            // LevelNumber 2 is build index 2, the third scene, so Level3 is expected, not Level2.
            Trigger<PortalBehaviour>(5).GetComponent<PortalBehaviour>().LevelNumber = 2;
        }), ("Level2", () => { }), ("Level3", () => { }));
        Input.mouseDown = true;
        Run(30);
        Assert.Equal("Level3", SceneManager.GetActiveScene().name);
    }
}
