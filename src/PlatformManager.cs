/*
 * A component whose only member is an empty Awake, so it holds no state.
 */
using UnityEngine;
using Crystal;
using UnityEngine.Purchasing;

public class PlatformManager : MonoBehaviour {
    private void Awake() {
    }
}
