using UnityEngine;

/// <summary>
/// Keeps its full-screen rect inside the safe area; Sim simulates a device with a notch at the top.
/// </summary>
public class SafeArea : MonoBehaviour {
  public enum SimDevice { None, Notch }

  public static SimDevice Sim;

  private const float NotchFrac = 0.05f;

  private RectTransform Tfm;

  private void Awake() {
    Tfm = GetComponent<RectTransform>();
  }

  /// <summary>
  /// The rect stretches over the screen, so shrinking its height and moving it down by half insets
  /// only the top.
  /// </summary>
  private void Update() {
    float inset = Sim == SimDevice.Notch ? Screen.height * NotchFrac : 0;
    Tfm.sizeDelta = new Vector2(0, -inset);
    Tfm.anchoredPosition = new Vector2(0, -inset / 2);
  }
}
