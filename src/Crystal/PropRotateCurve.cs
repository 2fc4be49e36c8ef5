/*
 * Tweens local rotation from the Euler angles held at Awake to those angles plus Offset, following
 * the base class curve.
 */
using UnityEngine;

namespace Crystal
{
    public class PropRotateCurve : PropCurve
    {
        // Inspector
        [SerializeField]private Vector3 Offset = Vector3.zero;
        private Vector3 FromRot;
        private Vector3 ToRot;

        private void Awake()
        {
            Init();
        }

        // Initialisation
        private void Init()
        {
            FromRot = transform.localRotation.eulerAngles;
            ToRot = FromRot + Offset;
        }

        public void Set(TweenCurve curve, float loopTime, bool playOnStart, Vector3 offset)
        {
            Curve = curve;
            LoopTime = loopTime;
            // Only matters if Set runs before Start.
            PlayOnStart = playOnStart;
            Offset = offset;
            // Re-reads the current rotation, so calling Set mid-animation starts the new tween
            // from the present pose.
            Init();
        }

        // Update
        protected override void UpdateAnim(float elapsed)
        {
            transform.localRotation = Quaternion.Euler(GetVector3Curve(FromRot, ToRot, elapsed));
        }
    }
}
