/*
 * Turns input into the running animation and run speed each frame while controls are enabled. A
 * knockout disables controls and stops the run animation, and a revive re-enables them. Init sets
 * the static RunPressure threshold from the input's maximum pressure.
 */
using Crystal;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    //////////
    // VARS
    public static float RunPressure { get; set; }
    private const float MaxPressureMult = 0.16f;


    ////////////
    // MEMBERS
    private bool ControlsEnabled;

    private PlayerMovement PlrMove;

    private Animator Anim;
    private int HashRunning;


    //////////
    // STATIC

    public static void Init()
    {
        // Example: a maximum possible pressure of 1 gives a threshold of 0.16.
        RunPressure = XInput.GetPressureMaxPossible() * MaxPressureMult;
    }


    ////////////
    // MONOBEH

    private void Awake()
    {
        Anim        = GetComponent<Animator>();

        HashRunning = Animator.StringToHash( "Running" );
    }

    private void OnEnable()
    {
        EventManager.OnKnockout += Deactivate;
        EventManager.OnRevive   += Activate;
    }

    private void OnDisable()
    {
        EventManager.OnKnockout -= Deactivate;
        EventManager.OnRevive   -= Activate;
    }


    ////////////
    // METHODS

    private void Activate()
    {
        ControlsEnabled = true;
    }

    private void Deactivate()
    {
        ControlsEnabled = false;

        Anim.SetBool( HashRunning, false );
    }


    private void Start()
    {
        PlrMove         = GetComponent<PlayerMovement>();

        Activate();
    }

    private void Update()
    {
        if ( ControlsEnabled )
        {
            // Outside Scream mode this needs exactly one held touch that is not on the GUI. In
            // Scream mode it needs a scream above the threshold after the tutorial message is
            // done. Autorun or debug input also force running.
            if ( ( ( Settings.Mode != GameMode.Scream && !XInput.IsGuiSelected() && XInput.HeldCount() == 1 ) || ( Settings.Mode == GameMode.Scream && Scream.IsAboveThreshold() && TutorialMove.IsMsgDone ) ) || TutorialMove.Autorun || DebugInput.IsMove )
            {
                Anim.SetBool( HashRunning, true );

                // Light pressure below RunPressure, a slow scream or debug slow selects slow
                // speed, unless autorun is on.
                if ( !TutorialMove.Autorun && ( ( Settings.Mode != GameMode.Scream && XInput.IsPressure() && XInput.GetPressuresMax() < RunPressure )  || ( Settings.Mode == GameMode.Scream && Scream.IsSlow() ) || DebugInput.MoveSlow ) )
                    PlrMove.SetRunSpeedSlow();
                else
                    PlrMove.SetRunSpeedNormal();
            }
            else
            {
                Anim.SetBool( HashRunning, false );
            }
        }
    }
}
