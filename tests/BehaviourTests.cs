/*
 * Drives game components through Engine's simulated frames and time, then checks what they leave
 * behind: transforms, material colours and shaders, callbacks, active flags and destroyed objects.
 * Each test calls Engine.Reset, builds objects with Node so fields are set while the root is
 * inactive, activates the root, then steps time with Engine.Run or Engine.Frame before asserting.
 * Set reaches private fields by reflection, and PingInvoker and Receiver are targets that
 * components call by method name. The class is in the Engine collection, which disables parallel
 * runs, because every test shares Engine's static state.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Gives InvokersCallAfterTheDelay a method to name in MethodName; Pings counts how often it ran.
/// </summary>
public class PingInvoker : Invoker
{
    public int Pings;
    void Ping() { Pings++; }
}

public class Receiver : MonoBehaviour
{
    /// <summary>
    /// Calls are appended in order: "Done" for the callback with no argument, and the argument
    /// itself for Take.
    /// </summary>
    public List<object> Got = new List<object>();
    public void Done() { Got.Add("Done"); }
    public void Take(object options) { Got.Add(options); }
}

[Collection("Engine")]
public class BehaviourTests
{
    // An inactive root, so components get their fields before Awake, as from a scene file.
    static GameObject Node(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // Only a root is deactivated; a child of an inactive root is inactive in the hierarchy
        // anyway, and it stays active itself so that activating the root wakes the whole tree.
        if (parent != null) go.transform.SetParent(parent.transform);
        else go.SetActive(false);
        return go;
    }

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt field ends in a
    /// NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(target, value);

    static Material Mat() => new Material(Shader.Find("Standard"));

    // Fades in (back to the original shader), then out, calling back each time.
    [Fact]
    public void FaderFadesInAndOut()
    {
        Engine.Reset();
        var go = Node("fader");
        var r = Node("mesh", go).AddComponent<MeshRenderer>();
        r.material = Mat();
        var tint = Node("tint", go).AddComponent<MeshRenderer>();
        tint.material = Mat();
        // The second renderer gets its own colour so the test can check that after the fade each
        // material still has its own colour.
        tint.material.color = new Color(1f, 0.5f, 0.25f, 1f);
        var fader = go.AddComponent<Fader>();
        fader.TransparentShader = Shader.Find("Transparent/Diffuse");
        var done = new List<bool>();
        fader.onCompleteFade = b => done.Add(b);
        go.SetActive(true);
        fader.SetFadeIn(1f);
        // Halfway through the one-second fade-in, alpha is expected near 0.5 and the material is
        // on the transparent shader.
        Engine.Run(0.5f);
        Assert.InRange(r.material.color.a, 0.4f, 0.6f);
        Assert.Equal("Transparent/Diffuse", r.material.shader.name);
        Assert.True(fader.IsFading());
        // 0.5 + 0.6 = 1.1 s passes the 1 s duration, so the fade ends and onCompleteFade reports
        // true for a fade-in.
        Engine.Run(0.6f);
        Assert.Equal(new[] { true }, done);
        Assert.Equal(Color.white, r.material.color);
        Assert.Equal(new Color(1f, 0.5f, 0.25f, 1f), tint.material.color);
        Assert.Equal("Standard", r.material.shader.name);
        fader.SetFadeOut(0.5f);
        // 0.6 s covers the 0.5 s fade-out, which reports false and leaves alpha at exactly 0.
        Engine.Run(0.6f);
        Assert.Equal(new[] { true, false }, done);
        Assert.Equal(0f, r.material.color.a);
        Assert.False(fader.IsFading());
        fader.SetFadeIn(0.5f); // from the transparent shader the fade-out left
        Engine.Run(0.6f);
        Assert.Equal("Standard", r.material.shader.name);
    }

    [Fact]
    public void ScreenFaderFadesOutWaitsAndFadesIn()
    {
        Engine.Reset();
        var go = Node("screen");
        var sf = go.AddComponent<ScreenFader>();
        sf.fadeSpeed = 2f;
        sf.fadeTexture = new Texture2D(4, 4);
        go.SetActive(true);
        int outs = 0, ins = 0;
        sf.FadeOutIn(() => outs++, () => ins++);
        Engine.Run(0.45f);
        Assert.Equal(0, outs);
        // After 0.45 + 0.15 = 0.6 s at fadeSpeed 2 the screen is opaque: the out callback has run
        // and fadeTexture was the last texture drawn.
        Engine.Run(0.15f);
        Assert.Equal(1f, GUI.color.a);
        Assert.Same(sf.fadeTexture, GUI.LastTexture);
        Assert.Equal((1, 0), (outs, ins));
        // Another 0.7 s brings the screen back to clear and runs the in callback once.
        Engine.Run(0.7f);
        Assert.Equal((1, 1), (outs, ins));
        Assert.Equal(0f, GUI.color.a);
        sf.enabled = false; // FadeOut restarts from clear through OnEnable
        sf.FadeOut(() => outs++);
        Engine.Run(1f);
        Assert.Equal((2, 1), (outs, ins));
        // still enabled, so no OnEnable: each call turns towards opaque itself
        sf.FadeOutIn(() => outs++, () => ins++);
        Engine.Run(1f);
        Assert.Equal((3, 2), (outs, ins));
        sf.FadeOutIn(() => outs++, () => ins++);
        Engine.Run(1.3f);
        Assert.Equal((4, 3), (outs, ins));
        sf.FadeOut(() => outs++);
        Engine.Run(1f);
        Assert.Equal((5, 3), (outs, ins));
    }

    // 101 lines along each axis for count 50, step 1.
    [Fact]
    public void DrawLineRecordsItsGridOnPostRender()
    {
        Engine.Reset();
        var go = Node("camera");
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        go.AddComponent<DrawLine>();
        go.SetActive(true);
        GL.ClearRecord();
        Engine.Frame();
        // Count 50 at step 1 puts lines at -50 to 50, 101 per axis and 202 in all; at two vertices
        // a line the 404 vertices end at index 403.
        Assert.Equal(202, GL.LineCount);
        Assert.Equal(new Vector3(-50, 0.1f, 50), GL.Vertices[0]);
        Assert.Equal(new Vector3(50, 0.1f, -50), GL.Vertices[403]);
        go.GetComponent<DrawLine>().GridLine_Step = 2; // 51 lines along each axis, 2 apart
        GL.ClearRecord();
        Engine.Frame();
        // Step 2 gives 51 lines per axis, 102 in all; vertex 101 ends the 51st line and vertex 203
        // the last one.
        Assert.Equal(102, GL.LineCount);
        Assert.Equal(new Vector3(50, 0.1f, -50), GL.Vertices[101]);
        Assert.Equal(new Vector3(50, 0.1f, -50), GL.Vertices[203]);
    }

    // Five updates in the window, and the crossing frame adds itself.
    [Fact]
    public void FPSDisplayCountsAWindowAndLabelsIt()
    {
        Engine.Reset();
        var go = Node("fps");
        var fps = go.AddComponent<FPSDisplay>();
        go.SetActive(true);
        // Six frames of 0.25 s, 1.5 s in all; lastFPS ends at 6 and the label shows it after "FPS
        // : ".
        for (int i = 0; i < 6; i++) Engine.Frame(0.25f);
        Assert.Equal(6, fps.lastFPS);
        Assert.Equal("FPS : 6", GUI.LastLabel);
    }

    [Fact]
    public void TraceModuleMovesAndCompletesOnce()
    {
        Engine.Reset();
        var go = new GameObject("tracer");
        var tm = go.AddComponent<TraceModule>();
        int done = 0, updates = 0;
        tm.TraceTo(() => new Vector3(10, 0, 0), () => done++, () => updates++, 1f);
        Engine.Frame(0.02f);
        // One 0.02 s frame has moved the tracer to x = 1, a tenth of the way to x = 10, and the
        // update callback has run once.
        GameCoreTests.Near(new Vector3(1, 0, 0), go.transform.position);
        Assert.Equal(1, updates);
        Engine.Run(2f);
        Assert.Equal(1, done);
        Assert.True(go.GetComponent<TraceModule>() == null);
        // The trace ends within 0.1 of the target, calls done once and removes its own component.
        Assert.True((go.transform.position - new Vector3(10, 0, 0)).magnitude <= 0.1f);

        var here = go.transform.position;
        go.AddComponent<TraceModule>().TraceTo(() => here + new Vector3(0, 0, 0.05f), () => done++, null, 1f);
        // A target 0.05 away, inside that 0.1, completes within TraceTo itself, before any frame
        // runs.
        Assert.Equal(2, done);
        var target = new Vector3(-5, 0, 0);
        go.AddComponent<TraceModule>().TraceTo(() => target, () => done++, null, 1f);
        Engine.Frame();
        target = Vector3.zero; // a zero target counts as gone
        Engine.Frame();
        Assert.Equal(3, done);
        Assert.True(go.GetComponent<TraceModule>() == null);
    }

    [Fact]
    public void DelayedHideDestroyAndParticles()
    {
        Engine.Reset();
        var hide = Node("hide");
        hide.AddComponent<DelayHide>().DestroyTime = 0.5f;
        hide.SetActive(true);
        Engine.Run(0.4f);
        Assert.True(hide.activeSelf);
        Engine.Run(0.2f);
        // Hidden between 0.4 s and 0.6 s, just after the 0.5 s DestroyTime; activating again
        // restarts the count, as the second run shows.
        Assert.False(hide.activeSelf);
        hide.SetActive(true);
        Engine.Run(0.4f);
        Assert.True(hide.activeSelf);
        Engine.Run(0.2f);
        Assert.False(hide.activeSelf);

        var target = new GameObject("target");
        var receiver = new GameObject("receiver").AddComponent<Receiver>();
        var dd = Node("delay");
        var d = dd.AddComponent<DelayDestroy>();
        // Here DelayDestroy removes DestroyTarget rather than its own object, then calls
        // DestroyCallbackMethod by name on DestroyCallbackTarget.
        d.DestroyTime = 0.3f; d.DestroyTarget = target;
        d.DestroyCallbackTarget = receiver.gameObject; d.DestroyCallbackMethod = "Done";
        dd.SetActive(true);
        Engine.Run(0.2f);
        Assert.True(target != null);
        Engine.Run(0.5f);
        // After 0.7 s in all, past 0.3 s, the target is gone while dd remains; Unity's == null is
        // true for a destroyed object.
        Assert.True(target == null && dd != null);
        Assert.Equal(new object[] { "Done" }, receiver.Got);
        var self = Node("self");
        // With no fields set, DelayDestroy destroys its own object within one frame.
        self.AddComponent<DelayDestroy>();
        self.SetActive(true);
        Engine.Frame();
        Assert.True(self == null);

        var parent = new GameObject("parent");
        var once = Node("once", parent);
        // Node leaves a child active, so it is turned off here; the enable comes from
        // SetActive(true) below and destroys both Parent and this object.
        once.SetActive(false);
        once.AddComponent<DestroyAtEnable>().Parent = parent;
        once.SetActive(true);
        Engine.Frame();
        Assert.True(parent == null && once == null);

        var fx = Node("fx");
        fx.AddComponent<ParticleAutoDestroyer>();
        var ps = Node("sparks", fx).AddComponent<ParticleSystem>();
        fx.SetActive(true);
        ps.Play();
        Engine.Run(0.5f);
        Assert.True(fx != null);
        ps.Stop();
        Engine.Frame();
        // The effect survives while its child system plays and goes on the first frame after the
        // system stops.
        Assert.True(fx == null);
    }

    [Fact]
    public void InvokersCallAfterTheDelay()
    {
        Engine.Reset();
        var go = Node("invoker");
        var inv = go.AddComponent<PingInvoker>();
        inv.MethodName = "Ping"; inv.Time = 0.5f;
        var receiver = go.AddComponent<Receiver>();
        go.SetActive(true);
        receiver.Invoke("Take", "options", 0.3f);
        Engine.Run(0.2f);
        Assert.Empty(receiver.Got);
        Engine.Run(0.2f);
        Assert.Equal(new object[] { "options" }, receiver.Got);
        Assert.Equal(0, inv.Pings);
        Engine.Run(0.2f);
        // Take arrives between 0.2 s and 0.4 s, after its 0.3 s delay, and Ping between 0.4 s and
        // 0.6 s, after Time 0.5.
        Assert.Equal(1, inv.Pings);
        Assert.Equal("Foo", ExtensionMethods.GETNAME(new { Foo = 1, Bar = 2 }));
        Assert.Equal("", ExtensionMethods.GETNAME<string>(null));
    }

    [Fact]
    public void ButtonsPushAndPopLayoutElements()
    {
        Engine.Reset();
        var canvas = Node("canvas");
        canvas.AddComponent<Canvas>();
        var snap = Node("snap", canvas).AddComponent<ScrollSnap>();
        var prefab = new GameObject("page");
        // The prefab stays inactive so its own components never run; Set fills AddElement's
        // layoutElementPrefab field by reflection.
        prefab.SetActive(false);
        var element = prefab.AddComponent<LayoutElement>();
        var add = Node("add", canvas);
        add.AddComponent<Button>();
        Set(add.AddComponent<AddElement>(), "layoutElementPrefab", element);
        var remove = Node("remove", canvas);
        remove.AddComponent<Button>();
        remove.AddComponent<RemoveElement>();
        canvas.SetActive(true);
        add.GetComponent<Button>().onClick.Invoke();
        add.GetComponent<Button>().onClick.Invoke();
        // Each click of add adds one element to the ScrollSnap, and a click of remove takes one
        // away.
        Assert.Equal(2, snap.LayoutElementCount);
        remove.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, snap.LayoutElementCount);
    }

    // Sprite 7 of a 5x5 sheet is column 2 of row 1 from the top.
    [Fact]
    public void UVsAndShadersAreSet()
    {
        Engine.Reset();
        var go = Node("tile");
        var mesh = new Mesh();
        mesh.vertices = new Vector3[4];
        mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
        go.AddComponent<MeshFilter>().mesh = mesh;
        go.AddComponent<MaterialUVSetter>().SpriteIndex = 7;
        go.SetActive(true);
        Engine.Frame();
        var uv = go.GetComponent<MeshFilter>().mesh.uv;
        // Column 2 spans u 0.4 to 0.6 and row 1 from the top spans v 0.6 to 0.8, so corner 0 is
        // (0.4, 0.6) and corner 2 is (0.6, 0.8).
        GameCoreTests.Near(new Vector2(0.4f, 0.6f), uv[0]);
        GameCoreTests.Near(new Vector2(0.6f, 0.8f), uv[2]);
        // The setter removes itself after its one frame of work.
        Assert.True(go.GetComponent<MaterialUVSetter>() == null);
        // sprite 5 of a 4x2 sheet is column 1 of the bottom row
        var sheet = Node("sheet");
        var mesh2 = new Mesh();
        mesh2.vertices = new Vector3[4];
        mesh2.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
        sheet.AddComponent<MeshFilter>().mesh = mesh2;
        var setter = sheet.AddComponent<MaterialUVSetter>();
        (setter.TileCountX, setter.TileCountY, setter.SpriteIndex) = (4, 2, 5);
        sheet.SetActive(true);
        Engine.Frame();
        // 5 mod 4 = 1, so u runs 0.25 to 0.5; index 5 is in the bottom of two rows, so v runs 0 to
        // 0.5.
        GameCoreTests.Near(new Vector2(0.25f, 0f), sheet.GetComponent<MeshFilter>().mesh.uv[0]);
        GameCoreTests.Near(new Vector2(0.5f, 0.5f), sheet.GetComponent<MeshFilter>().mesh.uv[2]);

        var child = Node("child", go).AddComponent<MeshRenderer>();
        child.materials = new[] { Mat(), Mat() };
        // With true, the shader change reaches the child's renderer and each of its materials.
        ShaderUtility.ChangeShader(go.transform, "Unlit/Color", true);
        ShaderUtility.ChangeShaderColor(go.transform, Color.red);
        foreach (var m in child.materials)
        {
            Assert.Equal("Unlit/Color", m.shader.name);
            Assert.Equal(Color.red, m.GetColor("_Color"));
        }
        var own = go.AddComponent<MeshRenderer>();
        own.material = Mat();
        // With false only go's own renderer changes, and the child keeps Unlit/Color.
        ShaderUtility.ChangeShader(go.transform, "Unlit/Texture", false);
        Assert.Equal("Unlit/Texture", own.material.shader.name);
        Assert.Equal("Unlit/Color", child.materials[0].shader.name);
    }

    [Fact]
    public void SoundTestPlaysItsBurst()
    {
        Engine.Reset();
        var go = new GameObject("sound");
        var st = go.AddComponent<SoundTest>();
        SoundManager.PlayedSounds.Clear();
        st.StartCoroutine(st.corutineSound());
        // The first two sounds and the 0.1 volume come before any time passes; 0.3 s later five
        // more have followed, alternating the last two names.
        Assert.Equal(new[] { "sfx_190005", "sfx_110002" }, SoundManager.PlayedSounds);
        Assert.Equal(0.1f, SoundManager.SoundVolume);
        Engine.Run(0.3f);
        Assert.Equal(new[] { "sfx_190005", "sfx_110002", "sfx_110001", "sfx_110002", "sfx_110001", "sfx_110002", "sfx_110001" }, SoundManager.PlayedSounds);
    }
}
