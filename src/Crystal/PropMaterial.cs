/*
 * Base for material animators: Awake takes the renderer's per-object material copies and OnDestroy
 * destroys them.
 */
using UnityEngine;

namespace Crystal
{
    public class PropMaterial : MonoBehaviour
    {
        protected Renderer Rend;
        protected Material[] Mats;

        protected virtual void Awake()
        {
            Rend = GetComponent<Renderer>();
            Mats = Rend.materials; // New mats are created due to hard assignment
        }

        protected virtual void OnDestroy()
        {
            // Those copies belong to this component, so they are freed here.
            for (int i = 0; i < Mats.Length; i++) { Destroy(Mats[i]); } // #286
        }
    }
}
