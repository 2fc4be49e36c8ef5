/*
 * Follows the object tagged Player during a run. It keeps itself at an offset from the player and
 * aims at a point offset from the player, easing both toward their targets with SmoothDamp. Each
 * target is a base value plus an additive adjustment set through SetAddOffset and SetAddLookAt.
 * Starting the game or reviving looks up the player again, and a knockout deactivates the camera
 * and snaps it back to the base values.
 */
using UnityEngine;

public class PlayerCamera : GenericCamera {
  /// <summary>
  /// Offset and LookAt hold the current smoothed values, and the two velocity fields carry
  /// SmoothDamp's state from frame to frame.
  /// </summary>
  private Vector3 Offset;
  private Vector3 LookAt;
  private Vector3 VelOffset;
  private Vector3 VelLookAt;
  private Transform TfmPlayer;

  [SerializeField]
  private Vector3 PrimOffset = new Vector3(-3, 6, -0.75f);

  [SerializeField]
  private Vector3 PrimLookAt = new Vector3(3, 0, 1);

  [SerializeField]
  private Vector3 AddOffset = Vector3.zero;

  [SerializeField]
  private Vector3 AddLookAt = Vector3.zero;

  [SerializeField]
  private float SmoothTime = 1.5f;

  protected override void Awake() {
    base.Awake();
    Reset(true);
  }

  protected override void OnEnable() {
    base.OnEnable();
    EventManager.OnGame += Activate;
    EventManager.OnKnockout += Deactivate;
    EventManager.OnRevive += Activate;
  }

  protected override void OnDisable() {
    base.OnDisable();
    EventManager.OnGame -= Activate;
    EventManager.OnKnockout -= Deactivate;
    EventManager.OnRevive -= Activate;
  }

  protected override void Activate() {
    base.Activate();
    TfmPlayer = GameObject.FindWithTag("Player").transform;
  }

  protected override void Deactivate() {
    base.Deactivate();
    Reset(true);
  }

  private void LateUpdate() {
    // Skipped while the camera is inactive.
    if (Cam.isActiveAndEnabled) {
      // SmoothTime is roughly the time taken to reach the target, 1.5 seconds by default.
      Offset = Vector3.SmoothDamp(Offset, PrimOffset + AddOffset, ref VelOffset, SmoothTime);
      LookAt = Vector3.SmoothDamp(LookAt, PrimLookAt + AddLookAt, ref VelLookAt, SmoothTime);
      transform.position = TfmPlayer.position + Offset;
      transform.LookAt(TfmPlayer.position + LookAt);
    }
  }

  public void SetAddOffset(Vector3 offset) {
    AddOffset = offset;
  }

  public void SetAddLookAt(Vector3 offset) {
    AddLookAt = offset;
  }

  /// <summary>
  /// Clears both additive adjustments. When instant is true it also snaps the current values to the
  /// base ones; otherwise LateUpdate eases back to them.
  /// </summary>
  public void Reset(bool instant) {
    SetAddOffset(Vector3.zero);
    SetAddLookAt(Vector3.zero);
    if (instant) {
      Offset = PrimOffset;
      LookAt = PrimLookAt;
    }
  }
}
