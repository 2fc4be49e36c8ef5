using Crystal;
using UnityEngine;

/// <summary>
/// Puts the themed model (RscBase plus the theme) under the object on awake.
/// </summary>
public class ThemedAsset : MonoBehaviour {
  protected string RscBase;

  protected virtual void Awake() {
    if (RscBase != null) {
      string path = RscBase + ThemeRsc.Default;
      GameObject model = Util.LoadResourceGO(path);
      if (model == null) {
        LogWrap.LogErrorFormat("Missing themed model {0} for {1}", path, name);
      } else {
        Instantiate(model, transform);
      }
    }
  }
}
