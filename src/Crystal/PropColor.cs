/*
 * Cycles the colour of every material on the renderer through the Colors list, blending each entry
 * into the next over CycleTime seconds and wrapping from the last back to the first. It writes
 * either the main colour or the named shader colour property.
 */
using UnityEngine;

namespace Crystal
{
    public class PropColor : PropMaterial
    {
        // Calculated
        private int NextIdx { get { return CurrIdx == Colors.Length - 1 ? 0 : CurrIdx + 1; } }

        // Inspector
        [SerializeField]private Color[] Colors;
        [SerializeField]private string ShaderProperty;
        [SerializeField]private float CycleTime = 2f;

        // Gubbins
        private int ShaderId;
        private float Elapsed;
        private int CurrIdx;
        private bool InvalidSettings;

        protected override void Awake()
        {
            base.Awake();

            // With fewer than two colours Update does nothing.
            if (Colors.Length < 2) { InvalidSettings = true; LogWrap.LogError("At least 2 colors need to be defined on " + name); } // #303
            if (CycleTime <= 0f) { CycleTime = 1; LogWrap.LogErrorFormat("Cycle time is invalid on {0} (less than or equal to zero), it was reset to {1}", name, CycleTime); }
            if (!string.IsNullOrEmpty(ShaderProperty)) { ShaderId = Shader.PropertyToID(ShaderProperty); }
        }

        private void Update()
        {
            if (!InvalidSettings)
            {
                Elapsed += Time.deltaTime;
                // Example: 3 colours, CycleTime 2, Elapsed 5: 5 % 6 = 5, 5 / 2 = 2.5, so CurrIdx
                // is 2, NextIdx wraps to 0, and the blend factor is (5 % 2) / 2 = 0.5.
                CurrIdx = (int)((Elapsed % (CycleTime * Colors.Length)) / CycleTime);
                Color target = Color.Lerp(Colors[CurrIdx], Colors[NextIdx], (Elapsed % CycleTime) / CycleTime);

                for (int i = 0; i < Mats.Length; i++)
                {
                    if (string.IsNullOrEmpty(ShaderProperty)) { Mats[i].color = target; }
                    else { Mats[i].SetColor(ShaderId, target); }
                }
                Rend.materials = Mats;

                if (LogWrap.DbgPropAnim) { LogWrap.LogFormat(LogCat.PropAnim, "PropColor: Elapsed {0}, CurrIdx {1}, NextIdx {2}", Elapsed.ToString("F3"), CurrIdx, NextIdx); }
            }
        }
    }
}
