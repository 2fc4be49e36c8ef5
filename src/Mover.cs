/*
 * Launches the obstacle's rigidbody with a linear velocity chosen once per axis between
 * VelocityMin and VelocityMax, plus a fixed angular velocity. It reapplies both on every reset, so
 * a recycled mover travels as before. Its audio plays at normal pitch from the start, and its
 * shadow is moved each physics step.
 */
using UnityEngine;

public class Mover : Obstacle
{
    /////////////
    // MEMBERS

    [SerializeField]
    private Vector3 VelocityAng;

    [SerializeField]
    private Vector3 VelocityMin;

    [SerializeField]
    private Vector3 VelocityMax;

    private Vector3 Velocity;


    ///////////
    // UNITY

    protected override void Awake()
    {
        base.Awake();

        // Drawn only here, so ResetState reuses this value rather than drawing a new one.
        Velocity = new Vector3( Difficulty.RandHigh( VelocityMin.x, VelocityMax.x ), Difficulty.RandHigh( VelocityMin.y, VelocityMax.y ), Difficulty.RandHigh( VelocityMin.z, VelocityMax.z ) );
        SetVel();
    }

    protected override void Start()
    {
        base.Start();

        SetAudio( 1.0f, 0.0f );
    }


    /////////////
    // METHODS

    protected virtual void FixedUpdate()
    {
        UpdateShadow();
    }


    ///////////
    // HELPERS

    private void SetVel()
    {
        Rbody.velocity          = Velocity;
        Rbody.angularVelocity   = VelocityAng;
    }


    //////////////////////
    // OBSTACLE OVERRIDES

    public override void ResetState()
    {
        base.ResetState();

        SetVel();
    }
}
