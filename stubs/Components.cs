// Stand-in for the Unity engine: physics bodies, colliders, renderers, materials, cameras and other scene parts.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    /// <summary>A body that carries its velocities into the transform each fixed step (no gravity or collisions).</summary>
    public sealed class Rigidbody : Component
    {
        /// <summary>
        /// mass, drag and useGravity are stored but never read by FixedStep in this stub, whereas
        /// Unity applies gravity to a non-kinematic body with useGravity set, and drag, on each
        /// physics step.
        /// </summary>
        public float mass = 1, drag;
        public bool useGravity = true, isKinematic, detectCollisions = true, freezeRotation;
        public RigidbodyInterpolation interpolation;
        public Vector3 velocity, angularVelocity;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// This stub moves the transform at once, while Unity carries out a MovePosition on the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

        internal override void FixedStep(float dt)
        {
            if (isKinematic) { return; }
            transform.position += velocity * dt;
            Vector3 w = angularVelocity;
            float mag = (float)Math.Sqrt(w.x * w.x + w.y * w.y + w.z * w.z), half = mag * dt / 2;
            if (freezeRotation || mag == 0) { return; }
            float s = (float)Math.Sin(half) / mag;
            transform.rotation = new Quaternion(w.x * s, w.y * s, w.z * s, (float)Math.Cos(half)) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public sealed class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
    }

    /// <summary>Draws with materials; the first read of materials makes this renderer's own copies.</summary>
    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool own;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;

        public Material[] materials
        {
            get
            {
                if (!own) { own = true; mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }); }
                return (Material[])mats.Clone();
            }
            set { mats = (Material[])value.Clone(); }
        }

        protected internal override void Cloned() { mats = (Material[])mats.Clone(); own = false; }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Transform rootBone;
    }

    /// <summary>Colour properties by id (color is "_Color") and the main texture's offset.</summary>
    public sealed class Material : Object
    {
        static readonly int ColorId = Shader.PropertyToID("_Color");
        Dictionary<int, Color> colors = new Dictionary<int, Color>();
        public Vector2 mainTextureOffset;

        public Material(Material source = null)
        {
            if (source == null) { return; }
            name = source.name;
            colors = new Dictionary<int, Color>(source.colors);
            mainTextureOffset = source.mainTextureOffset;
        }

        public Color color { get { return GetColor(ColorId); } set { SetColor(ColorId, value); } }
        public Color GetColor(int id) { Color c; return colors.TryGetValue(id, out c) ? c : new Color(1, 1, 1); }
        public void SetColor(int id, Color value) { colors[id] = value; }
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                int id;
                if (!ids.TryGetValue(name, out id)) { ids[name] = id = ids.Count + 1; }
                return id;
            }
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public sealed class Sprite : Object { }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
