/*
 * Swaps a character between animated movement and a physics ragdoll, and can slide it along x with
 * a rail following it. Awake copies a ragdoll rig into the hierarchy, gathers the rig's
 * rigidbodies and colliders apart from the character's own, and then starts deactivated.
 */
using Crystal;
using System.Collections.Generic;
using UnityEngine;

public class DebugRagdoll : MonoBehaviour {
  [SerializeField]
  private Transform Rail;
  [SerializeField]
  private GameObject PfbRtRagdoll;
  [SerializeField]
  private float RailSpeed = 3;

  // Components
  private Animator Anim;
  private Rigidbody MoveRbody;
  private Collider MoveCol;
  private List<Rigidbody> RagdollRbody;
  private List<Collider> RagdollCol;
  private Rigidbody RagdollRoot;

  private void Awake() {
    // Runs before the child searches below so that the copied rig's bodies and colliders are
    // included; GetComponentsInChildren also returns this object's own components, hence the
    // removals.
    CopyRagdoll(PfbRtRagdoll);
    Anim = GetComponent<Animator>();
    MoveRbody = GetComponent<Rigidbody>();
    MoveCol = GetComponent<Collider>();
    RagdollRbody = new List<Rigidbody>(GetComponentsInChildren<Rigidbody>());
    RagdollRbody.Remove(MoveRbody);
    RagdollCol = new List<Collider>(GetComponentsInChildren<Collider>());
    RagdollCol.Remove(MoveCol);
    RagdollRoot = Util.FindChild("Robo01Hub001", transform).GetComponent<Rigidbody>();
    Deactivate();
  }

  public void Activate() {
    Enable(true);
  }
  public void ActivateRail() {
    Enable(true, true);
  }
  public void Deactivate() {
    Enable(false);
  }
  /// <summary>
  /// Enabling makes the rig bodies dynamic and freezes the movement body; rail mode keeps the hub
  /// kinematic and without gravity, so it stays fixed while the limbs hang.
  /// </summary>
  private void Enable(bool enable, bool rail = false) {
    foreach (Rigidbody rbody in RagdollRbody) {
      rbody.isKinematic = !enable;
      if (rail && rbody == RagdollRoot) {
        rbody.useGravity = false;
        rbody.isKinematic = true;
      } else if (rbody == RagdollRoot) {
        rbody.useGravity = true;
      }
    }
    foreach (Collider col in RagdollCol) {
      col.enabled = enable;
    }
    Anim.enabled = !enable;
    MoveRbody.isKinematic = !enable;
    MoveRbody.detectCollisions = !enable;
    MoveRbody.useGravity = !enable;
    if (enable) {
      MoveRbody.velocity = Vector3.zero;
      MoveRbody.angularVelocity = Vector3.zero;
    }
    MoveCol.enabled = !enable;
  }

  private void FixedUpdate() {
    if (!XInput.IsGuiSelected() && XInput.HeldCount() == 1) {
      float dir = Input.GetMouseButton(1) ? -1 : 1;
      // With RailSpeed 3 and a 0.02 s fixed step the body moves 0.06 units per step; holding the
      // right mouse button reverses the direction.
      MoveRbody.MovePosition(transform.position + new Vector3(dir * RailSpeed * Time.deltaTime, 0, 0));
      Rail.position = new Vector3(MoveRbody.position.x, Rail.position.y, Rail.position.z);
    }
  }

  private void CopyRagdoll(GameObject pfbRig) {
    if (pfbRig != null) {
      Transform trans = transform.Find(pfbRig.name);
      GameObject obj = Instantiate(pfbRig, trans.position, trans.rotation);
      obj.transform.parent = transform;
      transform.Find("Robot01_Tinker").GetComponent<SkinnedMeshRenderer>().rootBone = obj.transform;
    }
  }
}
