using UnityEngine;

public enum PlayerAction { CheerFireworks }

/// <summary>
/// When the player enters, it performs the action (sets its Animator bool of that name); once
/// unless set to repeat.
/// </summary>
public class PlayerTrigger : Trigger {
  private PlayerAction Action;
  private bool Repeat;
  private bool Done;

  public void SetTrigger(PlayerAction action, bool repeat) {
    Action = action;
    Repeat = repeat;
  }

  protected override void OnTrigger(Collider c) {
    if (c.tag == "Player" && (Repeat || !Done)) {
      Done = true;
      c.GetComponent<Animator>().SetBool(Action.ToString(), true);
    }
  }
}
