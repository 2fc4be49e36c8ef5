using System;
using System.Reflection;
using System.Threading;
using ArabicSupport;
using Crystal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the Crystal localisation, shader-prop, tween and server-time components through the scene
/// host. Each object gets its fields before SetActive(true), so they are in place when it starts.
/// </summary>
public class CrystalTests : SceneTest, IDisposable
{
    /// <summary>
    /// Raw Arabic entry for the "Level" key. Loc hands back the ArabicFixer output, so tests
    /// compare against Fix(ArLevel), never against this string.
    /// </summary>
    const string ArLevel = "المستوى {0}";

    // Shutdown is a one-way flag: put it back for the next test.
    public void Dispose() { typeof(ServerTime).GetProperty("IsShuttingDown").SetValue(null, false); }

    /// <summary>
    /// Adds a MeshRenderer with one fresh material before the component, so the props have a
    /// material to write into and Mat can read it back.
    /// </summary>
    static T Live<T>(params object[] fields) where T : Component
    {
        var g = Off(typeof(T).Name);
        var r = g.AddComponent<MeshRenderer>();
        r.materials = new[] { new Material() };
        T c = Add<T>(g, fields);
        g.SetActive(true);
        return c;
    }

    static Material Mat(Component c) { return c.GetComponent<Renderer>().materials[0]; }

    [Fact]
    public void LocGetsSavesAndFires()
    {
        int fired = 0;
        Loc.GenericAction h = () => fired++;
        Loc.OnLanguageChange += h;
        Loc.SetLanguage(Language.frFR);
        // The handler is removed before Init, so the single count comes from SetLanguage alone.
        Loc.OnLanguageChange -= h;
        // Init reloads the saved choice; still reading frFR shows SetLanguage persisted it.
        Loc.Init();
        Assert.Equal(1, fired);
        Assert.Equal(Language.frFR, Loc.GetLanguage());
        Assert.Equal("Gagné !", Loc.Get("LevelWin"));
        // An explicit language reads another column without changing the current language.
        Assert.Equal("Stufe {0}", Loc.Get("Level", Language.deDE));
        // An unknown key yields the placeholder and logs the key name.
        Assert.Equal("N/A", Loc.Get("Nope"));
        Assert.True(Logged("Key='Nope'"));
        string ar = Loc.Get("Level", Language.arSA);
        Assert.Equal(ArabicFixer.Fix(ArLevel, false, false), ar);
        // The fixer must actually reshape the text, or the equality above proves nothing.
        Assert.NotEqual(ArLevel, ar);
    }

    [Fact]
    public void LocFirstRunTakesSystemLanguage()
    {
        // Fresh install: no saved language and a German system language.
        PlayerPrefs.DeleteAll();
        Application.systemLanguage = SystemLanguage.German;
        typeof(Loc).GetField("Table", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null); // not loaded yet, as at launch
        var g = Off("Win");
        Add<LocText>(g, "Key", "LevelWin");
        g.SetActive(true);
        // Activating LocText loads the table on demand, picks German and saves it.
        Assert.Equal("Gewonnen!", g.GetComponent<Text>().text);
        Assert.Equal(Language.deDE, Loc.GetLanguage());
        Assert.Equal((int)Language.deDE, PlayerPrefs.GetInt(Loc.PlayerPrefKey));
        Assert.False(Logged("[Error]"));
        // 99 is no Language: Init logs it and falls back to the system language, where
        // ChineseTraditional maps to zhCHS.
        PlayerPrefs.SetInt(Loc.PlayerPrefKey, 99);
        Application.systemLanguage = SystemLanguage.ChineseTraditional;
        Loc.Init();
        Assert.Equal(Language.zhCHS, Loc.GetLanguage());
        Assert.True(Logged("Language code not defined: 99"));
        PlayerPrefs.DeleteAll();
        Application.systemLanguage = 0; // one the game does not map
        Loc.Init();
        // A system language with no mapping ends on enUS.
        Assert.Equal(Language.enUS, Loc.GetLanguage());
    }

