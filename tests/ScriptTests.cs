/*
 * Each test builds game scripts on named objects with Make, sets static input, screen or device
 * state, and advances frames with Run (a frame count, then optionally a frame time). The
 * assertions then read back transforms, materials, labels and text. The rotation test takes 30
 * frames to reach 45° at 90°/s, which implies a default frame time of 1/60 s; the later frame
 * counts rely on it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptTests : EngineTest
{
    [Fact]
    public void HueShifterSweepsTheHueBackAndForth()
    {
        var renderer = Make<Renderer>("Elephant");
        renderer.sharedMaterial = new Material();
        renderer.gameObject.AddComponent<HueShifter>();
        // Rounds to three places so hue-to-RGB float error doesn't fail the tuple comparison. Both
        // the main and emission colours must match.
        void AssertHue(float r, float g, float b)
        {
            foreach (var color in new[] { renderer.material.GetColor("_Color"), renderer.material.GetColor("_EmissionColor") })
                Assert.Equal((r, g, b, 1f), ((float)Math.Round(color.r, 3), (float)Math.Round(color.g, 3), (float)Math.Round(color.b, 3), color.a));
        }
        Run(1, 0);
        AssertHue(1, 0, 0);
        // Elapsed 1/3 gives hue 1/3, which is pure green.
        Run(1, 1 / 3f);
        AssertHue(0, 1, 0);
        // Elapsed is now 5/3, past 1 on the way back down, so the hue reflects to 2 − 5/3 = 1/3
        // and is green again.
        Run(1, 4 / 3f);
        AssertHue(0, 1, 0);
    }

    [Fact]
    public void RotateAroundAxisSpinsAboutUpOrForwardOnly()
    {
        var spinners = new[] { "up", "forward", "right" }.Select(axis =>
        {
            var spinner = Make<RotateAroundAxis>("Pickup");
            spinner._Axis = axis;
            spinner._Speed = 90;
            return spinner;
        }).ToArray();
        // 30 frames × 1/60 s × 90°/s = 45°, about up and forward only. The "right" spinner stays
        // at identity.
        Run(30);
        AssertRotation(Quaternion.Euler(0, 45, 0), spinners[0].transform.rotation);
        AssertRotation(Quaternion.Euler(0, 0, 45), spinners[1].transform.rotation);
        AssertRotation(Quaternion.identity, spinners[2].transform.rotation);
    }

    [Fact]
    public void RotatingBehaviourSwingsAsASineOfItsCounter()
    {
        var swing = Make<RotatingBehaviour>("Elephant");
        Run(1, 0.01f);
        // The speed is drawn at random in Start: read it off the first frame, then follow the sine.
        float z = swing.transform.localRotation.eulerAngles.z;
        // The first frame's counter is 0.01, so z = sin(speed × 0.01) × 180 and asin recovers
        // speed. Angles above 180 are wrapped to negative first. This only holds while |speed ×
        // 0.01| ≤ π/2.
        float speed = (float)Math.Asin((z > 180 ? z - 360 : z) / 180) / 0.01f;
        Run(499, 0.01f);
        // After 500 frames of 0.01 s, the counter is 5.
        AssertRotation(Quaternion.Euler(0, 0, Mathf.Sin(speed * 5) * 180), swing.transform.localRotation);
    }

    [Fact]
    public void BillboardLightsOnePartAtATime()
    {
        var billboard = Make<sc_Billboard>("Billboard");
        billboard.IdleMaterial = new Material();
        billboard.HighlightedMaterial = new Material();
        billboard.Delay = 0.5f;
        var parts = Enumerable.Range(0, 3).Select(i => Make<Renderer>("Light" + i)).ToArray();
        billboard.BillboardParts = parts.Select(p => p.gameObject).ToArray();
        // One quarter-second frame, then two per check. Each check is therefore 0.5 s later,
        // matching Delay, so the lit part advances by one. The last check expects part 0 again
        // after part 2.
        Run(1, 0.25f);
        foreach (int lit in new[] { 0, 1, 2, 0 })
        {
            for (int i = 0; i < parts.Length; i++)
                Assert.Same(i == lit ? billboard.HighlightedMaterial : billboard.IdleMaterial, parts[i].material);
            Run(2, 0.25f);
        }
    }

    [Fact]
    public void ElephantSpawnerScattersCopiesWithinRange()
    {
        var elephant = Make<RotatingBehaviour>("Elephant");
        var spawner = Make<sc_ElephantSpwaner>("Spawner");
        spawner.Elephant = elephant.gameObject;
        spawner.SpawnNr = 7;
        spawner.MaxRange = 3;
        Run(1);
        // Only Instantiate copies carry the "(Clone)" suffix, so the template elephant is not
        // counted.
        var copies = Engine.objects.Where(o => o.name == "Elephant(Clone)").ToList();
        Assert.Equal(7, copies.Count);
        Assert.All(copies, copy =>
        {
            Assert.NotNull(copy.GetComponent<RotatingBehaviour>());
            var p = copy.transform.position;
            // Each axis is checked against ±MaxRange separately.
            Assert.All(new[] { p.x, p.y, p.z }, v => Assert.InRange(v, -3, 3));
        });
    }

    [Fact]
    public void FpsDisplayShowsFrameTimeAndRateAtTheTopLeft()
    {
        // Screen size is set before the script is made, so the label geometry is deterministic.
        Screen.width = 800;
        Screen.height = 600;
        Make<sc_FPSDisplay>("FPS");
        Run(1, 1 / 50f);
        var (rect, text, style) = Assert.Single(Engine.labels);
        // A frame time of 1/50 s is 20.0 ms and 50 fps.
        Assert.Equal("20.0 ms (50 fps)", text);
        Assert.Equal((0f, 0f, 12f), (rect.x, rect.y, rect.height));
        Assert.Equal(TextAnchor.UpperLeft, style.alignment);
    }

    [Fact]
    public void GyroCamWithoutGyroscopeHidesTheButtonAndTurnsByDrag()
    {
        var cam = Make<GyroCam>("Camera");
        cam.GyroButtonGO = new GameObject("GyroButton");
        // No gyroscope is set up, so the drag path is used. Mouse-down on the first frame starts
        // the drag from the origin.
        Input.mouseDown = true;
        Run(1);
        Assert.False(cam.GyroButtonGO.activeSelf);
        Input.mouseHeld = true;
        Input.mousePosition = new Vector3(300, 0, 0);
        Run(60);
        // A 300-pixel drag to the right turns the view toward negative x.
        Assert.True(cam.transform.forward.x < -0.3f);
        // Dragging far up turns the view up, and no further than straight up.
        Input.mousePosition = new Vector3(0, 3000, 0);
        Run(300);
        Assert.True(cam.transform.forward.y > 0.999f);
    }

    [Fact]
    public void GyroCamFollowsTheGyroAndBlendsToOtherSources()
    {
        SystemInfo.supportsGyroscope = true;
        var cam = Make<GyroCam>("Camera");
        cam.GyroButtonGO = new GameObject("GyroButton");
        Quaternion GyroView()
        {
            var a = Input.gyro.attitude;
            // Expected camera rotation: the attitude with z and w negated, then tilted 90° about x
            // and turned 180° about y.
            return Quaternion.Euler(0, 180, 0) * Quaternion.Euler(90, 0, 0) * new Quaternion(a.x, a.y, -a.z, -a.w);
        }
        Input.gyro.attitude = Quaternion.Euler(10, 20, 30);
        Run(1);
        Assert.True(cam.GyroButtonGO.activeSelf);
        AssertRotation(GyroView(), cam.transform.rotation);
        cam.HardSetRotation(Quaternion.Euler(0, 90, 0));
        // A hard-set rotation persists while FollowGyro is off.
        Run(120);
        AssertRotation(Quaternion.Euler(0, 90, 0), cam.transform.rotation);
        cam.FollowGyro = true;
        Run(120);
        AssertRotation(GyroView(), cam.transform.rotation);
        cam.SetManualInput();
        Input.gyro.attitude = Quaternion.Euler(40, 0, 0);
        cam.SetGyroInput();
        // After switching back to gyro, ManualInput is still set at 30 frames and cleared by 61.
        // The blend back to the gyro therefore takes between 30 and 61 frames.
        Run(30);
        Assert.True(cam.ManualInput);
        Run(31);
        Assert.False(cam.ManualInput);
        AssertRotation(GyroView(), cam.transform.rotation);
    }

    [Fact]
    public void HudCountsFromTheFirstClickOrGoAndShowsPoints()
    {
        TextMesh Hud(bool displayPoints)
        {
            var hud = Make<HudBehaviour>("HUD");
            hud.DisplayPoints = displayPoints;
            return hud.gameObject.AddComponent<TextMesh>();
        }
        TextMesh clicked = Hud(true), going = Hud(false);
        // Neither timer has started yet: no click and no Go.
        Run(30);
        Assert.Equal("Time: 00:00:00\nPoints: 0", clicked.text);
        Input.mouseDown = true;
        going.GetComponent<HudBehaviour>().Go();
        Run(61);
        Assert.Equal("Time: 00:01:00\nPoints: 0", clicked.text);
        // The Go HUD starts at once and the clicked one a frame later, so the last field differs
        // by one. With DisplayPoints off, there is no Points line.
        Assert.Equal("Time: 00:01:01", going.text);
        clicked.GetComponent<HudBehaviour>().AddPoint();
        // The point shows only after the next frame updates the text.
        Run(1);
        Assert.EndsWith("Points: 1", clicked.text);
    }
}
