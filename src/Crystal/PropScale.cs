/*
 * Tweens local scale from the value held at Awake toward Target, which is an absolute scale rather
 * than an offset.
 */
using UnityEngine;

namespace Crystal
{
    public class PropScale : PropCurve
    {
        // Inspector
        [SerializeField]private Vector3 Target = Vector3.one;
        private Vector3 FromScale;
        private Vector3 ToScale;

        private void Awake()
        {
            Init();
        }

        // Initialisation
        private void Init()
        {
            FromScale = transform.localScale;
            ToScale = Target;
        }

        public void Set(TweenCurve curve, float loopTime, bool playOnStart, Vector3 target)
        {
            Curve = curve;
            LoopTime = loopTime;
            // Only matters if Set runs before Start.
            PlayOnStart = playOnStart;
            Target = target;
            // Re-reads the current scale, so the new tween starts from wherever the previous one
            // left it.
            Init();
        }

        // Update
        protected override void UpdateAnim(float elapsed)
        {
            transform.localScale = GetVector3Curve(FromScale, ToScale, elapsed);
        }
    }
}