    [Fact]
    public void LocDemoStepsLevelsAndCyclesLanguages()
    {
        var g = Off("Level");
        var lt = Add<LocText>(g, "Key", "Level");
        var d = Add<LocDemo>(g, "LocLevel", lt);
        g.SetActive(true);
        var t = g.GetComponent<Text>();
        Assert.Equal("Level 1", t.text);
        // Four presses walk 1, 2, 3, the win text, and back to 1.
        foreach (string s in new[] { "Level 2", "Level 3", "You win!", "Level 1" }) { d.BtnLevelInc(); Assert.Equal(s, t.text); }
        // From the starting language the button moves to esES; the shown text follows at once.
        d.BtnLang();
        Assert.Equal(Language.esES, Loc.GetLanguage());
        Assert.Equal("Nivel 1", t.text);
        Loc.SetLanguage(Language.zhCHS);
        // zhCHS is followed by arSA in the button's cycle.
        d.BtnLang();
        Assert.Equal(Language.arSA, Loc.GetLanguage());
        // The number is formatted in after fixing, so the {0} placeholder survives the fixer.
        Assert.Equal(string.Format(ArabicFixer.Fix(ArLevel, false, false), 1), t.text);
    }

    [Fact]
    public void LocLangButtonSetsItsLanguage()
    {
        var g = Off("Lang");
        var b = Add<Button>(g);
        Add<LocLang>(g, "Lang", Language.ruRU);
        g.SetActive(true);
        // The language switches on the click, not on activation.
        b.onClick.Invoke();
        Assert.Equal(Language.ruRU, Loc.GetLanguage());
    }

    [Fact]
    public void LocTextStaticKeepsItsLanguage()
    {
        var g = Off("Static");
        var s = Add<LocTextStatic>(g, "Key", "LevelWin", "Lang", Language.deDE);
        g.SetActive(true);
        var t = g.GetComponent<Text>();
        Assert.Equal("Gewonnen!", t.text);
        // A static text is pinned to its own language and ignores the global switch; only SetLang
        // re-renders it.
        Loc.SetLanguage(Language.frFR);
        Assert.Equal("Gewonnen!", t.text);
        s.SetLang(Language.itIT);
        Assert.Equal("Hai vinto!", t.text);
    }

    [Fact]
    public void ArabicDemoRefreshesEverySecond()
    {
        var g = Off("Arabic");
        var t = Add<Text>(g);
        var d = Add<ArabicDemo>(g, "Arabic", "مرحبا", "LocKey", "LevelWin");
        g.SetActive(true);
        // One frame composes raw line, fixed line and the Arabic win text at the end.
        Host.Step();
        Assert.Contains("\nمرحبا\n", t.text);
        Assert.Contains(ArabicFixer.Fix("مرحبا", false, false), t.text);
        Assert.EndsWith(Loc.Get("LevelWin", Language.arSA), t.text);
        // Changing the source mid-interval shows nothing at 0.5 s but appears by 1.1 s: the text
        // is rebuilt once a second.
        Host.Set(d, "Arabic", "سلام");
        Host.Run(0.5f);
        Assert.DoesNotContain("سلام", t.text);
        Host.Run(0.6f);
        Assert.Contains(ArabicFixer.Fix("سلام", false, false), t.text);
    }

