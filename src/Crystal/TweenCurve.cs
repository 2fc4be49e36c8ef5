using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// A shareable animation curve asset for the Prop tweens.
    /// </summary>
    [CreateAssetMenu(fileName = "TweenCurve", menuName = "Crystal/Tween Curve")]
    public class TweenCurve : ScriptableObject
    {
        public AnimationCurve Curve;
    }
}
