/*
 * On start, fires the play and game events, then gives the spawn point its obstacle resource
 * before activating it.
 */
using UnityEngine;
using Crystal;

public class DebugAudio : MonoBehaviour {
  [SerializeField]
  private SpawnObstacle SpawnPt;

  [SerializeField]
  private ObstacleRsc Rsc;

  private void Start() {
    EventManager.FirePlay();
    EventManager.FireGame();
    SpawnPt.SetRsc(Rsc);
    SpawnPt.Activate();
  }
}