    [Fact]
    public void PropColorFadesThroughItsColours()
    {
        // Each step between neighbours takes CycleTime. At 0.5 s red→green is half done (0.5, 0.5,
        // 0); at 1.5 s green→blue; at 2.5 s blue wraps back towards red, giving (0.5, 0, 0.5).
        var p = Live<PropColor>("Colors", new[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) }, "CycleTime", 1f);
        Host.Step(0.5f);
        Assert.Equal(new Color(0.5f, 0.5f, 0), Mat(p).color);
        Host.Step(1);
        Assert.Equal(new Color(0, 0.5f, 0.5f), Mat(p).color);
        Host.Step(1);
        Assert.Equal(new Color(0.5f, 0, 0.5f), Mat(p).color);
    }

    [Fact]
    public void PropColorNeedsTwoColoursAndCanSetAProperty()
    {
        // One colour is rejected with a log and the material stays white.
        var one = Live<PropColor>("Colors", new[] { new Color(1, 0, 0) });
        var glow = Live<PropColor>("Colors", new[] { new Color(1, 0, 0), new Color(0, 0, 1) }, "ShaderProperty", "_Glow");
        Host.Step(1);
        Assert.True(Logged("At least 2 colors"));
        Assert.Equal(new Color(1, 1, 1), Mat(one).color);
        // With ShaderProperty set, the blend goes to that property and the main colour is left
        // white.
        Assert.Equal(new Color(0.5f, 0, 0.5f), Mat(glow).GetColor(Shader.PropertyToID("_Glow")));
        Assert.Equal(new Color(1, 1, 1), Mat(glow).color);
    }

    [Fact]
    public void PropScrollScrollsAndWrapsTheOffset()
    {
        // 1 s gives (0.5, 0.25). 2 s gives (1.0, 0.5), with x wrapped to 0, so the offset stays
        // below 1.
        var p = Live<PropScroll>("Speed", new Vector2(0.5f, 0.25f));
        Host.Step(1);
        Assert.Equal(new Vector2(0.5f, 0.25f), Mat(p).mainTextureOffset);
        Host.Step(1);
        Assert.Equal(new Vector2(0, 0.5f), Mat(p).mainTextureOffset);
    }

    [Fact]
    public void PropRotateSpinsAtItsSpeed()
    {
        var g = Off("Spin");
        // 90°/s for 1 s gives 90°. Set then replaces the speed: −180°/s for 0.5 s takes 90° back
        // to identity.
        var p = Add<PropRotate>(g, "Speed", new Vector3(0, 90, 0));
        g.SetActive(true);
        Host.Step(1);
        Assert.Equal(Quaternion.Euler(0, 90, 0), g.transform.localRotation);
        p.Set(new Vector3(0, -180, 0));
        Host.Step(0.5f);
        Assert.Equal(Quaternion.identity, g.transform.localRotation);
    }

    [Fact]
    public void PropTranslateMovesAlongItsCurve()
    {
        // Start (1,0,0), LoopLinear over 2 s and a 2-unit rise. The first 0.5 s step only starts
        // the tween, so y = ((t − 0.5) mod 2) after t seconds: 0, 0.5, 1.5, then 0.5 at t = 3.
        var curve = (TweenCurve)Util.LoadResourceSO("Curves/LoopLinear");
        var g = Off("Move");
        g.transform.localPosition = new Vector3(1, 0, 0);
        var p = Add<PropTranslate>(g, "Curve", curve, "LoopTime", 2f, "Offset", new Vector3(0, 2, 0));
        g.SetActive(true);
        Func<float> y = () => g.transform.localPosition.y;
        Host.Step(0.5f);
        Assert.Equal(0, y());
        Host.Step(0.5f);
        Assert.Equal(0.5f, y(), 4);
        Host.Run(1, 0.5f);
        Assert.Equal(1.5f, y(), 4);
        Host.Run(1, 0.5f);
        Assert.Equal(0.5f, y(), 4); // looped
        // Stop freezes the pose where it is; ResetAnim returns to the starting position.
        p.Stop();
        Host.Step(0.5f);
        Assert.Equal(0.5f, y(), 4);
        p.ResetAnim();
        Assert.Equal(new Vector3(1, 0, 0), g.transform.localPosition);
        // Play(1) runs a single loop and then keeps the last pose.
        p.Play(1);
        Host.Run(3, 0.5f);
        Assert.Equal(2, y(), 4); // one loop, then it holds on the end pose
        p.Set(curve, 1, false, new Vector3(2, 0, 0));
        p.Play(0);
        Host.Step(0.5f);
        Assert.True(g.transform.localPosition == new Vector3(2, 2, 0));
    }

    [Fact]
    public void PropScaleAndRotateCurveTweenAndNoCurveLogs()
    {
        var curve = (TweenCurve)Util.LoadResourceSO("Curves/LoopLinear");
        var g = Off("Tween");
        // As above, the first step only starts the tweens, so after 1 s the linear curve is
        // halfway. Scale 1→3 reads 2 and rotation 0→90 reads 45.
        Add<PropScale>(g, "Curve", curve, "LoopTime", 1f, "Target", new Vector3(3, 3, 3));
        Add<PropRotateCurve>(g, "Curve", curve, "LoopTime", 1f, "Offset", new Vector3(0, 90, 0));
        var bare = Off("Bare");
        // A tween with no curve logs an error naming its object and leaves the scale at one.
        Add<PropScale>(bare);
        g.SetActive(true);
        bare.SetActive(true);
        Host.Run(1, 0.5f);
        Assert.True(g.transform.localScale == new Vector3(2, 2, 2));
        Assert.Equal(Quaternion.Euler(0, 45, 0), g.transform.localRotation);
        Assert.True(Logged("[Error] No curve found on Bare"));
        Assert.Equal(Vector3.one, bare.transform.localScale);
    }

    [Fact]
    public void ServerTimeGetsNtpTimeOrTheDefault()
    {
        // MaxValue as a sentinel, so an unset result cannot pass the time checks.
        DateTime got = DateTime.MaxValue;
        var done = new ManualResetEventSlim();
        // The loopback request must come back as UTC within 2 s of the local clock.
        ServerTime.Get(t => { got = t; done.Set(); }, "127.0.0.1");
        Assert.True(done.Wait(3000));
        Assert.Equal(DateTimeKind.Utc, got.Kind);
        Assert.True(Math.Abs((got - DateTime.UtcNow).TotalSeconds) < 2);
        done.Reset();
        // With no reply the callback still fires, with a value IsValid rejects, after logging the
        // final attempt.
        ServerTime.Get(t => { got = t; done.Set(); }, "127.0.0.2", 200, 2, 10);
        Assert.True(done.Wait(3000));
        Assert.False(ServerTime.IsValid(got));
        Assert.True(Logged("Could not retrieve server time on attempt 2"));
    }

    [Fact]
    public void ServerTimeShutdownStopsTheCallback()
    {
        bool called = false;
        ServerTime.Get(t => called = true, "127.0.0.2", 200, 1, 300);
        Thread.Sleep(100);
        // Shutdown while a request is pending must suppress the callback; Dispose clears the flag
        // afterwards.
        ServerTime.Shutdown();
        Thread.Sleep(700);
        Assert.False(called);
    }

    [Fact]
    public void ServerTimeDemoLogsBeforeAfterAndLater()
    {
        new GameObject("Demo").AddComponent<ServerTimeDemo>();
        // Quit first: the demo asks a public server, so its fetch must end before it leaves the machine.
        Host.Quit(false);
        Assert.True(ServerTime.IsShuttingDown);
        Assert.True(Logged("Shutting down all server time fetch threads"));
        Host.Step();
        // Counts the demo's log lines made while no valid server time is held.
        Func<int> times = () => { lock (Host.Logs) { return Host.Logs.FindAll(l => l.Contains("Unity Time.time") && l.EndsWith("IsValid = False")).Count; } };
        // The first frame logs the before and after lines.
        Assert.Equal(2, times());
        // The later line comes between 4.9 s and 5.1 s.
        Host.Run(4.9f);
        Assert.Equal(2, times());
        Host.Run(0.2f);
        Assert.Equal(3, times());
        Thread.Sleep(100); // lets the fetch thread see the flag before Dispose clears it
    }
}
