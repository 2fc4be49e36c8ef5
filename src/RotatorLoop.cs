/*
 * Swings a looping obstacle's rotation from its start Euler angles towards those angles plus
 * EndRotOffset, following the curve over each cycle.
 */
using UnityEngine;
using Crystal;

public class RotatorLoop : ObstacleLoop
{
    [SerializeField]
    private Vector3 EndRotOffset;

    private Vector3 StartRot;
    private Vector3 EndRot;


    protected override void Start()
    {
        base.Start();

        StartRot    = transform.rotation.eulerAngles;
        EndRot      = StartRot + EndRotOffset;
    }

    public override void Reset( Vector3 pos, Quaternion rot )
    {
        // A recycled rotator turns from its new spawn rotation.
        StartRot    = rot.eulerAngles;
        EndRot      = StartRot + EndRotOffset;

        base.Reset( pos, rot );
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // The Euler angles are blended per component before conversion, so an offset over 180
        // degrees turns the long way round rather than the shortest.
        Rbody.MoveRotation( Quaternion.Euler( StartRot + ( EndRot - StartRot ) * Curve.Curve.Evaluate( TimeCounter % CycleTime / CycleTime ) ) );

        UpdateShadow();
    }
}
