using UnityEngine;

/// <summary>
/// Base of the game cameras: switches its Camera on and off, and keeps a bloom flag (there is no
/// post-processing here).
/// </summary>
public class GenericCamera : MonoBehaviour {
  protected Camera Cam;

  public bool Bloom { get; private set; }

  protected virtual void Awake() {
    Cam = GetComponent<Camera>();
  }

  protected virtual void OnEnable() {
  }

  protected virtual void OnDisable() {
  }

  protected virtual void Activate() {
    Cam.enabled = true;
  }

  protected virtual void Deactivate() {
    Cam.enabled = false;
  }

  protected void BloomOn() {
    Bloom = true;
  }

  protected void BloomOff() {
    Bloom = false;
  }
}
