using UnityEngine;

public enum Diff { Easy, Medium, Hard }

/// <summary>
/// The current difficulty, and random values that lean further towards one end as it rises.
/// </summary>
public static class Difficulty {
  public static Diff Curr { get; set; }

  /// <summary>
  /// Random in [min, max], leaning up: Easy is even, Hard leans most.
  /// </summary>
  public static float RandHigh(float min, float max) {
    return min + (max - min) * (float)System.Math.Pow(Random.Range(0f, 1f), 1f / (1 + (int)Curr));
  }

  /// <summary>
  /// Random in [min, max], leaning down: Easy is even, Hard leans most.
  /// </summary>
  public static float RandLow(float min, float max) {
    return min + (max - min) * (float)System.Math.Pow(Random.Range(0f, 1f), 1 + (int)Curr);
  }
}
