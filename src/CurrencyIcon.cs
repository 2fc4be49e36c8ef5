/*
 * Only holds references to a currency icon's transform, its effect and icon images, and their
 * tweens.
 */
using Crystal;
using UnityEngine;
using UnityEngine.UI;

public class CurrencyIcon : MonoBehaviour {
  public RectTransform Rct;
  public Image         ImgFx;
  public Image         ImgIcon;
  public TweenCollection TwnFx;
  public TweenCollection TwnIcon;
}
