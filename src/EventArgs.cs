/*
 * Payloads for the EventManager events. Each class takes its values in the constructor and exposes
 * them through properties with private setters, so listeners cannot reassign them. The classes
 * without members carry no data; only their type tells their event apart.
 */
using Crystal;

// The arguments the game's events carry (see EventManager).

public class MuteEventArgs {
  public MuteEventArgs(AudCat cat, bool mute) { Cat = cat; Mute = mute; }
  public AudCat Cat { get; private set; }
  public bool Mute { get; private set; }
}

public class UnpauseEventArgs {
}

public class TimeScaleEventArgs {
  public TimeScaleEventArgs(float from, float to) { From = from; To = to; }
  public float From { get; private set; }
  public float To { get; private set; }
}

public class ChallengeEventArgs {
  public enum EChallenge { EndOfChallenge }
  /// <summary>
  /// The enum has a single member, so every instance has the same Type.
  /// </summary>
  public ChallengeEventArgs(EChallenge type) { Type = type; }
  public EChallenge Type { get; private set; }
}

public class PrizeEventArgs {
  public PrizeEventArgs(bool open) { Open = open; }
  public bool Open { get; private set; }
}

public class ShopEventArgs {
  /// <summary>
  /// The array is stored as passed, so any change to its elements is seen by every holder of it.
  /// </summary>
  public ShopEventArgs(ShopItem[] items, string offerwallPid) { Items = items; OfferwallPid = offerwallPid; }
  public ShopItem[] Items { get; private set; }
  public string OfferwallPid { get; private set; }
}

public class ShieldEventArgs {
  public ShieldEventArgs(bool active) { Active = active; }
  public bool Active { get; private set; }
}

public class OfferwallEventArgs {
}

public class VsResultEventArgs {
}

public class WaitEventArgs {
  /// <summary>
  /// All four values are set together and none is checked here, so a null id or key passes straight
  /// through.
  /// </summary>
  public WaitEventArgs(bool enable, string id, string locKey, float deactivateDelay) {
    Enable = enable;
    Id = id;
    LocKey = locKey;
    DeactivateDelay = deactivateDelay;
  }
  public bool Enable { get; private set; }
  public string Id { get; private set; }
  public string LocKey { get; private set; }
  public float DeactivateDelay { get; private set; }
}

/// <summary>
/// Amt is the amount added, IconRep how many icons the shower shows, UseMult whether a multiplier
/// applies.
/// </summary>
public class CoinShowerEventArgs {
  /// <summary>
  /// Coins reads Amt and UseMult: with Amt 3, UseMult true and Shields.Mult 2 it adds 6 coins.
  /// IconRep is not read there.
  /// </summary>
  public CoinShowerEventArgs(int amt, int iconRep, bool useMult) { Amt = amt; IconRep = iconRep; UseMult = useMult; }
  public int Amt { get; private set; }
  public int IconRep { get; private set; }
  public bool UseMult { get; private set; }
}

public class ShieldShowerEventArgs {
  /// <summary>
  /// Same shape as the coin shower arguments, carried on the shield shower event.
  /// </summary>
  public ShieldShowerEventArgs(int amt, int iconRep, bool useMult) { Amt = amt; IconRep = iconRep; UseMult = useMult; }
  public int Amt { get; private set; }
  public int IconRep { get; private set; }
  public bool UseMult { get; private set; }
}

public class PermitEventArgs {
  public PermitEventArgs(Permission permission, bool granted) { Permission = permission; Granted = granted; }
  public Permission Permission { get; private set; }
  public bool Granted { get; private set; }
}

public class KnockoutEventArgs {
  public KnockoutEventArgs(string reason) { Reason = reason; }
  public string Reason { get; private set; }
}

public class RewardEventArgs {
  /// <summary>
  /// Incentive.FireReward passes the incentive's class name in lower case, so a subclass named
  /// DailyGift sends "dailygift".
  /// </summary>
  public RewardEventArgs(string source) { Source = source; }
  public string Source { get; private set; }
}
