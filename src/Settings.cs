using System;
using System.Diagnostics;
using Crystal;
using UnityEngine;

public enum GameMode { Normal, Challenge, Scream }

/// <summary>
/// Game-wide settings and state: the mode, saved mute flags, whether a run or its gameplay is on,
/// and the start-up time (server time once fetched).
/// </summary>
public static class Settings {
  public static string TimeServer = ServerTime.ServerAddr;
  public static GameMode Mode { get; set; }
  public static bool Amazon, Xiaomi;
  /// <summary>
  /// True from Play to Restart: no shop mid-run.
  /// </summary>
  public static bool IsAction { get; private set; }
  /// <summary>
  /// True from Game or Revive to Knockout.
  /// </summary>
  public static bool IsGameplay { get; private set; }
  /// <summary>
  /// UTC when Time.realtimeSinceStartup was zero.
  /// </summary>
  public static DateTime StartupTime { get; private set; }
  private static volatile bool HasServerTime;
  private static Stopwatch SinceInit;
  private static float InitRealtime;

  /// <summary>
  /// Runs first: loads the audio bank, controls and avatars, follows the game's events and starts
  /// the server time fetch.
  /// </summary>
  public static void Init() {
    AudioBank.Init();
    PlayerControl.Init();
    Avatars.Init();
    EventManager.OnPlay -= ActionOn;
    EventManager.OnPlay += ActionOn;
    EventManager.OnRestart -= ActionOff;
    EventManager.OnRestart += ActionOff;
    EventManager.OnGame -= GameplayOn;
    EventManager.OnGame += GameplayOn;
    EventManager.OnRevive -= GameplayOn;
    EventManager.OnRevive += GameplayOn;
    EventManager.OnKnockout -= GameplayOff;
    EventManager.OnKnockout += GameplayOff;

    InitRealtime = Time.realtimeSinceStartup;
    StartupTime = DateTime.UtcNow.AddSeconds(-InitRealtime);
    HasServerTime = false;
    SinceInit = Stopwatch.StartNew();
    ServerTime.Get(OnServerTime, TimeServer);
  }

  public static bool IsServerTime() {
    return HasServerTime;
  }

  public static bool GetMuteSfx() {
    return PlayerPrefs.GetInt("MuteSfx") == 1;
  }

  public static bool GetMuteMusic() {
    return PlayerPrefs.GetInt("MuteMusic") == 1;
  }

  private static void ActionOn() { IsAction = true; }
  private static void ActionOff() { IsAction = false; }
  private static void GameplayOn() { IsGameplay = true; }
  private static void GameplayOff() { IsGameplay = false; }

  /// <summary>
  /// Runs on the fetch's worker thread; an invalid time keeps the local start-up time.
  /// </summary>
  private static void OnServerTime(DateTime svt) {
    if (ServerTime.IsValid(svt)) {
      StartupTime = svt - SinceInit.Elapsed - TimeSpan.FromSeconds(InitRealtime);
      HasServerTime = true;
    }
  }
}
