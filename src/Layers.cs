using UnityEngine;

public enum PhysLayer { Platform = 8, Obstacle = 9 }

public static class Layers {
  /// <summary>
  /// Sets the layer on the object and all its children.
  /// </summary>
  public static void SetLayer(GameObject obj, PhysLayer layer) {
    obj.layer = (int)layer;
    for (int i = 0; i < obj.transform.childCount; i++) {
      SetLayer(obj.transform.GetChild(i).gameObject, layer);
    }
  }
}
