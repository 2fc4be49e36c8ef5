/*
 * Pairs each static event with a FireX method that raises it. Each raiser copies the delegate to a
 * local before the null check, so a listener removed between the check and the call cannot leave a
 * null to invoke; with no listeners the call does nothing. Listeners run at once on the caller's
 * thread in subscription order, and an exception in one skips the rest and reaches the caller.
 * Because the events are static they outlive any scene, so components must unsubscribe, as Coins
 * does in OnDisable, or a destroyed listener keeps being called.
 */
using System;

/// <summary>
/// The game's events: each FireX calls the listeners of OnX, if any.
/// </summary>
public static class EventManager {
  public static event Action OnPlay;
  /// <summary>
  /// Parameterless events like this one carry no data; listeners learn only that the moment
  /// happened.
  /// </summary>
  public static void FirePlay() { var handler = OnPlay; if (handler != null) { handler(); } }

  public static event Action OnPostPlay;
  /// <summary>
  /// Each raiser stands alone: firing OnPlay does not raise OnPostPlay, so callers decide their
  /// order.
  /// </summary>
  public static void FirePostPlay() { var handler = OnPostPlay; if (handler != null) { handler(); } }

  public static event Action OnIntro;
  public static void FireIntro() { var handler = OnIntro; if (handler != null) { handler(); } }

  public static event Action OnGame;
  public static void FireGame() { var handler = OnGame; if (handler != null) { handler(); } }

  public static event Action OnKnockout;
  /// <summary>
  /// Separate from OnKnockoutDetailed; firing one does not raise the other, so a caller wanting
  /// both must fire both.
  /// </summary>
  public static void FireKnockout() { var handler = OnKnockout; if (handler != null) { handler(); } }

  public static event Action OnRevive;
  public static void FireRevive() { var handler = OnRevive; if (handler != null) { handler(); } }

  public static event Action OnRestart;
  public static void FireRestart() { var handler = OnRestart; if (handler != null) { handler(); } }

  public static event Action OnPause;
  public static void FirePause() { var handler = OnPause; if (handler != null) { handler(); } }

  public static event Action OnShopClose;
  public static void FireShopClose() { var handler = OnShopClose; if (handler != null) { handler(); } }

  public static event Action OnDragStop;
  public static void FireDragStop() { var handler = OnDragStop; if (handler != null) { handler(); } }

  public static event Action OnGameOver;
  public static void FireGameOver() { var handler = OnGameOver; if (handler != null) { handler(); } }

  public static event Action<MuteEventArgs> OnMute;
  /// <summary>
  /// Listeners get the category and the new mute flag; this method itself changes no setting.
  /// </summary>
  public static void FireMute(MuteEventArgs e) { var handler = OnMute; if (handler != null) { handler(e); } }

  public static event Action<UnpauseEventArgs> OnUnpause;
  public static void FireUnpause(UnpauseEventArgs e) { var handler = OnUnpause; if (handler != null) { handler(e); } }

  public static event Action<TimeScaleEventArgs> OnTimeScale;
  public static void FireTimeScale(TimeScaleEventArgs e) { var handler = OnTimeScale; if (handler != null) { handler(e); } }

  public static event Action<ChallengeEventArgs> OnChallenge;
  public static void FireChallenge(ChallengeEventArgs e) { var handler = OnChallenge; if (handler != null) { handler(e); } }

  public static event Action<PrizeEventArgs> OnPrize;
  public static void FirePrize(PrizeEventArgs e) { var handler = OnPrize; if (handler != null) { handler(e); } }

  public static event Action<ShopEventArgs> OnShop;
  public static void FireShop(ShopEventArgs e) { var handler = OnShop; if (handler != null) { handler(e); } }

  public static event Action<ShieldEventArgs> OnShield;
  public static void FireShield(ShieldEventArgs e) { var handler = OnShield; if (handler != null) { handler(e); } }

  public static event Action<OfferwallEventArgs> OnOfferwall;
  public static void FireOfferwall(OfferwallEventArgs e) { var handler = OnOfferwall; if (handler != null) { handler(e); } }

  public static event Action<VsResultEventArgs> OnVsResult;
  public static void FireVsResult(VsResultEventArgs e) { var handler = OnVsResult; if (handler != null) { handler(e); } }

  public static event Action<WaitEventArgs> OnWait;
  public static void FireWait(WaitEventArgs e) { var handler = OnWait; if (handler != null) { handler(e); } }

  public static event Action<CoinShowerEventArgs> OnCoinShower;
  /// <summary>
  /// While enabled, Coins adds to its total on each call, so firing twice adds the amount twice.
  /// </summary>
  public static void FireCoinShower(CoinShowerEventArgs e) { var handler = OnCoinShower; if (handler != null) { handler(e); } }

  public static event Action<ShieldShowerEventArgs> OnShieldShower;
  public static void FireShieldShower(ShieldShowerEventArgs e) { var handler = OnShieldShower; if (handler != null) { handler(e); } }

  public static event Action<PermitEventArgs> OnPermit;
  public static void FirePermit(PermitEventArgs e) { var handler = OnPermit; if (handler != null) { handler(e); } }

  public static event Action<KnockoutEventArgs> OnKnockoutDetailed;
  /// <summary>
  /// Listeners receive the reason string unchanged, and a null reason is passed through.
  /// </summary>
  public static void FireKnockoutDetailed(KnockoutEventArgs e) { var handler = OnKnockoutDetailed; if (handler != null) { handler(e); } }

  public static event Action<RewardEventArgs> OnReward;
  /// <summary>
  /// Incentive.FireReward raises this with its own lower-cased type name as the source.
  /// </summary>
  public static void FireReward(RewardEventArgs e) { var handler = OnReward; if (handler != null) { handler(e); } }
}
