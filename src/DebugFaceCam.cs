/*
 * Every frame, sizes the attached rect as a square and positions it, both as fractions of
 * EveryplayManager.RefResMin.
 */
using UnityEngine;

public class DebugFaceCam : MonoBehaviour {
  private RectTransform TfmFaceCam;

  [SerializeField]
  private int DivSideWidth = 5;

  [SerializeField]
  private int DivPosX = 64;

  [SerializeField]
  private int DivPosY = 5;

  private void Awake() {
    TfmFaceCam = GetComponent<RectTransform>();
  }

  private void Update() {
    Set();
  }

  private void Set() {
    var res = EveryplayManager.RefResMin;
    // With the defaults, a value of 1000 gives a 200 by 200 square and a y position of 200.
    TfmFaceCam.sizeDelta = new Vector2(res / DivSideWidth, res / DivSideWidth);
    TfmFaceCam.anchoredPosition = new Vector2(res / DivPosX, res / DivPosY);
  }
}
