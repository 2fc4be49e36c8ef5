using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Groups the tweens of one element so they play together: out tweens and loop tweens, each
    /// run once per call.
    /// </summary>
    public class TweenCollection : MonoBehaviour
    {
        // Inspector
        [SerializeField]private PropCurve[] TweenOuts = new PropCurve[0];
        [SerializeField]private PropCurve[] TweenLoops = new PropCurve[0];

        public void RunTweenOuts()
        {
            Run(TweenOuts);
        }

        public void RunTweenLoops()
        {
            Run(TweenLoops);
        }

        private void Run(PropCurve[] tweens)
        {
            for (int i = 0; i < tweens.Length; i++) { tweens[i].Play(1); }
        }
    }
}
