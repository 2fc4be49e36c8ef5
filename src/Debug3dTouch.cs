/*
 * Each frame, writes the current pressure-touch readings and the run-pressure threshold into the
 * Text component on the same object, with every number formatted to three decimal places, for
 * example 0.5 shown as 0.500.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class Debug3dTouch : MonoBehaviour {
  private Text TxtState;
  private const string Precision = "F3";

  private void Awake() {
    TxtState = GetComponent<Text>();
  }

  private void Update() {
    TxtState.text = string.Format(
      "IsPressure={0}, TouchCount={1}, Avg={2}, Max={3}, MaxPoss={4}, Thresh={5}",
      XInput.IsPressure(),
      Input.touchCount,
      XInput.GetPressuresAvg().ToString(Precision),
      XInput.GetPressuresMax().ToString(Precision),
      XInput.GetPressureMaxPossible().ToString(Precision),
      PlayerControl.RunPressure.ToString(Precision));
  }
}
