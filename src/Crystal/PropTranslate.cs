/*
 * Tweens local position from where it sits at Awake to that position plus Offset, following the
 * base class curve.
 */
using UnityEngine;

namespace Crystal
{
    public class PropTranslate : PropCurve
    {
        // Inspector
        [SerializeField]private Vector3 Offset = Vector3.zero;
        private Vector3 FromPos;
        private Vector3 ToPos;

        private void Awake()
        {
            Init();
        }

        // Initialisation
        private void Init()
        {
            FromPos = transform.localPosition;
            ToPos = FromPos + Offset;
        }

        public void Set(TweenCurve curve, float loopTime, bool playOnStart, Vector3 offset)
        {
            Curve = curve;
            LoopTime = loopTime;
            // Only matters if Set runs before Start.
            PlayOnStart = playOnStart;
            Offset = offset;
            // Re-reads the current position, so calling Set mid-animation starts the new tween
            // from there.
            Init();
        }

        // Update
        protected override void UpdateAnim(float elapsed)
        {
            transform.localPosition = GetVector3Curve(FromPos, ToPos, elapsed);
        }
    }
}
