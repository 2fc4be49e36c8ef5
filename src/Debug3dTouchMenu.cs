/*
 * Debug menu for pressure touch. A toggle creates or destroys a single readout copied from a
 * prefab and placed under the menu's parent canvas. A slider sets PlayerControl.RunPressure, with
 * its maximum set to the highest possible pressure. The readout reference is static, so it
 * survives the menu being closed and reopened, and Start uses it to set the toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class Debug3dTouchMenu : BackMenu {
  [SerializeField]
  private Toggle TglReadout;

  [SerializeField]
  private Text TxtThreshold;

  [SerializeField]
  private Slider SldThreshold;

  [SerializeField]
  private Debug3dTouch Pfb3dTouch;

  /// <summary>
  /// Static, so the spawned readout outlives this menu instance; whether it is null decides the
  /// toggle's starting state.
  /// </summary>
  private static GameObject Txt3dTouch;
  private Transform TfmMainCanvas;

  private void Start() {
    TfmMainCanvas = transform.parent;
    TglReadout.isOn = Txt3dTouch != null;
    if (Txt3dTouch != null) {
      // Moving the readout last among its siblings draws it above the menu that has just opened.
      Txt3dTouch.transform.SetAsLastSibling();
    }
    SldThreshold.maxValue = XInput.GetPressureMaxPossible();
    SldThreshold.value = PlayerControl.RunPressure;
    SetThresholdText();
  }

  public void ClkReadout() {
    if (TglReadout.isOn) {
      // Destroying any earlier readout first means there is never more than one on screen.
      Destroy(Txt3dTouch);
      Txt3dTouch = Instantiate(Pfb3dTouch.gameObject);
      // Passing false keeps the prefab's local layout rather than its world position.
      Txt3dTouch.transform.SetParent(TfmMainCanvas, false);
    } else {
      Destroy(Txt3dTouch);
    }
  }

  public void ClkSlider() {
    PlayerControl.RunPressure = SldThreshold.value;
    SetThresholdText();
  }

  private void SetThresholdText() {
    // Shows RunPressure, which ClkSlider sets from the slider first.
    TxtThreshold.text = PlayerControl.RunPressure.ToString();
  }
}
