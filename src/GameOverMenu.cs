using UnityEngine;

/// <summary>
/// Shown when the game is over.
/// </summary>
public class GameOverMenu : MonoBehaviour {
	public void ClkRestart() {
		EventManager.FireRestart();
		Destroy(gameObject);
	}
}
