using Crystal;
using UnityEngine;

/// <summary>
/// Spawns a row of pickups across its box.
/// </summary>
public class SpawnPickup : MonoBehaviour {
  private PickupRsc Rsc;

  public void SetRsc(PickupRsc rsc) {
    Rsc = rsc;
  }

  /// <summary>
  /// Spawns between min and max pickups (inclusive), evenly spread from one side of the box to the
  /// other along the flagged axes (centred on the others), turned by euler, as children.
  /// </summary>
  public void Activate(int min, int max, Bool3 axes, Vector3 euler) {
    GameObject pfb = Util.LoadResourceGO(ResourceNames.Get(Rsc));
    BoxCollider box = GetComponent<BoxCollider>();
    int count = Random.Range(min, max + 1);
    for (int i = 0; i < count; i++) {
      // From -0.5 to 0.5 of the box; a single pickup sits in the middle.
      float f = count > 1 ? (float)i / (count - 1) - 0.5f : 0;
      GameObject pickup = Instantiate(pfb, transform);
      pickup.transform.localPosition = box.center + new Vector3(axes.X ? box.size.x * f : 0, axes.Y ? box.size.y * f : 0, axes.Z ? box.size.z * f : 0);
      pickup.transform.localRotation = Quaternion.Euler(euler);
    }
  }
}
