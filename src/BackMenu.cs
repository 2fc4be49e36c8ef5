using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu on the main canvas's back stack while enabled; going back clicks its back button.
/// </summary>
public class BackMenu : MonoBehaviour {
	[SerializeField] Button BtnBack;

	protected virtual void OnEnable() {
		MainCanvas.BackStack.Add(this);
	}

	protected virtual void OnDisable() {
		MainCanvas.BackStack.Remove(this);
	}

	internal void Back() {
		BtnBack.onClick.Invoke();
	}
}
