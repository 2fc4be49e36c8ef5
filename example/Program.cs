/*
 * Builds a small main scene entirely in code and then drives it: a manager, a shield HUD, a coin
 * counter, a debug shower, menu and player cameras, a player with a child mesh, and a play button.
 * The order of creation matters, because Unity runs Awake as each component is added to an active
 * object. After one step it triggers a shield shower, presses play, runs three seconds and forces
 * a knockout. After each stage it prints camera, component, position, ragdoll and shield state.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part only: builds a small main scene as a scene file would, clicks play, steps
/// frames, fires a knockout, prints what changed and quits.
/// </summary>
static class Program
{
    static void Main()
    {
        // Created first so that Settings.Init runs in its Awake before any later component reads
        // settings.
        new GameObject("GameManager").AddComponent<GameManager>();
        var hud = new GameObject("Shields");
        // Kept inactive while its parts are added, so Shields does not wake until its tween link
        // is in place; it is activated again once that is done.
        hud.SetActive(false);
        hud.AddComponent<Text>();
        hud.AddComponent<AudioSource>();
        Host.Set(hud.AddComponent<Shields>(), "TwnShieldsLink", hud.AddComponent<Crystal.TweenCollection>());
        hud.SetActive(true);
        var coins = new GameObject("Coins");
        coins.AddComponent<Text>();
        coins.AddComponent<Coins>();
        var shower = new GameObject("DebugShower").AddComponent<DebugShower>();
        Host.Set(shower, "Amt", 3);
        var menuCam = new GameObject("MainMenuCamera");
        menuCam.AddComponent<Camera>();
        menuCam.AddComponent<MainMenuCamera>();
        var plrCam = new GameObject("PlayerCamera") { tag = "PlayerCamera" };
        // Starts disabled, so only the menu camera is on in the first printout.
        plrCam.AddComponent<Camera>().enabled = false;
        plrCam.AddComponent<PlayerCamera>();
        var player = new GameObject("Player");
        player.AddComponent<Animator>();
        new GameObject("Mesh").AddComponent<SkinnedMeshRenderer>().transform.SetParent(player.transform);
        player.AddComponent<Player>();
        var play = new GameObject("PlayBuy").AddComponent<PlayBuy>();

        Host.Step();
        shower.ClkShieldShower();
        Print("Main menu", player, menuCam, plrCam);
        play.ClkPlayBuy();
        Host.Run(3);
        Print("After play and 3 s", player, menuCam, plrCam);
        Player.ForceKnockout("Example");
        Host.Step();
        Print("After knockout", player, menuCam, plrCam);
        Host.Quit();
    }

    static void Print(string title, GameObject player, GameObject menuCam, GameObject plrCam)
    {
        Console.WriteLine("== " + title);
        Console.WriteLine("  cameras: menu {0}, player {1}", menuCam.GetComponent<Camera>().enabled ? "on" : "off", plrCam.GetComponent<Camera>().enabled ? "on" : "off");
        // Keeps only the components on the player object itself, which leaves out the renderer on
        // the child mesh.
        Console.WriteLine("  player parts: " + string.Join(", ", player.GetComponentsInChildren<Component>().Where(c => c.gameObject == player).Select(c => c.GetType().Name)));
        Console.WriteLine("  player at {0}, ragdolled {1}", player.transform.position.ToString("F2"), player.GetComponent<PlayerRagdoll>() != null && player.GetComponent<PlayerRagdoll>().IsRagdolled);
        Console.WriteLine("  shields {0}, shield on player {1}, gameplay {2}", Shields.Total, player.GetComponent<PlayerShield>() != null && player.GetComponent<PlayerShield>().ShieldActive, Settings.IsGameplay);
    }
}
