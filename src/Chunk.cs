using UnityEngine;

/// <summary>
/// A piece of level; Endpoint marks where it ends.
/// </summary>
public class Chunk : MonoBehaviour {
  public Transform Endpoint;
}
