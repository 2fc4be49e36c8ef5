using Crystal;
using UnityEngine;

/// <summary>
/// Spawns the chosen obstacle at its own pose.
/// </summary>
public class SpawnObstacle : MonoBehaviour {
  private ObstacleRsc Rsc;

  public void SetRsc(ObstacleRsc rsc) {
    Rsc = rsc;
  }

  public void Activate() {
    if (ResourceNames.IsValid(Rsc, gameObject)) {
      Instantiate(Util.LoadResourceGO(ResourceNames.Get(Rsc)), transform.position, transform.rotation);
    }
  }
}
