/*
 * Builds single components on bare objects and drives them frame by frame. It covers ButtonAction
 * feedback for each action type, ChildController movement on stage 7, two tween scripts, and the
 * canvas scaler setting for two screen shapes. Press sends one pointer-down or pointer-up event
 * through the current EventSystem and then runs 20 frames so the feedback settles. Button keeps
 * the object inactive until its fields are set, so the component's wake-up code sees the
 * configured values.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class WidgetTests : GameTest
{
    static void Press(GameObject go, bool down)
    {
        var data = new PointerEventData(EventSystem.current);
        if (down) ExecuteEvents.Execute(go, data, ExecuteEvents.pointerDownHandler);
        else ExecuteEvents.Execute(go, data, ExecuteEvents.pointerUpHandler);
        EngineHost.RunFrames(20);
    }

    // As a prefab holds it: the fields are set before the component wakes.
    static GameObject Button(int type)
    {
        var go = GameScene.Child(null, "Button" + type, false);
        // The object's scale matches the scale field of 100. A type-0 press shrinks it to 90 and
        // release restores 100.
        go.transform.localScale = new Vector3(100f, 100f, 1f);
        var b = go.AddComponent<ButtonAction>();
        b.actionType = type; b.scale = 100f;
        // Activating here runs the component's wake-up with type and scale already set.
        go.SetActive(true);
        return go;
    }

    [Fact]
    public void ButtonActionGivesPressAndReleaseFeedbackPerType()
    {
        // The stage 5 game supplies the Sound object whose SE child the press plays.
        GameScene.Game(5);
        var b0 = Button(0);
        Press(b0, true);
        Assert.Equal(90f, b0.transform.localScale.x, 3);
        Assert.True(GameObject.Find("Sound").transform.Find("SE/pyoko").GetComponent<AudioSource>().isPlaying);
        Press(b0, false);
        Assert.Equal(100f, b0.transform.localScale.x, 3);
        var b1 = Button(1);
        Press(b1, true);
        // Type 1 halves the sprite's red on press.
        Assert.Equal(0.5f, b1.GetComponent<SpriteRenderer>().color.r);
        Press(b1, false);
        Assert.Equal(1f, b1.GetComponent<SpriteRenderer>().color.r);
        var b2 = Button(2);
        // The second check includes the newline, so it matches only a line that ends with the
        // plain name, not the Push one.
        string log = GameScene.Logged(() => { Press(b2, true); Press(b2, false); });
        Assert.Contains("DetailPowerPlantQuest_ButtonPush", log);
        Assert.Contains("DetailPowerPlantQuest_Button\n", log);
        // Type 3 adds no press handler.
        Assert.Null(Button(3).GetComponent<OnPointerPressEvent>());
    }

    [Fact]
    public void ChildHopsWalksAndComesBackOnStage7Only()
    {
        foreach (int stage in new[] { 6, 7 })
        {
            // Stage 6 must leave the child still, while stage 7 moves it.
            UserData.nowStageNumber = stage;
            var go = new GameObject("Child");
            var start = new Vector3(100f, 10f, 0f);
            go.transform.localPosition = start;
            var c = go.AddComponent<ChildController>();
            c.moveNumber = 3; c.bodyTF = new GameObject("Body").transform;
            bool turned = false;                 // Move3 steps the body back while walking behind
            // Records the position after every frame for eleven seconds at 60 frames each, noting
            // whether the body ever sits at z -14.
            var path = Enumerable.Range(0, 60 * 11).Select(i => { EngineHost.Frame(); turned |= c.bodyTF.localPosition.z == -14f; return go.transform.localPosition; }).ToList();
            if (stage == 6) { Assert.All(path, p => Assert.Equal(start, p)); continue; }
            // The hop rises above 29 from a start height of 10.
            Assert.Contains(path, p => p.y > 29f);
            // The walk reaches x 50 on the left before x 150 on the right, then returns exactly to
            // the start.
            int right = path.FindIndex(p => p.x == 150f);
            Assert.Contains(path.Take(right), p => p.x == 50f);
            Assert.Contains(path.Skip(right), p => p == start);
            Assert.True(turned);
        }
    }

    [Fact]
    public void SequencesAndBasicsMoveTheirTargetsAndYoyoBack()
    {
        var s = new GameObject("Seq").AddComponent<Sequences>();
        s.target = new GameObject("Target").transform;
        var basics = new GameObject("Basics").AddComponent<Basics>();
        basics.cubeA = new GameObject("A").transform;
        basics.cubeB = new GameObject("B").transform;
        var up = new Vector3(-2f, 2f, 0f);
        EngineHost.Frame();                      // Start; the tweens play from the next frame
        EngineHost.RunSeconds(1f);
        // Only y is compared, since x is copied from the actual position.
        Near(new Vector3(s.target.position.x, 2f, 0f), s.target.position);
        Assert.Equal(135f, s.target.eulerAngles.y, 0);
        Near(up, basics.cubeA.position); Near(up, basics.cubeB.position);
        EngineHost.RunSeconds(1f);
        Near(new Vector3(4f, 2f, 0f), s.target.position);
        Assert.Equal(0.2f, s.target.localScale.y, 2);
        Near(Vector3.zero, basics.cubeA.position); Near(Vector3.zero, basics.cubeB.position);
        EngineHost.RunSeconds(7f);              // four yoyo loops end where they began; Basics loops on
        Near(Vector3.zero, s.target.position);
        Assert.Equal(1f, s.target.localScale.y, 2);
        Near(up, basics.cubeA.position); Near(up, basics.cubeB.position);
    }

    static void Near(Vector3 want, Vector3 got)
    {
        // Sums the absolute component differences, requiring under 0.01, and names both vectors on
        // failure.
        Assert.True(Math.Abs(want.x - got.x) + Math.Abs(want.y - got.y) + Math.Abs(want.z - got.z) < 0.01f, want + " != " + got);
    }

    [Fact]
    public void CanvasMatchesWidthOnTallScreensOnly()
    {
        try
        {
            // The taller 1080x2340 screen gets match 0 (width) and 1080x1920 gets 1 (height).
            foreach (var (size, match) in new[] { ("1080x2340", 0f), ("1080x1920", 1f) })
            {
                Environment.SetEnvironmentVariable("GAME_SCREEN_SIZE", size);
                var go = new GameObject("Canvas");
                // CanvasScaler is added first because the value is checked right after
                // CanvasSizeAjust is added, so the adjustment happens when it is added.
                go.AddComponent<CanvasScaler>();
                Assert.Equal(match, go.AddComponent<CanvasSizeAjust>().canvas.matchWidthOrHeight);
            }
        }
        finally { Environment.SetEnvironmentVariable("GAME_SCREEN_SIZE", null); }
    }
}
