/*
 * Tests the game's gameplay components in a test scene: audio, equipment ownership, shields and
 * the shop, obstacles and movers, the player and its control, cameras, prizes, quests, promos,
 * celebrations and challenge progress. The private helpers build the GameObjects each component
 * needs. Most of them create the object with Off, set fields through the name/value pairs given to
 * Add, and only then activate it. Each test then drives its component by firing EventManager
 * events and advancing Host's clock with Step or Run, and checks the result. Many results are held
 * in statics or PlayerPrefs, such as Shields.Total, Coins.Total and Settings.Mode, so a value set
 * in one line carries into later lines of the same test.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading;
using Crystal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;
using static EventManager;

public class GameTests : SceneTest
{
    /// <summary>
    /// Five entries, so valid indices are 0 to 4: Equip(5) is rejected, and WrapIdx works modulo 5,
    /// so 5 becomes 0 and -1 becomes 4.
    /// </summary>
    static readonly string[] Defs = { "a", "b", "c", "d", "e" };

    /// <summary>
    /// Several tests call this first, before they create players, menus or the prize machine.
    /// </summary>
    static void GM() { new GameObject("GM").AddComponent<GameManager>(); }

    /// <summary>
    /// Unity's Vector3 == allows for tiny floating-point differences, so positions computed through
    /// transforms still match.
    /// </summary>
    static void Near(Vector3 a, Vector3 b) { Assert.True(a == b); }

    /// <summary>
    /// Builds the shields HUD with the Text and AudioSource it uses, and links a TweenCollection as
    /// TwnShieldsLink before activating it.
    /// </summary>
    static Shields Hud()
    {
        var g = Off("Shields");
        g.AddComponent<Text>(); g.AddComponent<AudioSource>();
        var s = Add<Shields>(g, "TwnShieldsLink", g.AddComponent<TweenCollection>());
        g.SetActive(true);
        return s;
    }

    /// <summary>
    /// Coins.Add is static, so the balance set here is the one read by the prize machine, WinPrize
    /// and Quest.
    /// </summary>
    static void Purse(int coins)
    {
        var g = new GameObject("Coins");
        g.AddComponent<Text>(); g.AddComponent<Coins>();
        Coins.Add(coins);
    }

    /// <summary>
    /// The mesh child and the Animator are in place before Player is added, because the test later
    /// checks the child mesh's shadow mode.
    /// </summary>
    static GameObject Plr()
    {
        var p = new GameObject("Player");
        p.AddComponent<Animator>();
        new GameObject("Mesh").AddComponent<SkinnedMeshRenderer>().transform.SetParent(p.transform);
        p.AddComponent<Player>();
        return p;
    }

    /// <summary>
    /// A single item prefab and a shop prefab with its scrollbar at 1 and a panel become the shop
    /// that MainCanvas opens, and the shop fills the panel with one item per shop entry.
    /// </summary>
    static MainCanvas Canvas()
    {
        GameObject pfb = Host.Prefab("Shop"), item = Host.Prefab("Item");
        Add<ShopItemMenu>(item, "TxtItem", item.AddComponent<Text>());
        pfb.AddComponent<Scrollbar>().value = 1;
        Add<ShopMenu>(pfb, "ScbShopItems", pfb.GetComponent<Scrollbar>(), "PnlShopItems", Host.Prefab("Panel", pfb.transform).transform, "PfbShopItemMenu", item.GetComponent<ShopItemMenu>());
        var c = Off("MainCanvas");
        var mc = Add<MainCanvas>(c, "PfbShopMenu", pfb.GetComponent<ShopMenu>());
        c.SetActive(true);
        return mc;
    }

    /// <summary>
    /// Registers a block model under the resource path each obstacle loads. A null shadow becomes a
    /// default ObstacleShadow. With damage set, the obstacle gets a DamageTrigger, which the
    /// obstacle test links to the "Obstacle" tag and layer 9.
    /// </summary>
    static T Obst<T>(ObstacleShadow sh, bool damage, params object[] f) where T : Obstacle
    {
        Resources.Add("Obstacles/BlockDefault", Host.Prefab("Model"));
        var g = Off("Obst");
        if (damage) { g.AddComponent<DamageTrigger>(); }
        var o = Add<T>(g, f);
        Host.Set(o, "RscMesh", ObstacleRsc.Block); Host.Set(o, "Shadow", sh ?? new ObstacleShadow());
        g.SetActive(true);
        return o;
    }

    [Fact]
    public void AudioNodePlaysMutesPausesAndFollowsTimeScale()
    {
        // Init loads the bank from the Audio/Bank/AudioBank resource, and Get returns that same
        // instance.
        AudioBank.Init(); Assert.Same(Resources.Load("Audio/Bank/AudioBank"), AudioBank.Get);
        var g = Off("Node");
        var n = Add<AudioNode>(g, "Cat", AudCat.Music); var s = g.GetComponent<AudioSource>();
        // 4000 samples at 1000 Hz make a 4 s clip, so SkipTo(0.5f) below moves playback to 2 s.
        s.clip = AudioClip.Create("Loop", 4000, 1, 1000, false);
        s.volume = 0.5f;
        g.SetActive(true); Host.Step(); Assert.True(s.isPlaying);
        // Muting another category leaves the volume alone. Muting Music drops it to 0, and
        // unmuting restores the 0.5 set above rather than 1.
        FireMute(new MuteEventArgs(AudCat.Sfx, true)); Assert.Equal(0.5f, s.volume);
        FireMute(new MuteEventArgs(AudCat.Music, true)); Assert.Equal(0, s.volume);
        FireMute(new MuteEventArgs(AudCat.Music, false)); Assert.Equal(0.5f, s.volume);
        FirePause(); Assert.False(s.isPlaying);
        FireUnpause(new UnpauseEventArgs()); Assert.True(s.isPlaying);
        // With the music-mute pref set, a pause no longer stops this Music node.
        PlayerPrefs.SetInt("MuteMusic", 1);
        FirePause(); Assert.True(s.isPlaying);
        // The pitch follows the 1 to 0.5 change but stays at 0.5 after the 0.5 to 0 change.
        FireTimeScale(new TimeScaleEventArgs(1, 0.5f)); FireTimeScale(new TimeScaleEventArgs(0.5f, 0));
        Assert.Equal(0.5f, s.pitch);
        n.SkipTo(0.5f); Assert.Equal(2, s.time);
        s.clip = null; n.SkipTo(0.5f); Assert.True(Logged("No clip linked on Node"));
    }

    [Fact]
    public void EquipmentEquipsAndWraps()
    {
        var e = new Equipment<string>(Defs, "Eq", "Own");
        // The equipped index is saved under "Eq", so a fresh instance on the same keys reads back
        // 2.
        e.Equip(2); Assert.Equal(2, new Equipment<string>(Defs, "Eq", "Own").Equipped);
        e.Equip(5); Assert.True(Logged("invalid index 5"));
        // With index 2 equipped, GetIndices(1) gives a window of radius 1 around it. Radius 6 is
        // more than five entries can hold and yields only the equipped index.
        Assert.Equal(new[] { 1, 2, 3 }, e.GetIndices(1));
        Assert.Equal(new[] { 2 }, e.GetIndices(6));
        // With index 0 equipped and radius 2, the offsets -2 and -1 wrap to 3 and 4.
        e.Equip(0); Assert.Equal(new[] { 3, 4, 0, 1, 2 }, e.GetIndices(2));
        Assert.Equal((0, 4, 3), (e.WrapIdx(5), e.WrapIdx(-1), e.WrapIdx(3)));
        // DecIdx moves from 0 to 4, so the radius-1 window becomes 3, 4, 0. IncIdx then wraps back
        // to 0.
        e.DecIdx(); Assert.Equal(new[] { 3, 4, 0 }, e.GetIndices(1));
        e.IncIdx(); Assert.Equal(0, e.Equipped);
    }

    [Fact]
    public void EquipmentOwnsSavesAndMerges()
    {
        var e = new Equipment<string>(Defs, "Eq", "Own");
        // Index 0 counts as owned by default. Passing false as the fourth argument starts with
        // nothing owned.
        Assert.Equal((true, 1), (e.IsOwned(0), e.OwnedCount));
        Assert.Equal(0, new Equipment<string>(Defs, "E2", "O2", false).OwnedCount);
        // Ownership is saved under "Own" as an encrypted 512-bit array.
        e.SetOwned(3); Assert.True(Crypto.DecryptBitArray(PlayerPrefs.GetString("Own"), 512)[3]);
        Assert.True(new Equipment<string>(Defs, "Eq", "Own").IsOwned(new[] { 0, 3 }));
        // The array form is true only if every index is owned. Indices outside 0 to 511 count as
        // not owned.
        Assert.False(e.IsOwned(new[] { 0, 1 }) || e.IsOwned(-1) || e.IsOwned(512));
        var ba = new BitArray(512);
        ba[1] = ba[4] = true;
        // Merge adds bits 1 and 4 to the owned 0 and 3, giving 4 owned. It also saves them, since
        // the fresh instance f sees the same four.
        e.Merge(ba);
        var f = new Equipment<string>(Defs, "Eq", "Own");
        Assert.Equal((4, 4, true), (e.OwnedCount, f.OwnedCount, f.IsOwned(new[] { 0, 1, 3, 4 })));
    }

    [Fact]
    public void ShieldsLoadSpendCapAndRefuse()
    {
        // Seeds 2 shields under this key before the HUD loads them.
        PlayerPrefs.SetString("ffc60000", Crypto.EncryptInt32(2));
        var t = Hud().GetComponent<Text>();
        Host.Step(); Assert.Equal((2, "2"), (Shields.Total, t.text));
        // Starting a play spends one shield, taking the total from 2 to 1.
        FirePlay(); Assert.Equal((1, true), (Shields.Total, Shields.Spent));
        // After a shield event with false, the next play spends nothing and clears Spent.
        FireShield(new ShieldEventArgs(false)); FirePlay(); Assert.Equal((1, false), (Shields.Total, Shields.Spent));
        // Subtracting 2 from a total of 1 fails and logs instead.
        Shields.Subtract(2); Assert.True(Logged("Could not subtract 2 shields"));
        FireShieldShower(new ShieldShowerEventArgs(3, 0, false)); Assert.Equal((4, "4"), (Shields.Total, t.text));
        // The total is capped: 4 + 999990 = 999994, and adding 100 more stops at 999999.
        Shields.Add(999990); Shields.Add(100); Assert.Equal(999999, Shields.Total);
    }

    [Fact]
    public void ShieldsBuyOpensTheShopThatScrollsAndCloses()
    {
        GM(); var c = Canvas();
        Hud().ClkBuy();
        var m = c.GetComponentInChildren<ShopMenu>(); var bar = m.GetComponent<Scrollbar>();
        // The single item prefab is instantiated once per shop entry, with each entry's name in
        // the text.
        Assert.Equal(new[] { "Shield10", "Shield100", "Shield1000" }, m.GetComponentsInChildren<ShopItemMenu>().Select(i => i.GetComponent<Text>().text));
        Assert.Equal(1, MainCanvas.GetBackCount());
        // The scrollbar stays at 1 on the first step and is at 0 after the second.
        Host.Step(); Assert.Equal(1, bar.value);
        Host.Step(); Assert.Equal(0, bar.value);
        int n = 0; Action f = () => n++;
        // The handlers are removed right after use because these events are static and would
        // otherwise stay attached in later tests.
        OnShopClose += f; Avatars.OnNewSelection += f;
        m.Deactivate(); Host.Step();
        OnShopClose -= f; Avatars.OnNewSelection -= f;
        // Closing the shop raised both OnShopClose and Avatars.OnNewSelection once (n = 2),
        // emptied the back stack and destroyed the menu on the next step.
        Assert.Equal((2, 0), (n, MainCanvas.GetBackCount()));
        Assert.Null(c.GetComponentInChildren<ShopMenu>());
    }

    [Fact]
    public void ObstacleResetsAndDisablesWithItsShadow()
    {
        var sh = new GameObject("Shadow");
        var o = Obst<Obstacle>(new ObstacleShadow { Obj = sh, Unparent = true, WorldOverride = true, WorldY = 0.1f, FollowX = true, FollowZ = true }, true);
        sh.transform.SetParent(o.transform, false);
        sh.transform.localPosition = new Vector3(1, 2, 3);
        var p = Obst<Obstacle>(null, false);
        // The damaging obstacle and its spawned model child go to the Obstacle tag and layer 9.
        // The plain one stays Untagged on layer 8.
        Host.Step(); Assert.Equal(("Obstacle", 9, 9), (o.tag, o.gameObject.layer, o.transform.GetChild(0).gameObject.layer));
        Assert.Equal(("Untagged", 8), (p.tag, p.gameObject.layer));
        // At start the shadow leaves its parent, keeps its world x and z, and takes WorldY as y:
        // local (1, 2, 3) under an obstacle at the origin becomes (1, 0.1, 3).
        Assert.Null(sh.transform.parent);
        Near(new Vector3(1, 0.1f, 3), sh.transform.position);
        o.Reset(new Vector3(5, 2, 7), Quaternion.identity);
        // Reset to (5, 2, 7) moves the followed x and z, while y stays at WorldY.
        Near(new Vector3(5, 0.1f, 7), sh.transform.position);
        var trig = new GameObject("Reset"); trig.AddComponent<ObstacleReset>();
        trig.SendMessage("OnTriggerEnter", o.GetComponent<Collider>()); trig.SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
        // The reset trigger disables only the damaging obstacle together with its detached shadow.
        Assert.Equal((false, false, true), (o.gameObject.activeSelf, sh.activeSelf, p.gameObject.activeSelf));
        o.transform.position = Vector3.zero;
        // ResetState reactivates both and returns the obstacle to the pose of its last Reset, not
        // to the origin it was moved to.
        o.ResetState(); Assert.True(o.gameObject.activeSelf && sh.activeSelf);
        Near(new Vector3(5, 2, 7), o.transform.position);
        // Destroying the obstacle also destroys its shadow by the next step. Unity's == null
        // reports destroyed objects as null.
        GameObject.Destroy(o.gameObject); Host.Step(); Assert.True(sh == null);
    }

    [Fact]
    public void MoverRollsVelocityAndReappliesIt()
    {
        // Velocity x is rolled between 1 and 3, while z is 2 at both ends and the angular velocity
        // is fixed.
        Func<Mover> make = () => Obst<Mover>(null, false, "VelocityMin", new Vector3(1, 0, 2), "VelocityMax", new Vector3(3, 0, 2), "VelocityAng", new Vector3(0, 1, 0));
        float easy = make().GetComponent<Rigidbody>().velocity.x;
        // Clears the scene so the second mover is rolled under Hard only.
        Host.Reset();
        Difficulty.Curr = Diff.Hard;
        var m = make(); var rb = m.GetComponent<Rigidbody>();
        Vector3 v = rb.velocity;
        // The Hard roll lands above the roll made before Difficulty was set, and still within the
        // maximum of 3.
        Assert.True(v.x > easy && v.x <= 3 && v.z == 2 && rb.angularVelocity.y == 1);
        rb.velocity = rb.angularVelocity = Vector3.zero;
        // ResetState reapplies the velocity rolled at start instead of rolling a new one.
        m.ResetState(); Assert.Equal((v, 1f), (rb.velocity, rb.angularVelocity.y));
    }

    [Fact]
    public void LoopsFollowTheCurveOverTheCycle()
    {
        // A missing curve and a zero cycle are both logged, yet the mover still moves in the 0.5 s
        // checked below.
        var m = Obst<MoverLoop>(null, false, "CycleMin", 0f, "CycleMax", 0f, "EndPosOffset", new Vector3(6, 0, 0));
        Assert.True(Logged("No curve linked") && Logged("Cycle time of 0"));
        var r = Obst<RotatorLoop>(null, false, "Curve", Resources.Load("Curves/LoopLinear"), "CycleMin", 1f, "CycleMax", 2f, "EndRotOffset", new Vector3(0, 80, 0));
        var src = new GameObject("Node").AddComponent<AudioSource>(); // starts after the loop
        src.clip = AudioClip.Create("Loop", 4000, 1, 1000, false);
        Host.Set(r, "AudNode", src.gameObject.AddComponent<AudioNode>());
        // A zero-length step lets the loops start without advancing time.
        Host.Step(0);
        float x = m.transform.position.x, y = r.transform.eulerAngles.y;
        Assert.Equal(y / 80 * 4, src.time, 3); // the start phase of the 4 s clip
        Host.Run(0.5f);
        // Linear: a 3 s cycle goes 1/6 of the way in 0.5 s; the pitch is CycleMin / CycleTime, so the
        // rotator's 1 / pitch s cycle turns 40 * pitch degrees.
        Assert.Equal(1, (m.transform.position.x - x + 6) % 6, 3);
        Assert.Equal(40 * src.pitch, (r.transform.eulerAngles.y - y + 80) % 80, 2);
        m.Reset(new Vector3(20, 0, 0), Quaternion.identity); r.Reset(Vector3.zero, Quaternion.Euler(0, 200, 0));
        Host.Step(); // recycled: both loop from their new spawn pose
        // After recycling, positions stay within the new spawn plus the 6-unit and 80-degree
        // offsets.
        Assert.InRange(m.transform.position.x, 20, 26); Assert.InRange(r.transform.eulerAngles.y, 200, 280);
    }

    [Fact]
    public void PlayerGainsPartsAndLeavesOnRestart()
    {
        GM(); var p = Plr();
        var mesh = p.GetComponentInChildren<SkinnedMeshRenderer>();
        mesh.shadowCastingMode = ShadowCastingMode.Off;
        p.transform.position = Vector3.one;
        FirePlay();
        // A play adds PlayerAudio and PlayerShield and turns the mesh's shadows on.
        Assert.True(p.GetComponent<PlayerAudio>() && p.GetComponent<PlayerShield>() && mesh.shadowCastingMode == ShadowCastingMode.On);
        FireIntro(); Assert.NotNull(p.GetComponent<PlayerIntro>());
        FireGame();
        var rb = p.GetComponent<Rigidbody>();
        Assert.True(p.GetComponent<CapsuleCollider>() && p.GetComponent<PlayerControl>() && p.GetComponent<PlayerMovement>() && p.GetComponent<PlayerRagdoll>());
        // Entering the game adds the physics and control parts, sets their values and moves the
        // player to StartPos and StartRot.
        Assert.Equal((50f, true, 1.2f), (rb.mass, rb.freezeRotation, p.GetComponent<CapsuleCollider>().height));
        Near(Player.StartPos, p.transform.position); Assert.True(Player.StartRot == p.transform.rotation);
        // A restart destroys the player object by the next step.
        FireRestart(); Host.Step(); Assert.True(p == null);
    }

    [Fact]
    public void ForceKnockoutUsesShieldAndFiresOnce()
    {
        GM(); Hud(); Shields.Add(1);
        var p = Plr();
        FirePlay(); FireGame();
        var sh = p.GetComponent<PlayerShield>();
        // The single shield added above is active once the game starts.
        Assert.True(sh.ShieldActive);
        int ko = 0;
        string why = "";
        Action k = () => ko++;
        Action<KnockoutEventArgs> d = e => why += e.Reason;
        OnKnockout += k; OnKnockoutDetailed += d;
        Player.ForceKnockout("Saw"); Player.ForceKnockout("Saw");
        OnKnockout -= k; OnKnockoutDetailed -= d;
        // Two forced knockouts raise one knockout event, report the reason in lower case ("saw")
        // and use up the shield.
        Assert.Equal((1, "saw", false), (ko, why, sh.ShieldActive));
    }

    [Fact]
    public void PlayerControlRunsByTouch()
    {
        GM(); var p = Plr(); FireGame();
        // Sets the touches, advances two steps and reads the resulting run speed along x.
        Func<Touch[], float> run = ts => { Input.SetTouches(ts); Host.Step(); Host.Step(); return p.GetComponent<Rigidbody>().velocity.x; };
        var hard = new Touch { pressure = 1, maximumPossiblePressure = 1 };
        Input.touchPressureSupported = true;
        // Full pressure runs at 3.5 and light pressure (0.1 of 1) at 1.5. No touch, two touches,
        // or a touch while a UI object is selected all give 0.
        Assert.Equal(3.5f, run(new[] { hard }), 3);
        Assert.Equal(1.5f, run(new[] { new Touch { pressure = 0.1f, maximumPossiblePressure = 1 } }), 3);
        Assert.Equal(0, run(new Touch[0]));
        Assert.Equal(0, run(new[] { hard, hard }));
        var es = new GameObject("ES").AddComponent<EventSystem>();
        es.SetSelectedGameObject(es.gameObject); Assert.Equal(0, run(new[] { hard }));
    }

    [Fact]
    public void PlayerControlScreamAutorunKnockout()
    {
        GM(); var p = Plr(); FireGame();
        Func<float> run = () => { Host.Step(); Host.Step(); return p.GetComponent<Rigidbody>().velocity.x; };
        Settings.Mode = GameMode.Scream;
        // In Scream mode a touch does not move the player. The microphone level decides: 0.3 gives
        // the slow 1.5 and 0.8 the normal 3.5.
        Input.SetTouches(new Touch()); Assert.Equal(0, run());
        Microphone.Feed(Enumerable.Repeat(0.3f, 1024).ToArray()); Assert.Equal(1.5f, run(), 3);
        Microphone.Feed(Enumerable.Repeat(0.8f, 1024).ToArray()); Assert.Equal(3.5f, run(), 3);
        Settings.Mode = GameMode.Normal;
        Input.SetTouches();
        // The debug flags are static and are cleared after each check so they don't affect the
        // next case.
        DebugInput.MoveSlow = true; Assert.Equal(1.5f, run(), 3);
        DebugInput.MoveSlow = false; DebugInput.MoveNorm = true; Assert.Equal(3.5f, run(), 3);
        DebugInput.MoveNorm = false;
        // Autorun runs at 3.5 until a knockout, and again after a revive.
        TutorialMove.Autorun = true; Assert.Equal(3.5f, run(), 3);
        FireKnockout(); Assert.Equal(0, run());
        FireRevive(); Assert.Equal(3.5f, run(), 3);
    }

    [Fact]
    public void CamerasHandOverFollowAndZoom()
    {
        var menu = new GameObject("Menu");
        Camera mc = menu.AddComponent<Camera>(), pc = new GameObject("PlrCam").AddComponent<Camera>();
        var mm = menu.AddComponent<MainMenuCamera>();
        pc.enabled = false;
        pc.gameObject.AddComponent<PlayerCamera>();
        var plr = new GameObject("P") { tag = "Player" };
        // An open shop turns the menu camera's bloom off, and closing the shop turns it back on.
        FireShop(new ShopEventArgs(new ShopItem[0], null)); Assert.False(mm.Bloom);
        FireShopClose(); Assert.True(mm.Bloom);
        FirePlay(); FireGame(); Assert.Equal((false, true), (mc.enabled, pc.enabled));
        plr.transform.position = new Vector3(10, 0, 0);
        Host.Step();
        // After one step the player camera sits at offset (-3, 6, -0.75) from the player at (10,
        // 0, 0).
        Near(new Vector3(7, 6, -0.75f), pc.transform.position);
        FireKnockout(); FireRestart(); Assert.Equal((true, false), (mc.enabled, pc.enabled));
        var z = Off("Prize"); var zc = z.AddComponent<Camera>();
        zc.enabled = false;
        var pz = Add<PrizeCamera>(z, "ZoomTarget", plr.transform);
        z.SetActive(true);
        FirePrize(new PrizeEventArgs(true));
        // After one second of zoom the prize camera is within 0.1 of the target's x of 10. Closing
        // the prize disables it and returns it to x 0.
        pz.ZoomIn(); Host.Run(1); Assert.True(zc.enabled && z.transform.position.x > 9.9f);
        FirePrize(new PrizeEventArgs(false)); Assert.Equal((false, 0f), (zc.enabled, z.transform.position.x));
    }

    [Fact]
    public void PrizeMachineRewardsAvatarThenShields()
    {
        GM(); Hud(); Purse(1000);
        var fox = Host.Prefab("Fox");
        fox.tag = "Reward"; fox.AddComponent<Animator>();
        Host.Prefab("Mesh", fox.transform).AddComponent<SkinnedMeshRenderer>();
        // The avatar reward is instantiated from Models/Fox and the shield reward from
        // Pickups/ShieldDefault. Both carry the Reward tag so the test can find them.
        Resources.Add("Models/Fox", fox);
        var shield = Host.Prefab("Shield");
        shield.tag = "Reward"; shield.AddComponent<MeshRenderer>();
        Resources.Add("Pickups/ShieldDefault", shield);
        var ears = new GameObject("Main") { tag = "MainCamera" }.AddComponent<AudioListener>();
        var lin = Resources.Load("Curves/LoopLinear");
        var g = Off("Machine"); var chest = g.AddComponent<Animator>();
        GameObject bg = new GameObject("Bg"), cam = new GameObject("Cam");
        cam.AddComponent<Camera>();
        var pm = Add<PrizeMachine>(g, "PrizeSmasher", Add<PropRotateCurve>(g, "Curve", lin, "PlayOnStart", false), "Gears", new PropRotateCurve[0], "AnmChest", chest, "Bgs", new[] { bg },
            "TfmSpawn", g.transform, "SpawnCurve", lin, "Confetti", new[] { g.AddComponent<ParticleSystem>() }, "Cam", Add<PrizeCamera>(cam, "ZoomTarget", g.transform), "AudSmasher", g.AddComponent<AudioNode>());
        g.SetActive(true);
        var dp = new GameObject("DebugPrize").AddComponent<DebugPrize>();
        // The backgrounds stay hidden until a prize opens. Opening one shows them and disables the
        // main camera's AudioListener.
        Host.Step(); Assert.False(bg.activeSelf);
        dp.ClkPrize(); Assert.True(bg.activeSelf && !ears.enabled);
        bool done = false;
        pm.Play(() => done = true);
        // The callback has not run after 2 s and has run by 2.2 s.
        Host.Run(2); Assert.False(done);
        Host.Run(0.2f);
        var r = GameObject.FindWithTag("Reward");
        Assert.True(done && chest.GetBool("Open") && r.GetComponent<Animator>());
        // The first prize unlocks avatar 1 and takes 500 of the 1000 coins.
        Assert.Equal((1, true, 500), (Avatars.Idx, Avatars.IsUnlockOwned(1), Coins.Total));
        // Closing the prize destroys the reward, hides the backgrounds and re-enables the
        // listener.
        FirePrize(new PrizeEventArgs(false)); Host.Step(); Assert.True(r == null && !bg.activeSelf && ears.enabled);
        // With the avatar owned, the second prize gives shields instead, ending between 2 and 4,
        // and takes the remaining 500 coins.
        dp.ClkPrize(); pm.Play(() => { }); Host.Run(2.2f); Assert.InRange(Shields.Total, 2, 4);
        Assert.Equal(0, Coins.Total);
        Assert.NotNull(GameObject.FindWithTag("Reward").GetComponent<MeshRenderer>());
    }

    [Fact]
    public void WinPrizeCountsDownAndOpensThePrize()
    {
        GM(); Purse(320);
        var g = Off("Win");
        var t = g.AddComponent<Text>(); var b = g.AddComponent<Button>();
        b.interactable = false;
        var w = Add<WinPrize>(g, "BtnIncentive", b, "LocIncentive", g.AddComponent<LocText>());
        g.SetActive(true);
        int n = 0; Action<PrizeEventArgs> f = e => n += e.Open ? 1 : 0;
        OnPrize += f;
        // With 320 coins the text shows the 180 still needed to reach 500.
        Host.Step(); Assert.Equal("180", t.text);
        // This click comes while the button is not interactable and opens no prize.
        b.onClick.Invoke();
        // Adding 180 reaches 500. After the 1.1 s run the button is interactable and highlighted.
        Coins.Add(180); Host.Run(1.1f); Assert.True(b.interactable && w.Highlighted);
        Assert.Equal("Win a prize!", t.text);
        b.onClick.Invoke(); b.onClick.Invoke();
        // Of the two clicks, only one open prize event counts, and the highlight is cleared.
        OnPrize -= f; Assert.Equal((1, false), (n, w.Highlighted));
    }

    [Fact]
    public void WinPrizeIsAvailable()
    {
        GM(); Purse(0);
        // Counts how many of 400 calls report a prize as available.
        Func<int> avail = () => Enumerable.Range(0, 400).Count(i => WinPrize.IsAvailable());
        Assert.Equal(400, avail());
        // With avatar 1 unlocked and no coins, only some calls (60 to 140) succeed, so in that
        // state the result is random. With 500 coins every call succeeds.
        Avatars.SetUnlocks(new[] { 1 }); Assert.InRange(avail(), 60, 140);
        Coins.Add(500); Assert.Equal(400, avail());
    }

    [Fact]
    public void QuestCompletesPaysAndCountsDown()
    {
        GM(); Purse(0);
        // Waits up to 100 × 20 ms = 2 s for server time.
        for (int i = 0; i < 100 && !Settings.IsServerTime(); i++) { Thread.Sleep(20); }
        Assert.False(Quest.IsAvailable());
        var g = Off("Quest");
        var t = g.AddComponent<Text>(); var b = g.AddComponent<Button>();
        g.AddComponent<Image>(); g.AddComponent<IncentiveImg>();
        Add<Quest>(g, "BtnIncentive", b, "LocIncentive", g.AddComponent<LocText>());
        g.SetActive(true); Assert.Equal("Quest: " + QuestTracker.Status, t.text);
        Host.Step(); Assert.Equal("3:00:00", t.text); // the first quest's cooldown, saved before this run
        // Splitting on space and slash puts the knockout reason in st[0] and the goal count in
        // st[2]. For example "saw 0/5" gives saw, 0 and 5.
        string[] st = QuestTracker.Status.Split(' ', '/');
        int goal = int.Parse(st[2]);
        for (int i = 0; i < goal; i++) { FireKnockoutDetailed(new KnockoutEventArgs(st[0])); }
        Assert.True(Quest.IsAvailable());
        // Claiming pays 100 coins per knockout in the goal.
        b.onClick.Invoke(); Assert.Equal(goal * 100, Coins.Total);
        Assert.False(Quest.IsAvailable());
        // The "new quest" message is logged only between 05:00 and 18:00 local time.
        Assert.Equal(DateTime.Now.Hour >= 5 && DateTime.Now.Hour < 18, Logged("A new quest is ready!"));
        Host.Run(55); Assert.Equal("2:59:06", t.text); // refreshed once a second
    }

    [Fact]
    public void PromoLinksAndRewardsUntilClaimed()
    {
        var d = ScriptableObject.CreateInstance<PromoDef>();
        // The default platform gives the iOS link, and Android gives its own.
        d.LinkAos = "aos"; d.LinkAmos = "amos"; d.LinkAxos = "axos"; d.LinkIos = "ios"; Assert.Equal("ios", d.GetLink());
        Application.platform = RuntimePlatform.Android; Assert.Equal("aos", d.GetLink());
        Settings.Xiaomi = true; Assert.Equal("axos", d.GetLink());
        // With both store flags set, the second one's link wins over the first.
        Settings.Amazon = true; Assert.Equal("amos", d.GetLink());
        Settings.Amazon = Settings.Xiaomi = false; Assert.Equal((500, false), (d.GetReward(), d.IsRewarded()));
        // The reward of 500 is paid once. After SetRewarded it is 0.
        d.SetRewarded(); Assert.Equal((0, true), (d.GetReward(), d.IsRewarded()));
        var soon = ScriptableObject.CreateInstance<PromoDef>();
        // A promo marked ComingSoon gives no reward.
        soon.Id = PromoItem.Video; soon.ComingSoon = true; Assert.Equal(0, soon.GetReward());
    }

    [Fact]
    public void CelebrationSpawnsCheerFiresAndCoins()
    {
        var fire = Host.Prefab("Fire");
        fire.AddComponent<ParticleSystem>();
        Resources.Add("Vfx/FireCalm", fire);
        Resources.Add("Pickups/Coin", Host.Prefab("Coin"));
        var end = new GameObject("End");
        end.transform.position = new Vector3(10, 0, 0);
        var g = Off("Chunk");
        Add<Chunk>(g, "Endpoint", end.transform); g.AddComponent<Celebration>();
        g.SetActive(true);
        // The celebration spawns six fires from Vfx/FireCalm, in pairs with lifetime multipliers
        // 5, 7.5 and 15.
        Assert.Equal(new[] { 5, 5, 7.5f, 7.5f, 15, 15 }, g.GetComponentsInChildren<ParticleSystem>().Select(p => p.main.startLifetimeMultiplier));
        // Between one and three coins are spawned under SPCoins.
        Assert.InRange(g.transform.Find("SPCoins").childCount, 1, 3);
        var cheer = g.transform.Find("CheerTrigger");
        Assert.Equal((4.5f, true), (cheer.position.x, cheer.GetComponent<BoxCollider>().isTrigger));
        var p = new GameObject("P") { tag = "Player" }; var a = p.AddComponent<Animator>();
        cheer.gameObject.SendMessage("OnTriggerEnter", p.AddComponent<CapsuleCollider>());
        // A Player-tagged collider entering the cheer trigger sets the CheerFireworks bool on its
        // Animator.
        Assert.True(a.GetBool("CheerFireworks"));
    }

    [Fact]
    public void ChallengeProgressShowsLevel()
    {
        Settings.Mode = GameMode.Challenge;
        PlayerPrefs.SetInt("ChallengeLevel", 2);
        Func<Text> make = () =>
        {
            var g = Off("Progress");
            var x = g.AddComponent<Text>();
            // The LocText key "Level" gives "Level", and ChallengeProgress adds the number.
            Add<LocText>(g, "Key", "Level"); g.AddComponent<ChallengeProgress>();
            g.SetActive(true);
            return x;
        };
        var t = make(); Host.Step();
        // The saved level of 2 is shown one higher.
        Assert.Equal("Level 3", t.text);
        PlayerPrefs.SetInt("ChallengeLevel", 3);
        // The end-of-challenge event re-reads the saved level: 3 becomes "Level 4".
        FireChallenge(new ChallengeEventArgs(ChallengeEventArgs.EChallenge.EndOfChallenge)); Assert.Equal("Level 4", t.text);
        Settings.Mode = GameMode.Normal;
        var u = make();
        // Outside Challenge mode a new ChallengeProgress object is destroyed, while the earlier
        // one survives.
        Host.Step(); Assert.True(u == null && t != null);
    }
}
