/*
 * Button handlers that fire a coin shower or a shield shower event, both using the same amount,
 * icon repeat and multiplier settings.
 */
using UnityEngine;

public class DebugShower : MonoBehaviour {
  [SerializeField]
  private int Amt = 200;
  [SerializeField]
  private int IconRep;
  [SerializeField]
  private bool UseMult;

  public void ClkCoinShower() {
    EventManager.FireCoinShower(new CoinShowerEventArgs(Amt, IconRep, UseMult));
  }

  public void ClkShieldShower() {
    EventManager.FireShieldShower(new ShieldShowerEventArgs(Amt, IconRep, UseMult));
  }
}
