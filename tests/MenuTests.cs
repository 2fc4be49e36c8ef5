/*
 * Tests menus and debug tools. Each test builds a component, drives it with keys, clicks,
 * EventManager events or Host's clock, and checks the text, audio and events that result. The
 * static constructor subscribes once to a set of EventManager events and records each one as a
 * short string in Fired. The instance constructor empties the list, so each test's assertions see
 * only the events that test raised, in order. The helpers create short audio clips whose names
 * identify which clip played, press keys one frame at a time, and build the versus timer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Crystal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;
using static EventManager;
using K = UnityEngine.KeyCode;

public class MenuTests : SceneTest
{
    /// <summary>
    /// Entries are made by joining event fields, so a coin shower of 800 with 50 icons and no
    /// multiplier is recorded as "coins:800x50False".
    /// </summary>
    static readonly List<string> Fired = new List<string>();

    /// <summary>
    /// A static constructor runs once for the type, so the handlers are attached only once whatever
    /// the number of tests.
    /// </summary>
    static MenuTests()
    {
        OnPlay += () => Fired.Add("play");
        OnGame += () => Fired.Add("game");
        OnKnockout += () => Fired.Add("ko");
        OnGameOver += () => Fired.Add("over");
        OnDragStop += () => Fired.Add("drag");
        OnKnockoutDetailed += e => Fired.Add("ko:" + e.Reason);
        OnCoinShower += e => Fired.Add("coins:" + e.Amt + "x" + e.IconRep + e.UseMult);
        OnShieldShower += e => Fired.Add("shields:" + e.Amt + "x" + e.IconRep + e.UseMult);
        OnPermit += e => Fired.Add(e.Permission + "=" + e.Granted);
        OnTimeScale += e => Fired.Add(e.From + ">" + e.To);
    }

    /// <summary>
    /// xUnit creates a new instance for each test, so clearing here resets the log before every
    /// test.
    /// </summary>
    public MenuTests() { Fired.Clear(); }

    static AudioClip Clip(string name) { return AudioClip.Create(name, 1, 1, 1, false); }

    /// <summary>
    /// Each key is held for one step and released for the next, so press and release fall on
    /// separate frames.
    /// </summary>
    static void Press(params K[] keys)
    {
        foreach (K k in keys) { Input.SetKey(k, true); Host.Step(); Input.SetKey(k, false); Host.Step(); }
    }

    [Fact]
    public void StartSetsUpAndTracksTheRun()
    {
        AudioBank.Get = null; PlayerControl.RunPressure = 0;
        new GameObject("GM").AddComponent<GameManager>();
        // Creating the GameManager loads the audio bank and sets the run pressure threshold to
        // 0.16.
        Assert.True(AudioBank.Get != null && PlayerControl.RunPressure == 0.16f);
        // Waits up to 50 × 20 ms = 1 s for server time.
        for (int i = 0; i < 50 && !Settings.IsServerTime(); i++) { Thread.Sleep(20); }
        Assert.True(Settings.IsServerTime());
        FirePlay(); FireGame(); Assert.True(Settings.IsAction && Settings.IsGameplay);
        // A knockout ends gameplay but keeps the action state on until the restart.
        FireKnockout(); Assert.True(Settings.IsAction && !Settings.IsGameplay);
        FireRevive(); Assert.True(Settings.IsGameplay);
        FireRestart(); Assert.False(Settings.IsAction);
    }

    static Text Timer()
    {
        // Creates a player with a ragdoll before the timer.
        new GameObject("P").AddComponent<Player>().gameObject.AddComponent<PlayerRagdoll>();
        var g = Off("Timer");
        var aud = g.AddComponent<AudioSource>(); aud.clip = Clip("timeout");
        Add<VsTimerMenu>(g, "TxtTimer", g.AddComponent<Text>(), "TwnTimer", g.AddComponent<TweenCollection>(), "AudTimeout", aud);
        g.SetActive(true); return g.GetComponent<Text>();
    }

    [Fact]
    public void VsTimerCountsDownAndKnocksOut()
    {
        var txt = Timer(); var aud = txt.GetComponent<AudioSource>();
        // The countdown starts at 5. At 4.5 s it shows 1 with no sound yet.
        Host.Step(); Assert.Equal("5", txt.text);
        Host.Run(4.5f); Assert.True(txt.text == "1" && !aud.isPlaying);
        // At 5.5 s it shows 0 and plays the timeout clip, but still raises no event. By 6.5 s it
        // has raised a knockout with reason "timer".
        Host.Run(1); Assert.True(txt.text == "0" && aud.isPlaying && Fired.Count == 0);
        Host.Run(1); Assert.Equal(new[] { "ko", "ko:timer" }, Fired);
    }

    [Fact]
    public void VsResultRemovesTimerFirst()
    {
        var txt = Timer();
        // A result arriving at 2 s removes the timer, so no knockout follows in the next 5 s.
        Host.Run(2); FireVsResult(new VsResultEventArgs());
        Host.Run(5); Assert.True(txt == null && Fired.Count == 0);
    }

    [Theory]
    [InlineData(1, 800, "You win!", "win", "coins:800x50False", 4)]
    [InlineData(-10, 400, "Draw!", "lose", "coins:200x50False", 4)]
    [InlineData(2, 400, "You lose!", "lose", "", 1)]
    public void VsResultShowsPaysAndEnds(int winner, int pot, string text, string clip, string coins, float delay)
    {
        var g = Off("Result"); var aud = g.AddComponent<AudioSource>();
        var m = Add<VsResultMenu>(g, "LocResult", g.AddComponent<LocText>(), "AudResult", aud, "ClpWin", Clip("win"), "ClpLose", Clip("lose"));
        g.SetActive(true); m.DisplayResult(winner, pot);
        Assert.True(g.GetComponent<Text>().text == text && aud.isPlaying && aud.clip.name == clip);
        m.DisplayReward();
        // Just before the delay, only the coin shower (if any) has been raised.
        Host.Run(delay - 0.1f); Assert.Equal(coins, string.Join(",", Fired));
        // Shortly after the delay, game over is the last event and the menu is destroyed.
        Host.Run(0.2f); Assert.True(Fired[Fired.Count - 1] == "over" && g == null);
    }

    [Fact]
    public void WaitMenusCloseOnTheirId()
    {
        var pfb = Host.Prefab("Wait"); Add<WaitMenu>(pfb, "LocMsg", pfb.AddComponent<LocText>());
        var canvas = Off("Canvas");
        Add<MainCanvas>(canvas, "PfbWaitMenu", pfb.GetComponent<WaitMenu>()).gameObject.SetActive(true);
        // Wait "a" shows the Wait message and "b" has no message. Each wait menu is closed by its
        // own id.
        FireWait(new WaitEventArgs(true, "a", "Wait", 0)); FireWait(new WaitEventArgs(true, "b", null, 0));
        Text[] t = canvas.GetComponentsInChildren<Text>(); Text a = t[0], b = t[1];
        FireWait(new WaitEventArgs(false, "b", "VsWin", 1));
        // Closing "b" with a message and a delay of 1 shows that message in place of the wait
        // text.
        Assert.True(a.text == "Please wait..." && b.text == "You win!");
        Host.Run(0.9f); Assert.True(b != null);
        // "b" is removed between 0.9 and 1.1 s, while "a" stays.
        Host.Run(0.2f); Assert.True(b == null && a != null);
        // Closing with no message keeps the old text, and the menu is gone by the next step.
        FireWait(new WaitEventArgs(false, "a", null, 0)); Assert.Equal("Please wait...", a.text);
        Host.Step(); Assert.Equal(0, canvas.transform.childCount);
    }

    [Fact]
    public void PlayLoadTweensOutAndPanelsClose()
    {
        var g = Off("Load");
        var tween = Add<PropScale>(g, "Curve", Resources.Load<TweenCurve>("Curves/LoopLinear"), "LoopTime", 1f, "PlayOnStart", false, "Target", new Vector3(2, 2, 2));
        Add<PlayLoad>(g, "TwnLoad", Add<TweenCollection>(g, "TweenOuts", new PropCurve[] { tween }));
        g.SetActive(true);
        // The tween is not started at first, so the scale stays 1 until the post-play event plays
        // the tween-out.
        Host.Run(1); Assert.Equal(1, g.transform.localScale.x);
        FirePostPlay();
        // The one-second linear loop brings the scale close to the target of 2.
        Host.Run(1.1f); Assert.True(g.transform.localScale.x > 1.9f);
        var cloud = new GameObject("Cloud").AddComponent<CloudSave>();
        g.GetComponent<PlayLoad>().Deactivate(); cloud.Deactivate();
        Host.Step(); Assert.True(g == null && cloud == null);
    }

    [Fact]
    public void SignInOutTogglesByLabel()
    {
        Func<SignInOut> sign = () =>
        {
            var o = Off("Sign");
            var s = Add<SignInOut>(o, "BtnSign", o.AddComponent<Button>(), "ImgSign", o.AddComponent<Image>(), "LocSign", Add<LocText>(o, "Key", "SignIn"), "SprAos", new Sprite());
            o.SetActive(true); Host.Step();
            return s;
        };
        // On the default platform the sign-in object destroys itself, so the helper returns null.
        Assert.True(sign() == null);
        Application.platform = RuntimePlatform.Android;
        var g = sign();
        Text txt = g.GetComponent<Text>(); Button btn = g.GetComponent<Button>();
        Assert.True(txt.text == "Sign in" && g.GetComponent<Image>().sprite != null);
        // After a click the button is locked and shows the wait text. Authentication is already
        // set at 2.9 s, and the label changes to "Sign out" only after 3 s.
        g.ClkSign(); Host.Run(2.9f); Assert.True(SocialManager.IsAuth && !btn.interactable && txt.text == "Please wait...");
        Host.Run(0.2f); Assert.True(txt.text == "Sign out" && btn.interactable);
        g.ClkSign(); Host.Run(3.1f); Assert.True(txt.text == "Sign in" && !SocialManager.IsAuth);
        Application.platform = RuntimePlatform.IPhonePlayer; Social.Accept = false;
        g = sign(); g.ClkSign(); Host.Run(3.1f); Assert.Equal("Sign in", g.GetComponent<Text>().text); // failed: offered again
        // On iPhone a refused sign-in leaves the "Sign in" button. A successful one destroys the
        // component.
        Social.Accept = true; g.ClkSign(); Host.Run(3.1f); Assert.True(g == null && SocialManager.IsAuth);
    }

    [Fact]
    public void SelectableFxShiftsAndSounds()
    {
        AudioBank.Init(); AudioBank.Get.ButtonUp = Clip("up");
        var icon = new GameObject("Icon").AddComponent<RectTransform>(); icon.sizeDelta = new Vector2(40, 40);
        var g = Off("Btn"); g.AddComponent<Button>();
        var fx = Add<SelectableFx>(g, "TfmIcon", icon); g.SetActive(true);
        var src = g.GetComponent<AudioSource>(); var e = new PointerEventData(null);
        // Pressing and then leaving keeps the icon at 0. Entering while pressed shifts it down by
        // 2.
        fx.OnPointerDown(e); fx.OnPointerExit(e); Assert.Equal(0, icon.anchoredPosition.y);
        fx.OnPointerEnter(e); Assert.Equal(-2, icon.anchoredPosition.y, 3);
        // Releasing puts the icon back at 0. The release sound plays only while the button is
        // among the hovered objects.
        fx.OnPointerUp(e); Assert.True(icon.anchoredPosition.y == 0 && !src.isPlaying);
        e.hovered.Add(g);
        fx.OnPointerDown(e); fx.OnPointerUp(e); Assert.True(src.isPlaying && src.clip.name == "up");
    }

    [Fact]
    public void ScoreOpponentShowsRemoteWholeX()
    {
        var txt = new GameObject("Score").AddComponent<Text>();
        var score = txt.gameObject.AddComponent<ScoreOpponent>();
        // The score object is created before any remote exists and then picks up the
        // PlrNetRemote-tagged object once it appears.
        Host.Run(1.5f);
        var remote = new GameObject("Remote") { tag = "PlrNetRemote" }.transform;
        remote.position = new Vector3(12.7f, 0, 0);
        // Shows the whole part of x: 12.7 gives "12", a negative x shows as "0", and 7.2 gives
        // "7".
        Host.Run(1); Assert.Equal("12", txt.text);
        remote.position = new Vector3(-3, 0, 0);
        Host.Step(); Assert.Equal("0", txt.text);
        var other = new GameObject("Other").transform; other.position = new Vector3(7.2f, 0, 0);
        // SetOpponent replaces the tagged remote as the score source.
        score.SetOpponent(other); Host.Step(); Assert.Equal("7", txt.text);
    }

    [Fact]
    public void PermitRequestSetsFlagAndFires()
    {
        new GameObject("Permit").AddComponent<Permit>();
        Permit.Camera = true; Permit.RecordAudio = NoodlePermissionGranter.Grant = false;
        // Each request stores the granter's answer in the matching flag, overwriting the earlier
        // true, and raises OnPermit.
        Permit.Request(Permission.CAMERA);
        NoodlePermissionGranter.Grant = true; Permit.Request(Permission.RECORD_AUDIO);
        Assert.True(!Permit.Camera && Permit.RecordAudio);
        Assert.Equal(new[] { "CAMERA=False", "RECORD_AUDIO=True" }, Fired);
    }

    [Fact]
    public void DebugInputKeys()
    {
        new GameObject("GM").AddComponent<GameManager>();
        var cam = new GameObject("Cam") { tag = "PlayerCamera" }.AddComponent<Camera>();
        var g = Off("Debug"); var grp = g.AddComponent<CanvasGroup>();
        Add<DebugInput>(g, "GrpMainCanvas", grp); g.SetActive(true);
        new GameObject("PlayBuy") { tag = "PlayBuy" }.AddComponent<PlayBuy>();
        SafeArea.Sim = SafeArea.SimDevice.None; Loc.SetLanguage(Language.zhCHS);
        // L is pressed twice, moving the language from zhCHS to deDE. U, A, S and W turn on the
        // notch simulation, half time scale (recorded as "1>0.5"), the hidden UI and cursor, and
        // the empty camera. N starts a play.
        Press(K.L, K.L, K.U, K.A, K.S, K.W, K.N);
        Assert.True(Loc.GetLanguage() == Language.deDE && SafeArea.Sim == SafeArea.SimDevice.Notch && Time.timeScale == 0.5f);
        Assert.True(grp.alpha == 0 && !Cursor.visible && cam.cullingMask == 0 && cam.clearFlags == CameraClearFlags.SolidColor);
        Assert.Equal(new[] { "1>0.5", "play" }, Fired);
        // A second press of U, A, S and W undoes each of their effects.
        Press(K.U, K.A, K.S, K.W);
        Assert.True(SafeArea.Sim == SafeArea.SimDevice.None && Time.timeScale == 1 && grp.alpha == 1 && cam.cullingMask == -1);
        FireGame();
        Input.SetKey(K.Space, true); Input.SetKey(K.LeftShift, true); Host.Step();
        Assert.True(DebugInput.MoveNorm && DebugInput.MoveSlow);
        FireKnockout();
        // After a knockout, releasing Space leaves MoveNorm set.
        Input.SetKey(K.Space, false); Host.Step(); Assert.True(DebugInput.MoveNorm);
    }

    [Fact]
    public void PressureReadoutAndThreshold()
    {
        // A touch of 0.4 out of a possible 2.
        Input.touchPressureSupported = true; Input.SetTouches(new Touch { pressure = 0.4f, maximumPossiblePressure = 2 });
        PlayerControl.RunPressure = 0.3f;
        var canvas = new GameObject("Canvas");
        var pfb = Host.Prefab("Readout"); pfb.AddComponent<Text>();
        var g = Off("Menu", canvas);
        var tgl = g.AddComponent<Toggle>(); var sld = g.AddComponent<Slider>(); var label = g.AddComponent<Text>();
        var menu = Add<Debug3dTouchMenu>(g, "TglReadout", tgl, "TxtThreshold", label, "SldThreshold", sld, "Pfb3dTouch", pfb.AddComponent<Debug3dTouch>());
        g.SetActive(true); Host.Step();
        // The slider's maximum is the maximum possible pressure and its value is the current
        // threshold.
        Assert.True(!tgl.isOn && sld.maxValue == 2 && sld.value == 0.3f && label.text == "0.3");
        tgl.isOn = true; menu.ClkReadout(); Host.Step();
        // The readout is created under the canvas after the menu, which is child 0.
        var readout = canvas.transform.GetChild(1).GetComponent<Text>();
        Assert.Equal("IsPressure=True, TouchCount=1, Avg=0.400, Max=0.400, MaxPoss=2.000, Thresh=0.300", readout.text);
        // Turning the toggle off destroys the readout.
        tgl.isOn = false; menu.ClkReadout(); Host.Step(); Assert.True(readout == null);
        sld.value = 0.5f; menu.ClkSlider(); Assert.Equal("0.5", label.text);
    }

    [Fact]
    public void DebugAnimPreviewsAvatars()
    {
        // Registers a model for every AvatarRsc value, each carrying a Player component.
        foreach (AvatarRsc r in Enum.GetValues(typeof(AvatarRsc)))
        {
            var m = Host.Prefab(r.ToString());
            m.AddComponent<Animator>(); m.AddComponent<Player>();
            Resources.Add(ResourceNames.Get(r), m);
        }
        var asset = ScriptableObject.CreateInstance<PlayableAsset>(); asset.duration = 10;
        asset.outputs = new[] { new PlayableBinding { sourceObject = asset } };
        var g = Off("Anim"); var cam = g.AddComponent<Camera>();
        var dir = g.AddComponent<PlayableDirector>(); dir.playableAsset = asset;
        var spt = new GameObject("Spot").transform;
        Add<DebugAnim>(g, "Dir", dir, "SptAvatar", spt, "CamGame", cam);
        g.SetActive(true); Host.Step();
        var model = spt.GetChild(0).gameObject;
        // The previewed model has its Player component removed and a kinematic Rigidbody.
        Assert.True(model.name == "Robot(Clone)" && model.GetComponent<Player>() == null && model.GetComponent<Rigidbody>().isKinematic);
        Assert.True(dir.GetGenericBinding(asset) == model && dir.state == PlayState.Playing);
        Press(K.UpArrow); Assert.Equal("Fox(Clone)", spt.GetChild(0).name);
        Press(K.DownArrow, K.DownArrow);
        // Up moves from Robot to Fox, and two Downs reach Knight, with only one model under the
        // spot at a time.
        Assert.True(spt.GetChild(0).name == "Knight(Clone)" && spt.childCount == 1);
        // Right moves time forward but stops at the 10 s duration. Left moves back 3 s, from 10 to
        // 7, and three more stop at 0.
        dir.time = 9; Press(K.RightArrow); Assert.Equal(10, dir.time);
        Press(K.LeftArrow); Assert.Equal(7, dir.time, 1);
        Press(K.LeftArrow, K.LeftArrow, K.LeftArrow); Assert.Equal(0, dir.time, 1);
        cam.rect = new Rect(0.5f, 0, 0.5f, 0.5f);
        // Space resets the camera rect to full screen.
        Press(K.Space); Assert.Equal(new Rect(0, 0, 1, 1), cam.rect);
        // Pressing Space again keeps the rect at x 0, and R raises a knockout.
        Press(K.Space, K.R); Assert.True(cam.rect.x == 0 && Fired.Contains("ko"));
    }

    [Fact]
    public void DebugAudioSpawnsObstacle()
    {
        var pfb = Host.Prefab("Block"); pfb.tag = "Obstacle";
        Resources.Add(ResourceNames.Get(ObstacleRsc.Block), pfb);
        var spawn = new GameObject("Spawn").AddComponent<SpawnObstacle>(); spawn.transform.position = new Vector3(5, 1, 0);
        Add<DebugAudio>(Off("DebugAudio"), "SpawnPt", spawn, "Rsc", ObstacleRsc.Block).gameObject.SetActive(true);
        // DebugAudio starts a play and a game on its first step and spawns the obstacle at the
        // spawn point's position.
        Host.Step(); Assert.Equal(new[] { "play", "game" }, Fired);
        Assert.True(GameObject.FindWithTag("Obstacle").transform.position == new Vector3(5, 1, 0));
    }

    [Fact]
    public void DebugClimbShowerDrag()
    {
        Animator intro = new GameObject("Intro").AddComponent<Animator>(), climb = new GameObject("Climb").AddComponent<Animator>();
        var dc = Add<DebugClimb>(new GameObject("DebugClimb"), "AnimIntro", intro, "AnimClimb", climb);
        // Intro sets only the intro animator's bool, and Climb then sets the climb bool.
        dc.Intro(); Assert.True(intro.GetBool("Intro") && !climb.GetBool("Climb"));
        dc.Climb(); Assert.True(climb.GetBool("Climb"));
        var shower = Add<DebugShower>(new GameObject("Shower"), "Amt", 30, "IconRep", 3, "UseMult", true);
        shower.ClkCoinShower(); shower.ClkShieldShower();
        new GameObject("Drag").AddComponent<PlayerDrag>().DragStop();
        // The shower events carry the Amt, IconRep and UseMult set on the component.
        Assert.Equal(new[] { "coins:30x3True", "shields:30x3True", "drag" }, Fired);
    }

    [Fact]
    public void FaceCamAndScreamReadout()
    {
        Screen.width = 1000; Screen.height = 2000;
        var rt = new GameObject("FaceCam").AddComponent<RectTransform>();
        rt.gameObject.AddComponent<DebugFaceCam>();
        var txt = new GameObject("Scream").AddComponent<Text>(); txt.text = "old";
        txt.gameObject.AddComponent<DebugScream>();
        Host.Step();
        // For a 1000 × 2000 screen the face cam is 200 × 200 at (15, 200). Outside Scream mode the
        // scream text is cleared.
        Assert.True(rt.sizeDelta == new Vector2(200, 200) && rt.anchoredPosition == new Vector2(15, 200) && txt.text == "");
        Settings.Mode = GameMode.Scream; Host.Step();
        // A microphone level of 0.3 is labelled slow, matching the 1.5 run speed that level gives
        // in Scream mode.
        Microphone.Feed(0.3f); Host.Step(); Assert.Equal("Scream 0.30 (slow)", txt.text);
    }

    [Fact]
    public void DebugRagdollAndRail()
    {
        var rig = Host.Prefab("Rig");
        Host.Prefab("Robo01Hub001", rig.transform).AddComponent<Rigidbody>();
        Host.Prefab("Arm", rig.transform.GetChild(0)).AddComponent<BoxCollider>().gameObject.AddComponent<Rigidbody>();
        var g = Off("Robot"); Off("Rig", g);
        var skin = Off("Robot01_Tinker", g).AddComponent<SkinnedMeshRenderer>();
        var anim = g.AddComponent<Animator>(); var body = g.AddComponent<Rigidbody>(); var col = g.AddComponent<CapsuleCollider>();
        var rail = new GameObject("Rail").transform;
        var rd = Add<DebugRagdoll>(g, "Rail", rail, "PfbRtRagdoll", rig); g.SetActive(true);
        // The ragdoll bodies come from the rig prefab and are reached through the skinned mesh's
        // root bone.
        Rigidbody hubBody = skin.rootBone.GetChild(0).GetComponent<Rigidbody>(), arm = hubBody.transform.GetChild(0).GetComponent<Rigidbody>();
        var armCol = arm.GetComponent<BoxCollider>();
        // At rest the ragdoll bodies are kinematic with their colliders off, and the animator and
        // capsule stay on.
        Assert.True(arm.isKinematic && !armCol.enabled && anim.enabled && col.enabled);
        body.velocity = new Vector3(1, 0, 0); rd.Activate();
        // Activate hands the body to physics: the limbs become dynamic, the animator and capsule
        // turn off, and the main velocity is zeroed.
        Assert.True(!arm.isKinematic && !hubBody.isKinematic && armCol.enabled && !anim.enabled && !col.enabled && body.velocity == Vector3.zero);
        // On the rail the hub is held kinematic without gravity while the limbs stay dynamic.
        rd.ActivateRail(); Assert.True(hubBody.isKinematic && !hubBody.useGravity && !arm.isKinematic);
        rd.Deactivate(); Assert.True(arm.isKinematic && anim.enabled && col.enabled);
        Input.SetMouseButton(0, true); Host.Run(1);
        // Holding the left button moves the robot and the rail 3 units in one second.
        Assert.True(Math.Abs(g.transform.position.x - 3) < 0.01f && Math.Abs(rail.position.x - 3) < 0.01f);
        // With both buttons held the robot stays at 3. With only the right button it moves back
        // 1.5 in 0.5 s.
        Input.SetMouseButton(1, true); Host.Run(1); Assert.Equal(3, g.transform.position.x, 2);
        Input.SetMouseButton(0, false); Host.Run(0.5f); Assert.Equal(1.5f, g.transform.position.x, 2);
    }
}
