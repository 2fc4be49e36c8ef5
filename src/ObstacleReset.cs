/*
 * Disables any Obstacle-tagged collider that enters this trigger.
 */
using UnityEngine;

public class ObstacleReset : Trigger
{
    protected override void OnTrigger( Collider c )
    {
        if ( c.tag == "Obstacle" )
            c.GetComponent<Obstacle>().Disable();
    }
}
