using UnityEngine;

/// <summary>
/// Moves the player forward at the current run speed while the Animator's "Running" bool is set.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    private const float RunSpeedNormal  = 3.5f;
    private const float RunSpeedSlow    = 1.5f;

    private float RunSpeed              = RunSpeedNormal;

    private Rigidbody Rbody;
    private Animator Anim;
    private int HashRunning;

    void Awake()
    {
        Rbody       = GetComponent<Rigidbody>();
        Anim        = GetComponent<Animator>();
        HashRunning = Animator.StringToHash( "Running" );
    }

    void FixedUpdate()
    {
        // Only the horizontal velocity is driven; gravity keeps the vertical.
        Vector3 run     = Anim.GetBool( HashRunning ) ? transform.forward * RunSpeed : Vector3.zero;
        Rbody.velocity  = new Vector3( run.x, Rbody.velocity.y, run.z );
    }

    public void SetRunSpeedSlow()
    {
        RunSpeed = RunSpeedSlow;
    }

    public void SetRunSpeedNormal()
    {
        RunSpeed = RunSpeedNormal;
    }
}
