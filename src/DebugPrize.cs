/*
 * Fires a prize event with Open true after switching off the main camera's AudioListener, and
 * switches the listener back on when a prize event reports Open false.
 */
using UnityEngine;

public class DebugPrize : MonoBehaviour {
  // Components
  private AudioListener AudMain;

  private void Awake() {
    AudMain = GameObject.FindWithTag("MainCamera").GetComponent<AudioListener>();
  }

  private void OnEnable() {
    EventManager.OnPrize += OnPrize;
  }
  private void OnDisable() {
    EventManager.OnPrize -= OnPrize;
  }

  public void ClkPrize() {
    AudMain.enabled = false;
    EventManager.FirePrize(new PrizeEventArgs(true));
  }

  private void OnPrize(PrizeEventArgs e) {
    if (!e.Open) {
      AudMain.enabled = true;
    }
  }
}
