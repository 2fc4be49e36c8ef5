/*
 * Main menu camera that turns bloom on at start, off when the shop opens and back on when the shop
 * closes. It deactivates on play and reactivates on restart, subscribing to these events in
 * OnEnable and removing the same handlers in OnDisable.
 */
using UnityEngine;

public class MainMenuCamera : GenericCamera {
  protected override void Awake() {
    base.Awake();
    BloomOn();
  }

  protected override void OnEnable() {
    base.OnEnable();
    EventManager.OnPlay += Deactivate;
    EventManager.OnShop += OnShop;
    EventManager.OnShopClose += BloomOn;
    EventManager.OnRestart += Activate;
  }

  protected override void OnDisable() {
    base.OnDisable();
    EventManager.OnPlay -= Deactivate;
    EventManager.OnShop -= OnShop;
    EventManager.OnShopClose -= BloomOn;
    EventManager.OnRestart -= Activate;
  }

  private void OnShop(ShopEventArgs e) {
    BloomOff();
  }
}
