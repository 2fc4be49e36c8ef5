/*
 * Relays a drag-stop call to the EventManager drag-stop event.
 */
using UnityEngine;

public class PlayerDrag : MonoBehaviour
{
    ////////////
    // METHODS

    public void DragStop()
    {
        EventManager.FireDragStop();
    }
}
