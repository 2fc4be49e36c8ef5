/*
 * Declares a level stream, a text label and a chunk array, with no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class DebugChunk : MonoBehaviour {
  [SerializeField]
  private LevelStream ObstacleStream;

  [SerializeField]
  private Text TxtChunk;

  private ChunkRsc[] ChunkVals;
}
