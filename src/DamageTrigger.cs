using UnityEngine;

/// <summary>
/// Marks an obstacle as harmful; only its presence is read.
/// </summary>
public class DamageTrigger : MonoBehaviour {
}
