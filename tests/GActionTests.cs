/*
 * Runs GActions on bare GameObjects by stepping the engine loop a set number of frames, then
 * checks position, scale, alpha or callback counts at chosen frame boundaries, each value worked
 * out from elapsed time over the action's duration.
 */
using System.Collections.Generic;
using Fish;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// GAction 在引擎替身的帧循环上按 Time.deltaTime 推进
[Collection("engine")]
public class GActionTests
{
    /// <summary>
    /// Each step advances the loop by dt, 0.1 s by default, so n frames give n × dt seconds of
    /// action time.
    /// </summary>
    static void Frames(int n, float dt = 0.1f)
    {
        for (int i = 0; i < n; i++)
            EngineLoop.Step(dt);
    }

    [Fact]
    public void SequenceRunsInOrderAndCarriesLeftoverTime()
    {
        var go = new GameObject("seq");
        var log = new List<string>();
        go.RunAction(GAction.Sequence(
            GAction.MoveTo(0.3f, new Vector2(30, 0)),
            GAction.CallFunc(() => log.Add("a:" + go.transform.localPosition.x)),
            GAction.DelayTime(0.2f),
            GAction.CallFunc(() => log.Add("b"))));
        Frames(2);
        // 0.2 s of the 0.3 s move gives 2/3 of 30, so x is 20 and the CallFunc after it has not
        // run yet.
        Assert.Equal(20f, go.transform.localPosition.x, 3);
        Assert.Empty(log);
        Frames(1);
        Assert.Equal(new[] { "a:30" }, log);
        Frames(2);
        Assert.Equal(new[] { "a:30", "b" }, log);
    }

    [Fact]
    public void EaseShapesProgressAndEndsExactly()
    {
        var go = new GameObject("ease");
        go.RunAction(GAction.MoveTo(1f, new Vector2(100, 0)).Ease(EaseType.QuadIn));
        Frames(5);
        // QuadIn squares the progress: at 0.5 s, 0.5² × 100 = 25.
        Assert.Equal(25f, go.transform.localPosition.x, 2);
        // 1.1 s in total passes the 1 s end, yet the position lands on exactly 100.
        Frames(6);
        Assert.Equal(100f, go.transform.localPosition.x, 3);
    }

    [Fact]
    public void SpawnRunsTogetherRepeatCountsAndStopAllStops()
    {
        var go = new GameObject("spawn");
        int n = 0;
        go.RunAction(GAction.Sequence(
            GAction.Spawn(GAction.ScaleTo(0.2f, 2, 2), GAction.MoveBy(0.4f, new Vector2(0, 40))),
            GAction.Repeat(GAction.Sequence(GAction.DelayTime(0.1f), GAction.CallFunc(() => n++)), 3)));
        Frames(2);
        Assert.Equal(2f, go.transform.localScale.x, 3);
        Assert.Equal(20f, go.transform.localPosition.y, 3);
        // Frames 3 and 4 finish the 0.4 s MoveBy, so the Repeat has not started and n stays 0.
        Frames(2);
        Assert.Equal(0, n);
        // Three 0.1 s rounds need three frames; the two extra frames show the count stops at 3.
        Frames(5);
        Assert.Equal(3, n);

        int m = 0;
        go.RunAction(GAction.RepeatForever(GAction.Sequence(GAction.DelayTime(0.1f), GAction.CallFunc(() => m++))));
        Frames(3);
        go.StopAllActions();
        Frames(3);
        Assert.Equal(3, m);
    }

    [Fact]
    public void FadeAndRemoveSelf()
    {
        var go = new GameObject("fade");
        var img = go.AddComponent<Image>();
        go.RunAction(GAction.Sequence(GAction.FadeTo(0.2f, 0), GAction.RemoveSelf()));
        Frames(1);
        // Halfway through the 0.2 s fade, the Image's alpha has fallen from 1 to 0.5.
        Assert.Equal(0.5f, img.color.a, 3);
        Frames(2);
        // Unity's == treats a destroyed object as null, which is how the work of RemoveSelf is
        // seen.
        Assert.True(go == null);
    }

    [Fact]
    public void ActionRerunFromItsOwnCallbackLoops()
    {
        // NoticeWing：动作在自己的回调里再次执行自己
        var go = new GameObject("loop");
        int n = 0;
        GAction loop = null;
        loop = GAction.Sequence(GAction.DelayTime(0.1f), GAction.CallFunc(() => { n++; go.RunAction(loop); }));
        go.RunAction(loop);
        // Each rerun takes one 0.1 s frame, so 5 frames give 5 calls.
        Frames(5);
        Assert.Equal(5, n);
    }
}
