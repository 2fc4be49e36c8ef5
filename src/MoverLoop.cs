/*
 * Slides a looping obstacle between its start position and that position plus EndPosOffset,
 * following the linked curve over each cycle.
 */
using UnityEngine;

public class MoverLoop : ObstacleLoop
{
    [SerializeField]
    private Vector3 EndPosOffset;

    private Vector3 StartPos;
    private Vector3 EndPos;


    protected override void Start()
    {
        base.Start();

        StartPos    = transform.position;
        EndPos      = StartPos + EndPosOffset;
    }

    public override void Reset( Vector3 pos, Quaternion rot )
    {
        // A recycled mover loops from its new spawn position.
        StartPos    = pos;
        EndPos      = StartPos + EndPosOffset;

        base.Reset( pos, rot );
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // Example: CycleTime 3 and TimeCounter 4.5 give phase 0.5, so the curve value at 0.5
        // scales the offset.
        Rbody.MovePosition( StartPos + ( EndPos - StartPos ) * Curve.Curve.Evaluate( TimeCounter % CycleTime / CycleTime ) );

        UpdateShadow();
    }
}
