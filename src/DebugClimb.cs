/*
 * Offers two public calls that set the Intro and Climb boolean parameters on two separate
 * animators, using parameter hashes computed once in Awake.
 */
using UnityEngine;

public class DebugClimb : MonoBehaviour {
  [SerializeField]
  private Animator AnimIntro;

  [SerializeField]
  private Animator AnimClimb;

  private int HashClimb;
  private int HashIntro;

  private void Awake() {
    HashClimb = Animator.StringToHash("Climb");
    HashIntro = Animator.StringToHash("Intro");
  }

  public void Intro() {
    AnimIntro.SetBool(HashIntro, true);
  }

  public void Climb() {
    AnimClimb.SetBool(HashClimb, true);
  }
}
