// Stand-in for the Unity engine: animators, particle systems and timelines (state only, nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps the animation parameters the scripts set; bools by name or by hash.</summary>
    public sealed class Animator : Behaviour
    {
        Dictionary<int, bool> bools = new Dictionary<int, bool>();
        public RuntimeAnimatorController runtimeAnimatorController;

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) { h = (h ^ c) * 16777619; }
            return (int)h;
        }

        public void SetBool(int id, bool value) { bools[id] = value; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(int id) { bool b; return bools.TryGetValue(id, out b) && b; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        protected internal override void Cloned() { bools = new Dictionary<int, bool>(bools); }
    }

    public sealed class RuntimeAnimatorController : Object { }

    public sealed class ParticleSystem : Component
    {
        float lifetimeMult = 5;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public MainModule main { get { return new MainModule(this); } }

        /// <summary>A view of the system's main settings; writes go through to the system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float startLifetimeMultiplier { get { return ps.lifetimeMult; } set { ps.lifetimeMult = value; } }
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public struct PlayableBinding
    {
        public Object sourceObject { get; set; }
    }

    /// <summary>A timeline asset: its outputs (tracks) and length, set by the host.</summary>
    public class PlayableAsset : ScriptableObject
    {
        public IEnumerable<PlayableBinding> outputs { get; set; } = new PlayableBinding[0];
        public double duration { get; set; }
    }

    /// <summary>Plays a timeline: time advances while playing and holds at the end; keeps the bindings.</summary>
    public sealed class PlayableDirector : Behaviour
    {
        Dictionary<Object, Object> bindings = new Dictionary<Object, Object>();
        public PlayableAsset playableAsset;
        public double time;
        public PlayState state { get; private set; }
        public double duration { get { return playableAsset == null ? 0 : playableAsset.duration; } }
        public void Play() { state = PlayState.Playing; }
        public void SetGenericBinding(Object key, Object value) { bindings[key] = value; }
        public Object GetGenericBinding(Object key) { Object v; return bindings.TryGetValue(key, out v) ? v : null; }
        protected internal override void Cloned() { bindings = new Dictionary<Object, Object>(bindings); }

        internal override void FixedStep(float dt)
        {
            if (state == PlayState.Playing && enabled) { time = System.Math.Min(time + dt, duration); }
        }
    }
}
