using UnityEngine;

/// <summary>
/// Base of trigger volumes: hands each collider that enters to OnTrigger.
/// </summary>
public class Trigger : MonoBehaviour {
  private void OnTriggerEnter(Collider c) {
    OnTrigger(c);
  }

  protected virtual void OnTrigger(Collider c) {
  }
}
