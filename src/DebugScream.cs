/*
 * Shows the Scream mode info text every frame while that mode is active, and otherwise clears the
 * text once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugScream : MonoBehaviour {
  // Components
  private Text TxtScream;

  private void Awake() {
    TxtScream = GetComponent<Text>();
  }

  private void Update() {
    if (Settings.Mode == GameMode.Scream) {
      TxtScream.text = Scream.GetInfo();
    } else if (TxtScream.text != string.Empty) {
      TxtScream.text = string.Empty;
    }
  }
}
