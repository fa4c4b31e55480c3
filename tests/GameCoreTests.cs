/*
 * Tests GameCore's FiniteStateMachine through the order of calls Rec logs, then
 * InvokeIntervalRepeating, Math, MultiValueDictionary and the fixed-point FixedVector3 and
 * FixedFloat. UtilityTests covers Utility: seeded random draws, easing, generated text and plane
 * meshes, transform searches, alpha, animation clip names and mapping a point between orthographic
 * cameras. UtilityTests is in the Engine collection because it makes GameObjects and rewrites
 * Utility's static randSeed.
 */
using System.Collections.Generic;
using System.Reflection;
using GameCore;
using UnityEngine;
using Xunit;

public class GameCoreTests
{
    /// <summary>
    /// Logs "enter", "exec" and "exit" with its Name into a shared list; Execute returns Keep,
    /// which the tests flip to keep a state running or let it finish.
    /// </summary>
    class Rec : IState
    {
        public string Name; public List<string> Log; public bool Keep;
        public override bool Enter() { Log.Add("enter " + Name); return true; }
        public override bool Execute() { Log.Add("exec " + Name); return Keep; }
        public override void Exit() { Log.Add("exit " + Name); }
    }

    /// <summary>
    /// Passes when the points are under 0.001 apart and prints both otherwise; other test classes
    /// pass Vector2 values too, through Unity's conversion to Vector3.
    /// </summary>
    internal static void Near(Vector3 e, Vector3 a) => Assert.True((e - a).magnitude < 1e-3f, e + " != " + a);

    [Fact]
    public void StateMachineRunsDefaultQueuedAndKeptStates()
    {
        var log = new List<string>();
        var fsm = new FiniteStateMachine();
        var b = new Rec { Name = "B", Log = log, Keep = true };
        foreach (var s in new[] { new Rec { Name = "A", Log = log }, b, new Rec { Name = "C", Log = log } })
            fsm.AddState(s.Name, s);
        fsm.SetDefaultState("A");
        // X was never added; the log shows the default A entered on the next Update instead.
        fsm.SetCurrentState("X");
        fsm.Update();
        fsm.SetCurrentState("B");
        // B runs while Keep is true, C queued here follows it, and after C the default A comes
        // back.
        fsm.SetNextState("C");
        fsm.Update();
        fsm.Update();
        b.Keep = false;
        fsm.Update();
        fsm.Update();
        fsm.Update();
        fsm.SetCurrentState("A");
        fsm.Update();
        Assert.Equal(new[] { "enter A", "exec A", "exit A", "enter B", "exec B", "exec B", "exec B",
            "exit B", "enter C", "exec C", "exit C", "enter A", "exec A", "exec A" }, log);
        // A second state under an existing name throws ArgumentException.
        Assert.Throws<System.ArgumentException>(() => fsm.AddState("A", new IState()));
    }

    // A finished state with nothing to follow is left for good; asking for the current state
    // queues nothing, so the default follows it.
    [Fact]
    public void StateMachineLeavesAFinishedStateAndQueuesNotTheCurrentOne()
    {
        var log = new List<string>();
        var fsm = new FiniteStateMachine();
        var a = new Rec { Name = "A", Log = log };
        fsm.AddState("A", a);
        fsm.AddState("B", new Rec { Name = "B", Log = log });
        fsm.SetCurrentState("A");
        fsm.Update();
        fsm.Update();
        fsm.Update();
        a.Keep = true;
        fsm.SetDefaultState("B");
        fsm.SetCurrentState("A");
        fsm.Update();
        // Asking again for A while it runs does not enter it anew: one "enter A" precedes the
        // three "exec A" that follow.
        fsm.SetCurrentState("A");
        fsm.Update();
        a.Keep = false;
        fsm.Update();
        fsm.Update();
        Assert.Equal(new[] { "enter A", "exec A", "exit A", "enter A", "exec A", "exec A", "exec A",
            "exit A", "enter B", "exec B" }, log);
    }

