using Crystal;
using UnityEngine;

// Resource ids: each names a prefab or asset in Resources (see ResourceNames.Get).
public enum ObstacleRsc { None, Block, Spinner }
public enum PickupRsc { Coin, Gem, Shield }
public enum ThemeRsc { Default }
public enum ChunkRsc { Start, Celebration }
public enum AvatarRsc { Robot, Fox, Knight }
public enum ControllerRsc { Prize }

/// <summary>
/// Maps resource ids to their paths in Resources.
/// </summary>
public static class ResourceNames {
  public static string Get(ObstacleRsc id) {
    return "Obstacles/" + id;
  }

  public static string Get(PickupRsc id) {
    return "Pickups/" + id;
  }

  public static string Get(AvatarRsc id) {
    return "Models/" + id;
  }

  public static string Get(ControllerRsc id) {
    return "Controllers/" + id;
  }

  /// <summary>
  /// False, with an error naming the object, when no obstacle is set.
  /// </summary>
  public static bool IsValid(ObstacleRsc id, GameObject obj) {
    if (id == ObstacleRsc.None) {
      LogWrap.LogErrorFormat("No obstacle resource set on {0}", obj.name);
      return false;
    }
    return true;
  }
}
