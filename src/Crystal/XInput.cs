using UnityEngine;
using UnityEngine.EventSystems;

namespace Crystal
{
    /// <summary>
    /// Input read the same way from touches and the mouse, plus touch pressure where supported.
    /// </summary>
    public static class XInput
    {
        /// <summary>
        /// Touches down, or mouse buttons 0 to 2 held when there are no touches.
        /// </summary>
        public static int HeldCount()
        {
            if (Input.touchCount > 0) { return Input.touchCount; }
            int count = 0;
            for (int i = 0; i < 3; i++) { if (Input.GetMouseButton(i)) { count++; } }
            return count;
        }

        public static bool IsGuiSelected()
        {
            return EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null;
        }

        // Pressure
        public static bool IsPressure()
        {
            return Input.touchPressureSupported && Input.touchCount > 0;
        }

        public static float GetPressuresAvg()
        {
            float sum = 0;
            foreach (Touch t in Input.touches) { sum += t.pressure; }
            return Input.touchCount == 0 ? 0 : sum / Input.touchCount;
        }

        public static float GetPressuresMax()
        {
            float max = 0;
            foreach (Touch t in Input.touches) { max = Mathf.Max(max, t.pressure); }
            return max;
        }

        /// <summary>
        /// 1 without a touch, so callers scaling by it get a positive value before the first touch.
        /// </summary>
        public static float GetPressureMaxPossible()
        {
            if (Input.touchCount == 0) { return 1; }
            float max = 0;
            foreach (Touch t in Input.touches) { max = Mathf.Max(max, t.maximumPossiblePressure); }
            return max;
        }
    }
}
