/*
 * Holds left and right step handlers whose bodies are empty.
 */
using UnityEngine;

public class DebugPromo : MonoBehaviour {
  public void StepLeft() {
  }
  public void StepRight() {
  }
}
