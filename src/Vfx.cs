using Crystal;
using UnityEngine;

/// <summary>
/// Effect prefabs from Resources.
/// </summary>
public static class Vfx {
  public static GameObject PfbFireCalm { get { return Util.LoadResourceGO("Vfx/FireCalm"); } }
}
