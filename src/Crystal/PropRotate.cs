/*
 * Spins the transform by Speed degrees per second around each axis every frame; Set changes the
 * speed at runtime.
 */
using UnityEngine;

namespace Crystal
{
    public class PropRotate : MonoBehaviour
    {
        // Inspector
        [SerializeField]private Vector3 Speed;

        // Update
        private void Update()
        {
            transform.Rotate(Speed * Time.deltaTime);
        }

        // Set
        public void Set(Vector3 speed)
        {
            Speed = speed;
        }
    }
}
