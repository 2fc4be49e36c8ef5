using System;
using Crystal;
using UnityEngine;

/// <summary>
/// The avatars: the definitions in Resources/Avatars, which one is equipped and which are owned.
/// </summary>
public static class Avatars {
  private static Equipment<AvatarDef> Items;
  private static Equipment<AvatarDef> Eq {
    get {
      if (Items == null) {
        Init();
      }
      return Items;
    }
  }

  public static event Action OnNewSelection;

  public static void Init() {
    Items = new Equipment<AvatarDef>(Resources.LoadAll<AvatarDef>("Avatars"), "Avatar", "AvatarsOwned");
  }

  public static int Idx { get { return Eq.Equipped; } }

  public static int GetTotal() {
    return Eq.GetTotal();
  }

  public static AvatarDef GetDefinition(int idx) {
    return Eq.GetDefinition(idx);
  }

  public static AvatarDef GetActiveDefinition() {
    return Eq.GetActiveDefinition();
  }

  public static void SetIdx(int idx) {
    Eq.Equip(idx);
  }

  public static bool IsUnlockOwned(int idx) {
    return Eq.IsOwned(idx);
  }

  public static void SetUnlocks(int[] idxs) {
    Eq.SetOwned(idxs);
  }

  /// <summary>
  /// The model prefab of the avatar at idx.
  /// </summary>
  public static GameObject GetRscModel(int idx) {
    return Util.LoadResourceGO(ResourceNames.Get(GetDefinition(idx).Model));
  }

  public static void FireNewSelection() {
    var handler = OnNewSelection;
    if (handler != null) { handler(); }
  }
}
