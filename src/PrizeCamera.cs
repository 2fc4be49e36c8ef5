/*
 * Camera for the prize screen. A prize event activates it when the prize opens and deactivates it
 * otherwise. ZoomIn starts moving it toward a target on each LateUpdate, and deactivation stops
 * the zoom and puts the camera back at the position captured in Awake.
 */
using UnityEngine;

public class PrizeCamera : GenericCamera {
  [SerializeField]
  private Transform ZoomTarget;

  [SerializeField]
  private float ZoomSpeed = 10;

  private Vector3 StartPos;
  private bool Zooming;

  protected override void Awake() {
    base.Awake();
    StartPos = transform.position;
  }

  protected override void OnEnable() {
    base.OnEnable();
    EventManager.OnPrize += OnPrize;
  }

  protected override void OnDisable() {
    base.OnDisable();
    EventManager.OnPrize -= OnPrize;
  }

  protected override void Deactivate() {
    base.Deactivate();
    ZoomReset();
  }

  private void LateUpdate() {
    if (Zooming) {
      // Each frame closes a fraction of the remaining gap equal to deltaTime times ZoomSpeed; at
      // 0.02 seconds and speed 10 that is 20 percent, so the camera slows as it approaches the
      // target.
      transform.position = Vector3.Lerp(transform.position, ZoomTarget.position, Time.deltaTime * ZoomSpeed);
    }
  }

  private void OnPrize(PrizeEventArgs e) {
    if (e.Open) {
      Activate();
    } else {
      Deactivate();
    }
  }

  public void ZoomIn() {
    Zooming = true;
  }

  private void ZoomReset() {
    Zooming = false;
    transform.position = StartPos;
  }
}
