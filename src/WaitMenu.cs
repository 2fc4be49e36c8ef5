/*
 * Wait message tied to an Id. It closes when a matching disable event arrives, and can show a
 * final message first.
 */
using UnityEngine;
using System.Collections;
using Crystal;

public class WaitMenu : MonoBehaviour {
	[SerializeField] LocText LocMsg;

	public string Id { get; private set; }

	void OnEnable() {
		EventManager.OnWait += OnWait;
	}

	void OnDisable() {
		EventManager.OnWait -= OnWait;
	}

	void Deactivate() {
		Destroy(gameObject);
	}

	IEnumerator DeactivateAfter(float delay) {
		yield return new WaitForSeconds(delay);
		Deactivate();
	}
	
	public void Set(string id, string locKey) {
		Id = id;
		if (locKey != null) {
			LocMsg.SetKey(locKey);
		}
	}

	private void OnWait(WaitEventArgs e) {
		// Enable events are ignored. If Set was never called, the Id is null and matches only
		// events whose Id is also null.
		if (!e.Enable && e.Id == Id) {
			if (e.LocKey != null) {
				LocMsg.SetKey(e.LocKey);
			}

			// A delay of zero or less closes the message at once.
			if (e.DeactivateDelay > 0) {
				StartCoroutine(DeactivateAfter(e.DeactivateDelay));
			} else {
				Deactivate();
			}
		}
	}
}
