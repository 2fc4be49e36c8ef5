using UnityEngine;

/// <summary>
/// Offers a revive after a knockout.
/// </summary>
public class ReviveMenu : MonoBehaviour {
	/// <summary>
	/// Declines the revive, so the game is over.
	/// </summary>
	public void Deactivate() {
		EventManager.FireGameOver();
		Destroy(gameObject);
	}
}
