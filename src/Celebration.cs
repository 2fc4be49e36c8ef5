/*
 * Builds decoration around the Chunk endpoint as soon as the object wakes: a trigger that makes
 * the player cheer, six calm fire effects and a pickup spawner, all parented to this object.
 */
using UnityEngine;

public class Celebration : MonoBehaviour {
  private void Awake() {
    Spawn(GetComponent<Chunk>().Endpoint);
  }

  private void Spawn(Transform endpoint) {
    GameObject cheer = SpawnTrigger("CheerTrigger", endpoint.position + new Vector3(-5.5f, 0, 0), new Vector3(0, 1, 0), new Vector3(1, 2, 2));
    PlayerTrigger trigger = cheer.AddComponent<PlayerTrigger>();
    trigger.SetTrigger(PlayerAction.CheerFireworks, false);

    // Each multiplier pairs with the offset at the same index, so the fires stand in mirrored
    // pairs at z ±1.35, and the pair nearest the endpoint, at x -1, lives three times as long.
    float[] lifeMults = { 1, 1, 1.5f, 1.5f, 3, 3 };
    Vector3[] offsets = {
      new Vector3(-6, 0.65f, 1.35f),
      new Vector3(-6, 0.65f, -1.35f),
      new Vector3(-3.5f, 0.65f, 1.35f),
      new Vector3(-3.5f, 0.65f, -1.35f),
      new Vector3(-1, 0.65f, 1.35f),
      new Vector3(-1, 0.65f, -1.35f)
    };
    for (int i = 0; i < offsets.Length; i++) {
      GameObject fire = Instantiate(Vfx.PfbFireCalm, endpoint.position + offsets[i], transform.rotation);
      fire.transform.SetParent(transform);
      foreach (ParticleSystem ps in fire.GetComponentsInChildren<ParticleSystem>()) {
        ParticleSystem.MainModule main = ps.main;
        main.startLifetimeMultiplier *= lifeMults[i];
      }
    }

    // On Hard or above there is a 5% chance that the pickups are gems instead of coins.
    PickupRsc rsc = Difficulty.Curr >= Diff.Hard && Random.Range(0f, 1f) < 0.05f ? PickupRsc.Gem : PickupRsc.Coin;
    GameObject coins = SpawnTrigger("SPCoins", endpoint.position + new Vector3(-3.5f, 0.5f, 0), Vector3.zero, new Vector3(2.5f, 0, 0));
    SpawnPickup spawn = coins.AddComponent<SpawnPickup>();
    spawn.SetRsc(rsc);
    spawn.Activate(1, 3, new Bool3(true, false, false), Vector3.zero);
  }

  /// <summary>
  /// Creates an empty child at pos with a trigger BoxCollider of the given local centre and size.
  /// </summary>
  private GameObject SpawnTrigger(string objName, Vector3 pos, Vector3 centre, Vector3 size) {
    GameObject obj = new GameObject(objName);
    obj.transform.position = pos;
    obj.transform.SetParent(transform);
    BoxCollider col = obj.AddComponent<BoxCollider>();
    col.isTrigger = true;
    col.center = centre;
    col.size = size;
    return obj;
  }
}
