/*
 * Loading overlay that plays its closing tweens when the post-play event fires. It listens only
 * while enabled and is destroyed by calling Deactivate.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class PlayLoad : MonoBehaviour {
	[SerializeField] TweenCollection TwnLoad;

	void OnEnable() {
		EventManager.OnPostPlay += RunTweenOuts;
	}

	void OnDisable() {
		EventManager.OnPostPlay -= RunTweenOuts;
	}

	public void Deactivate() {
		Destroy(gameObject);
	}

	private void RunTweenOuts() {
		TwnLoad.RunTweenOuts();
	}
}
