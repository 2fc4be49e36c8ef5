/*
 * Base for tweens driven by a curve: Play restarts a coroutine that calls UpdateAnim each frame
 * with the elapsed seconds, and subclasses map that through GetVector3Curve. A loops value of zero
 * or less repeats forever; a positive value runs for loops times LoopTime and then snaps to the
 * curve's end.
 */
using System.Collections;
using UnityEngine;

namespace Crystal
{
    public class PropCurve : MonoBehaviour
    {
        // Inspector
        [SerializeField]protected TweenCurve Curve;
        protected IEnumerator CrtRun;

        [SerializeField]protected float LoopTime = 3f;
        [SerializeField]protected bool PlayOnStart = true;

        // Start
        protected virtual void Start()
        {
            if (PlayOnStart) { Play(0); }
        }

        // External controls
        public void Play(int loops)
        {
            // Stops any running copy first so only one coroutine drives the animation.
            Stop();
            CrtRun = Run(loops);
            if (Curve == null) { LogWrap.LogError("No curve found on " + name); }
            else { StartCoroutine(CrtRun); }
        }

        public void Stop()
        {
            if (CrtRun != null) { StopCoroutine(CrtRun); }
        }

        private IEnumerator Run(int loops)
        {
            float elapsed = 0;
            while (ContinueLooping(elapsed, loops))
            {
                UpdateAnim(elapsed);
                yield return null;
                elapsed += Time.deltaTime;
            }
            // Passing exactly LoopTime makes GetNormalisedTime return 1, so a finite run ends on
            // the curve's final value instead of wrapping to 0.
            if (loops > 0) { UpdateAnim(LoopTime); }
        }

        public void ResetAnim()
        {
            UpdateAnim(0);
        }

        // Override to update curve animation
        protected virtual void UpdateAnim(float elapsed)
        {
        }

        // Helpers
        protected Vector3 GetVector3Curve(Vector3 from, Vector3 to, float time)
        {
            // A LoopTime of 0 returns from rather than dividing by zero.
            return Curve == null || LoopTime == 0 ? from : from + Curve.Curve.Evaluate(GetNormalisedTime(time, LoopTime)) * (to - from);
        }

        private float GetNormalisedTime(float time, float length)
        {
            // Example: LoopTime 3 and time 4.5 give 0.5; time 3 would wrap to 0 without the
            // equality case.
            return time == LoopTime ? 1 : (time % LoopTime) / LoopTime;
        }

        private bool ContinueLooping(float elapsed, int loops)
        {
            return loops <= 0 || elapsed < LoopTime * loops;
        }
    }
}
