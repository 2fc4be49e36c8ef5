using UnityEngine;

/// <summary>
/// Shown while the game is paused.
/// </summary>
public class PauseMenu : MonoBehaviour {
	public void ClkUnpause() {
		EventManager.FireUnpause(new UnpauseEventArgs());
		Destroy(gameObject);
	}
}
