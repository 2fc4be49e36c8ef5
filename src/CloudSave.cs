/*
 * Deactivate destroys the whole game object holding this component.
 */
using Crystal;
using UnityEngine;

public class CloudSave : MonoBehaviour {
  public void Deactivate() {
    Destroy(gameObject);
  }
}
