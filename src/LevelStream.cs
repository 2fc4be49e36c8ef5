using UnityEngine;

/// <summary>
/// The stream of level chunks; only referenced as a field type.
/// </summary>
public class LevelStream : MonoBehaviour {
}
