/*
 * Empty methods whose names let animation events on preview models find a receiver without doing
 * anything.
 */
using UnityEngine;

public class DebugAnimEvents : MonoBehaviour {
  public void DragStop() {
  }

  public void SetRootMotion() {
  }

  public void StepLeft() {
  }

  public void StepRight() {
  }

  public void Wriggle() {
  }
}
