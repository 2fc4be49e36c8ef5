/*
 * Scrolls the main texture offset of every material by Speed units per second.
 */
using UnityEngine;

namespace Crystal
{
    public class PropScroll : PropMaterial
    {
        // Inspector
        [SerializeField]private Vector2 Speed;
        private Vector2 Offset;

        // Update
        private void Update()
        {
            Offset += Speed * Time.deltaTime;
            // Wraps each component to between -1 and 1; C# % keeps the sign, so negative speeds
            // give negative offsets, e.g. -1.2 becomes -0.2.
            Offset = new Vector2(Offset.x % 1, Offset.y % 1);

            for(int i=0;i<Mats.Length;i++)
            {
                Mats[i].mainTextureOffset = Offset;
            }
            Rend.materials = Mats; // Required

            if(LogWrap.DbgPropAnim) { LogWrap.LogFormat(LogCat.PropAnim, "PropScroll: Offset {0}, Time {1}", Offset.ToString("F3"), Time.time); }
        }
    }
}
