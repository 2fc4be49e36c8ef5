/*
 * Shows the challenge's logical level through the LocText on the same object, refreshing it in
 * Awake and after each end-of-challenge event received while enabled.
 */
using Crystal;
using UnityEngine;

public class ChallengeProgress : MonoBehaviour {
  private LocText LocChallenge;

  void Awake() {
    LocChallenge = GetComponent<LocText>();
    Refresh();
  }

  void OnEnable() {
    EventManager.OnChallenge += OnChallenge;
  }

  void OnDisable() {
    EventManager.OnChallenge -= OnChallenge;
  }

  void Start() {
    // Outside challenge mode the whole game object is destroyed, not just this component.
    if (Settings.Mode != GameMode.Challenge) {
      Destroy(gameObject);
    }
  }

  private void OnChallenge(ChallengeEventArgs e) {
    if (e.Type == ChallengeEventArgs.EChallenge.EndOfChallenge) {
      Refresh();
    }
  }

  private void Refresh() {
    LocChallenge.SetVars(Challenge.GetLogicalLevel());
  }
}
