using UnityEngine;

/// <summary>
/// The start: the first object of the scene sets the game up before anything else uses it.
/// </summary>
public class GameManager : MonoBehaviour {
  private void Awake() {
    Settings.Init();
  }
}