    // Once an interval, not on every Update after the first one.
    [Fact]
    public void IntervalFiresOnceAnInterval()
    {
        int n = 0;
        var r = new InvokeIntervalRepeating { IntervalTime = 0.5f, Method = () => n++ };
        // Eight steps of 0.25 s, 2 s in all, give three calls at a 0.5 s interval; after Reset a
        // single 0.5 s step calls nothing and the next 0.25 s step calls once.
        for (int i = 0; i < 8; i++) r.Update(0.25f);
        Assert.Equal(3, n);
        r.Reset();
        r.Update(0.5f);
        Assert.Equal(3, n);
        r.Update(0.25f);
        Assert.Equal(4, n);
    }

    [Fact]
    public void MathAnglesSightDistancesAndPaths()
    {
        Assert.Equal(90f, GameCore.Math.ContAngle(Vector3.forward, Vector3.right), 3);
        // Angles run the full 0 to 360, so left of forward is 270, not -90.
        Assert.Equal(270f, GameCore.Math.ContAngle(Vector3.forward, Vector3.left), 3);
        Assert.Equal(0, GameCore.Math.AngleDir(Vector3.forward, Vector3.forward, Vector3.up));
        // 45 degrees off is in sight at 100 and out at 80, and 20 off is in at 60 and out at 30,
        // so the angle is checked against half the last argument.
        Assert.True(GameCore.Math.InSight(Vector3.zero, Vector3.forward, new Vector3(1, 0, 1), 100f));
        Assert.False(GameCore.Math.InSight(Vector3.zero, Vector3.forward, new Vector3(1, 0, 1), 80f));
        // facing about 350 degrees, the target about 10: 20 apart across north
        Assert.True(GameCore.Math.InSight(Vector3.zero, new Vector3(-0.17f, 0, 1), new Vector3(0.17f, 0, 1), 60f));
        Assert.False(GameCore.Math.InSight(Vector3.zero, new Vector3(-0.17f, 0, 1), new Vector3(0.17f, 0, 1), 30f));
        Assert.True(GameCore.Math.InDistance(Vector3.zero, new Vector3(3, 4, 0), 5.01f));
        // The distance is exactly 5, and the limit must exceed it.
        Assert.False(GameCore.Math.InDistance(Vector3.zero, new Vector3(3, 4, 0), 5f));
        // |1.5 - (-1)| + |2 - (-0.5)| = 2.5 + 2.5 = 5, and |1 - (-3)| + |2 - 5| = 4 + 3 = 7.
        Assert.Equal(5f, GameCore.Math.ManhattanDistance(new PointF { X = 1.5f, Y = 2 }, new PointF { X = -1, Y = -0.5f }));
        Assert.Equal(7f, GameCore.Math.ManhattanDistance(new PointI { X = 1, Y = 2 }, new PointI { X = -3, Y = 5 }));
        var pts = new List<Vector3> { Vector3.zero, new Vector3(3, 4, 0), new Vector3(3, 4, 12) };
        // The legs are 5 from the origin to (3, 4, 0) and 12 on to (3, 4, 12), 17 in all.
        Assert.Equal(17f, GameCore.Math.ArrayDistance(pts.ToArray()), 4);
        Assert.Equal(17f, GameCore.Math.ListDistance(ref pts), 4);
        // Catmull-Rom through the points: the ends and the middle point are passed exactly.
        Assert.Equal(pts[0], GameCore.Math.Interpolate(0f, pts.ToArray()));
        Assert.Equal(pts[1], GameCore.Math.Interpolate(0.5f, ref pts));
        Assert.Equal(pts[2], GameCore.Math.Interpolate(1f, pts.ToArray()));
        var line = new List<Vector3> { Vector3.zero, Vector3.right, 2 * Vector3.right, 3 * Vector3.right };
        // On four evenly spaced points along a line, t = 0.5 lands halfway, at x = 1.5.
        Assert.True(GameCore.Math.VectorApproximately(new Vector3(1.5f, 0, 0), GameCore.Math.Interpolate(0.5f, ref line)));
        Near(new Vector3(0, 0, 1), GameCore.Math.Rotate(Vector3.right, 90f));
        // A 0.01 gap is too wide to count as approximately equal.
        Assert.False(GameCore.Math.VectorApproximately(Vector3.zero, new Vector3(0, 0, 0.01f)));
        var d = new MultiValueDictionary<string, int>();
        d.Add("a", 1); d.Add("a", 2); d.Add("b", 3);
        Assert.Equal(new[] { 1, 2 }, d["a"]);
        // Count counts keys, two, not the three values.
        Assert.Equal(2, d.Count);
    }

