using System;
using System.Collections;
using Crystal;
using UnityEngine;

/// <summary>
/// Generic class for equipment that you can click through and that.
/// </summary>
public class Equipment<T> {
  /// <summary>
  /// Every index used by this class refers to a position in this array.
  /// </summary>
  private T[] Defs; // all items
  public const int OwnedSize = 512;
  string KeyEquipped;
  string KeyOwned;

  public Equipment(T[] defs, string keyEquipped, string keyOwned, bool firstItemFree = true) {
    Defs = defs;
    KeyEquipped = keyEquipped;
    KeyOwned = keyOwned;
    // Equipped and Owned must be loaded before RefreshOwned and IsOwned run below.
    Equipped = GetEquipped();
    Owned = GetOwned();
    RefreshOwned();

    // first item is free by default
    if (firstItemFree && !IsOwned(0)) {
      SetOwned(0);
    }
  }

  public int Equipped {
    get; private set;
  }
  public BitArray Owned {
    get; private set;
  }
  public int OwnedCount {
    get; private set;
  }

  /// <summary>
  /// Returns the definition for a given index
  /// </summary>
  public T GetDefinition(int idx) {
    return Defs[idx];
  }

  /// <summary>
  /// Returns the definition of the equipped item.
  /// </summary>
  public T GetActiveDefinition() {
    return GetDefinition(Equipped);
  }

  /// <summary>
  /// Returns the array size of the total possible definitions.
  /// </summary>
  public int GetTotal() {
    return Defs.Length;
  }

  /// <summary>
  /// Sets the equipped item to this index. If the index is invalid an error is logged to console.
  /// </summary>
  public void Equip(int idx) {
    if (IsValidIdx(idx)) {
      Equipped = idx;
      SaveEquipped();

    } else {
      LogWrap.LogError("Could not set invalid index " + idx);
    }
  }

  /// <summary>
  /// Save the equipped item. 
  /// </summary>
  private void SaveEquipped() {
    PlayerPrefs.SetString(KeyEquipped, Crypto.EncryptInt32(Equipped));
  }

  /// <summary>
  /// Retrieve the last equipped item from PlayerPrefs.
  /// </summary>
  private int GetEquipped() {
    // A stored index that is out of range for the current Defs falls back to 0, as does a missing
    // key.
    return ValidateIdx(PlayerPrefs.HasKey(KeyEquipped)
    ? Crypto.DecryptInt32(PlayerPrefs.GetString(KeyEquipped))
    : 0);
  }

  /// <summary>
  /// Returns an array of the surrounding positions (+/-) based upon the current index. The array will be of (numAdj*2)+1 in length, where indices[numAdj] will be the actual equipped item.
  /// </summary>
  /// <param name="numAdj">The number of adjacent indices each way from the center.</param>
  public int[] GetIndices(int numAdj) {

    // For example, with Equipped 0, numAdj 2 and 5 definitions, the result is 3,4,0,1,2.
    if (numAdj < 0 || numAdj > Defs.Length) {
      LogWrap.LogErrorFormat("Number of requested adjacent indices is invalid ({0} from list size {1}). Returning current index only.", numAdj, Defs.Length);
      return new int[] { Equipped };
    }

    int[] indices = new int[numAdj * 2 + 1];
    int idx = Equipped - numAdj;

    // Only wraps once, so it stays correct only while numAdj does not exceed Defs.Length.
    if (idx < 0)
      idx = Defs.Length + idx;

    for (int i = 0; i < indices.Length; ++i) {
      if (IsValidIdx(idx)) {
        indices[i] = idx;
      } else {
        // Resets idx to 0 so that the forward walk wraps past the end of Defs.
        indices[i] = idx = 0;
      }
      idx++;
    }

    return indices;
  }

  /// <summary>
  /// Wrap the index to stay in bounds.
  /// </summary>
  public int WrapIdx(int idx) {
    // Wraps a single step only: Defs.Length becomes 0 and -1 becomes Defs.Length - 1, but any
    // index further out becomes one of those ends too.
    return idx >= Defs.Length ? 0 : idx < 0 ? Defs.Length - 1 : idx;
  }

  /// <summary>
  /// Ensure the index is in range by returning a zero-based index if it is not.
  /// </summary>
  public int ValidateIdx(int idx) {
    return IsValidIdx(idx) ? idx : 0;
  }

  /// <summary>
  /// Checks if an index is valid (in range).
  /// </summary>
  private bool IsValidIdx(int idx) {
    return idx >= 0 && idx < Defs.Length;
  }

  /// <summary>
  /// Increment the equipped index, wrapping around at the end.
  /// </summary>
  public void IncIdx() {
    // Unlike Equip, this neither validates nor saves the new index.
    Equipped++;
    if (Equipped >= Defs.Length)
      Equipped = 0; // wrap around
  }

  /// <summary>
  /// Decrement the equipped index, wrapping around at the beginning.
  /// </summary>
  public void DecIdx() {
    Equipped--;
    if (Equipped < 0)
      Equipped = Defs.Length - 1; // wrap around
  }

  public void SetOwned(int idx) {
    // Set throws for an index that is negative or at least OwnedSize.
    Owned.Set(idx, true);
    RefreshOwned();
    SaveOwned();
  }

  public void SetOwned(int[] idxs) {
    for (int i = 0; i < idxs.Length; ++i) {
      Owned.Set(idxs[i], true);
    }
    RefreshOwned();
    SaveOwned();
  }

  private void SaveOwned() {
    PlayerPrefs.SetString(KeyOwned, Crypto.EncryptBitArray(Owned));
  }

  private BitArray GetOwned() {
    // The bit array always has OwnedSize bits, so Defs longer than 512 cannot all be recorded as
    // owned.
    return PlayerPrefs.HasKey(KeyOwned)
    ? Crypto.DecryptBitArray(PlayerPrefs.GetString(KeyOwned), OwnedSize)
    : new BitArray(OwnedSize);
  }

  public bool IsOwned(int idx) {
    // Out-of-range indices count as not owned rather than throwing.
    return Owned != null && idx >= 0 && idx < Owned.Length 
      ? Owned.Get(idx) 
      : false;
  }

  /// <summary>
  /// Returns true if all of the provided indices are owned.
  /// </summary>
  public bool IsOwned(int[] idxs) {
    // An empty array returns true.
    for (int i = 0; i < idxs.Length; ++i) {
      if (!IsOwned(idxs[i]))
        return false;
    }
    return true;
  }

  private void RefreshOwned() {
    int cnt = 0;
    for (int z = 0; z < Owned.Count; ++z) {
      if (Owned[z]) cnt++;
    }
    OwnedCount = cnt;
  }

  private void DebugOwned() {
    char[] arr = new char[Owned.Count];
    for (int z = 0; z < Owned.Count; ++z) {
      arr[z] = Owned.Get(z) ? '1' : '0';
    }
    LogWrap.LogFormat(LogCat.Game, "Owned size = {0}\n{1}", Owned.Count, new string(arr));
  }

  public string GetAsString() {
    return Util.BitArrayToString(Owned);
  }

  public void Merge(BitArray ba) {
    Owned.Or(ba);
    RefreshOwned();
    SaveOwned();
  }
}
