/*
 * Shared timing for obstacles that repeat a motion. Awake draws a cycle length between CycleMin
 * and CycleMax, and falls back to a linear curve and a 3-second cycle when none is set. Start adds
 * a random phase offset, and FixedUpdate advances TimeCounter for subclasses to read.
 */
using UnityEngine;
using Crystal;

public class ObstacleLoop : Obstacle
{
    [SerializeField]
    protected TweenCurve Curve;

    [SerializeField]
    protected float CycleMin    = 3.0f;

    [SerializeField]
    protected float CycleMax    = 3.0f;

    protected float CycleTime;
    protected float TimeCounter;


    protected override void Awake()
    {
        base.Awake();

        CycleTime = Difficulty.RandLow( CycleMin, CycleMax );

        if ( Curve == null )
        {
            LogWrap.LogErrorFormat( "No curve linked on {0} - overridden to linear curve", name );
            Curve = (TweenCurve)Util.LoadResourceSO( "Curves/LoopLinear" );
        }

        if ( CycleTime == 0.0f )
        {
            LogWrap.LogErrorFormat("Cycle time of 0 detected on {0} - overridden to 3", name);
            CycleTime = 3.0f;
        }
    }

    protected override void Start()
    {
        base.Start();

        TimeCounter += Random.Range( 0.0f, CycleTime );

        // Pitch follows CycleMin / CycleTime, so CycleMin 3 with CycleTime 4 plays at 0.75, and
        // the audio skips to the motion's phase.
        SetAudio( CycleMin / CycleTime, TimeCounter / CycleTime );

        if ( LogWrap.DbgAudio )
            LogWrap.LogFormat( LogCat.Audio, "{0}: CycleMin->Max {1}->{2}, CycleTime {3}, TimeStart {4}, Pitch {5}, SkipTo {6}", name, CycleMin, CycleMax, CycleTime, TimeCounter, CycleMin / CycleTime, TimeCounter / CycleTime );
    }

    protected virtual void FixedUpdate()
    {
        TimeCounter += Time.deltaTime;
    }
}