    // Three decimal places of fixed point.
    [Fact]
    public void FixedVectorArithmeticAndEquality()
    {
        var v = FixedVector3.Create(new Vector3(1.5f, 2f, -3f));
        Assert.True(v * 2f == new Vector3(3, 4, -6));
        Assert.True((v * 2f) / FixedFloat.Create(4f) == new Vector3(0.75f, 1f, -1.5f));
        Assert.True(v + Vector3.one - FixedVector3.One == v);
        Assert.True(v * new Vector3(2, 0, 1) == new Vector3(3, 0, -3));
        // 1.501 keeps its third decimal and differs from 1.5, while 0.0004 falls below it and
        // counts as zero; 1 / 3 gives 0.333.
        Assert.True(v != FixedVector3.Create(new Vector3(1.501f, 2f, -3f)));
        Assert.True(FixedVector3.Create(new Vector3(0.0004f, 0, 0)).IsZero());
        Assert.Equal(0.333f, (FixedFloat.Create(1f) / FixedFloat.Create(3f)).ToFloat());
        Assert.True(FixedVector3.Distance(Vector3.zero, new Vector3(3, 4, 0)) == FixedFloat.Create(5f));
        Assert.True(FixedVector3.SqrDistance(FixedVector3.Zero, new Vector3(3, 4, 0)) == FixedFloat.Create(25f));
        // A quarter of the way from 0 to 10 is 2.5.
        Assert.True(FixedVector3.Lerp(FixedVector3.Zero, FixedVector3.Create(new Vector3(10, 0, 0)), FixedFloat.Create(0.25f)).Equals(new Vector3(2.5f, 0, 0)));
        Assert.True(FixedVector3.Normalized(new Vector3(0, 3, 4)) == new Vector3(0, 0.6f, 0.8f));
        Assert.True(FixedVector3.Angle(FixedVector3.Forward, FixedVector3.Right) == FixedFloat.Create(90f));
    }
}

[Collection("Engine")]
public class UtilityTests
{
    /// <summary>
    /// Utility's private static randSeed flag, cleared by reflection so the next draw seeds itself
    /// again.
    /// </summary>
    static readonly FieldInfo Seeded = typeof(Utility).GetField("randSeed", BindingFlags.NonPublic | BindingFlags.Static);

    // The call that seeds lazily draws too, from seed 1024.
    [Fact]
    public void RandomRangeDrawsFromTheSeed()
    {
        Engine.Reset();
        Seeded.SetValue(null, false);
        Assert.Equal(new System.Random(1024).Next(5, 10), Utility.RandomRange(5, 10));
        Seeded.SetValue(null, false);
        // The float draw is the minimum plus NextDouble times the width: 2 + r * (4 - 2).
        Assert.Equal(2 + (float)new System.Random(1024).NextDouble() * 2, Utility.RandomRange(2f, 4f));
        Utility.SetRandomSeed(7);
        var r = new System.Random(7);
        // After SetRandomSeed(7), float and int draws take turns from one System.Random(7).
        Assert.Equal(2 + (float)r.NextDouble() * 2, Utility.RandomRange(2f, 4f));
        Assert.Equal(r.Next(0, 3), Utility.RandomRange(0, 3));
        // A minimum above the maximum throws ArgumentOutOfRangeException, as System.Random.Next
        // does.
        Assert.Throws<System.ArgumentOutOfRangeException>(() => Utility.RandomRange(3, 0));
    }

    [Fact]
    public void EaseOutCubicRunsFromStartToEnd()
    {
        Assert.Equal(2f, Utility.EaseOutCubic(0f, 2f, 10f, 1f));
        Assert.Equal(10f, Utility.EaseOutCubic(1f, 2f, 10f, 1f));
        // Start 2 and end 10 are hit at t 0 and 1; at t 0.5 from 0 to 8, 1 - 0.5³ = 0.875 of the
        // way gives 7.
        Assert.Equal(7f, Utility.EaseOutCubic(0.5f, 0f, 8f, 1f));
    }

    [Fact]
    public void MeshesAndSearches()
    {
        Engine.Reset();
        var go = new GameObject("text");
        Utility.GeneratorText(Utility.BattleTextType.EXP, go, "25", 1f);
        var mesh = go.GetComponent<MeshFilter>().sharedMesh;
        // 12 vertices and 18 indices make three quads of four vertices and two triangles each.
        Assert.Equal(12, mesh.vertices.Length);
        Assert.Equal(18, mesh.triangles.Length);
        Assert.Equal(10, mesh.triangles[12]);
        var seven = new GameObject("seven");
        Utility.GeneratorText(Utility.BattleTextType.ZOMBIE_DAMAGE, seven, "7", 1f);
        var m7 = seven.GetComponent<MeshFilter>().sharedMesh;
        Assert.Equal(38f / 42f, m7.vertices[1].x - m7.vertices[0].x, 4);
        GameCoreTests.Near(new Vector2(0.519f, 0.672f), m7.uv[0]);
        GameCoreTests.Near(new Vector2(0.594f, 0.836f), m7.uv[2]);
        var plane = new GameObject("plane");
        Utility.GeneratorPlane(plane, new Vector2(2, 1), Utility.PlaneAxis.XZ, Utility.Align.MIN);
        var pv = plane.GetComponent<MeshFilter>().sharedMesh.vertices;
        // MIN puts x from 0 to 2 while z stays centred, -0.5 to 0.5.
        GameCoreTests.Near(new Vector3(0, 0, -0.5f), pv[0]);
        GameCoreTests.Near(new Vector3(2, 0, 0.5f), pv[2]);

        var root = new GameObject("root");
        var a = new GameObject("a"); a.transform.SetParent(root.transform);
        var b = new GameObject("b"); b.transform.SetParent(a.transform);
        var b2 = new GameObject("b"); b2.transform.SetParent(root.transform);
        // The b nested under a is returned, not root's later child b2.
        Assert.Same(b.transform, root.transform.FindTransform("b"));
        Assert.Null(root.transform.FindTransform("z"));
        root.AddComponent<MeshFilter>();
        a.AddComponent<MeshFilter>();
        // The nearest MeshFilter above b is a's, not root's.
        Assert.Same(a.GetComponent<MeshFilter>(), Utility.FindInParents<MeshFilter>(b));
        Assert.Null(Utility.FindInParents<MeshFilter>(null));
        // The name returned is that of the captured variable.
        Assert.Equal("root", Utility.GetMemberName(() => root));
    }

    [Fact]
    public void AlphaAnimationAndCameras()
    {
        Engine.Reset();
        var go = new GameObject("go");
        var child = new GameObject("child"); child.transform.SetParent(go.transform);
        go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
        child.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Standard"));
        Utility.SetAlpha(go, 0.25f);
        Assert.Equal(0.25f, child.GetComponent<Renderer>().material.color.a);
        // SetAlpha changes the child's material as well as go's own.
        Assert.Equal(0.25f, go.GetComponent<Renderer>().material.color.a);

        var anim = go.AddComponent<Animation>();
        anim.AddClip(new AnimationClip(), "Idle");
        anim.AddClip(new AnimationClip(), "Walk");
        // With no clip playing the name is an empty string.
        Assert.Equal("", Utility.GetCurrentPlayingAnimationClip(anim));
        anim.Play("Walk");
        Assert.Equal("Walk", Utility.GetCurrentPlayingAnimationClip(anim));

        var from = new GameObject("from").AddComponent<Camera>();
        from.orthographic = true; from.orthographicSize = 5; from.transform.position = new Vector3(0, 0, -10);
        var to = new GameObject("to").AddComponent<Camera>();
        to.orthographic = true; to.orthographicSize = 10; to.transform.position = new Vector3(100, 0, -10);
        // The to camera's half-height is twice the from camera's, so (1, 2) off the from camera's
        // centre becomes (2, 4) off the to camera's at x 100: (102, 4, 0).
        GameCoreTests.Near(new Vector3(102, 4, 0), Utility.CameraToCamera(from, to, new Vector3(1, 2, 0)));
    }
}
