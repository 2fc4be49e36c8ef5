/*
 * Base for hazards and platforms. Awake resolves the resource, then treats the object as a
 * damaging obstacle or as a plain platform depending on whether it has a DamageTrigger, and sets
 * the tag and physics layer to match. Obstacles are recycled: Disable hides the object and its
 * shadow, and Reset stores a new pose and calls ResetState, which places the object, reactivates
 * it, syncs the shadow and restarts the audio. Subclasses extend Awake, Start and ResetState, and
 * call UpdateShadow from their physics step.
 */
using UnityEngine;

[RequireComponent( typeof( Rigidbody ) )]
[RequireComponent( typeof( Collider ) )]
public class Obstacle : ThemedAsset
{
    /////////////
    // MEMBERS

    [SerializeField]
    private ObstacleRsc RscMesh;

    [SerializeField]
    protected AudioNode AudNode;

    [SerializeField]
    private ObstacleShadow Shadow;

    protected Rigidbody Rbody;
    protected bool IsPlatform;

    protected Vector3 ResetPos      = Vector3.zero;
    protected Quaternion ResetRot   = Quaternion.identity;


    ///////////
    // UNITY

    protected override void Awake()
    {
        // Only assigned when ResourceNames.IsValid accepts RscMesh for this object; otherwise
        // RscBase is left untouched.
        if ( ResourceNames.IsValid( RscMesh, gameObject ) )
            RscBase = ResourceNames.Get( RscMesh );

        base.Awake();

        Rbody       = GetComponent<Rigidbody>();
        IsPlatform  = GetComponent<DamageTrigger>() == null;

        if ( IsPlatform )
        {
            tag = "Untagged";
            Layers.SetLayer( gameObject, PhysLayer.Platform );
        }
        else
        {
            // ObstacleReset checks for this tag before disabling the object.
            tag = "Obstacle";
            Layers.SetLayer( gameObject, PhysLayer.Obstacle );
        }
    }

    protected virtual void OnDestroy()
    {
        Destroy( Shadow.Obj );
    }


    protected virtual void Start()
    {
        InitShadow();
    }


    /////////////
    // METHODS

    public void Disable()
    {
        gameObject.SetActive( false );

        if ( Shadow.Obj != null )
            Shadow.Obj.SetActive( false );
    }

    public virtual void Reset( Vector3 pos, Quaternion rot )
    {
        // Kept in fields so ResetState, which subclasses override, works from the saved pose.
        ResetPos = pos;
        ResetRot = rot;

        ResetState();
    }

    public virtual void ResetState()
    {
        transform.position = ResetPos;
        transform.rotation = ResetRot;

        gameObject.SetActive( true );

        if ( Shadow.Obj != null )
        {
            // The shadow is synced before it is shown, so it is not seen at its old place.
            UpdateShadow();
            Shadow.Obj.SetActive( true );
        }

        if ( AudNode != null )
            AudNode.Play();
    }


    public ObstacleRsc GetRscType()
    {
        return RscMesh;
    }


    ///////////
    // HELPERS

    protected void SetAudio( float pitch, float startTimeNormalised )
    {
        if ( AudNode != null )
        {
            AudNode.ModifyPitch( pitch );
            AudNode.SkipTo( startTimeNormalised );
        }
    }


    private void InitShadow()
    {
        if ( Shadow.Obj != null )
        {
            if ( Shadow.Unparent )
                Shadow.Obj.transform.SetParent( null, true );

            // Pins the shadow to height WorldY and adds WorldRotOffset to its rotation, once at
            // Start.
            if ( Shadow.WorldOverride )
            {
                Shadow.Obj.transform.position = new Vector3( Shadow.Obj.transform.position.x, Shadow.WorldY, Shadow.Obj.transform.position.z );
                Shadow.Obj.transform.eulerAngles = Shadow.Obj.transform.eulerAngles + Shadow.WorldRotOffset;
            }
        }
    }

    protected void UpdateShadow()
    {
        if ( Shadow.IsFollow() )
        {
            // Each axis whose Follow flag is set copies the obstacle's coordinate; the other axes
            // keep the shadow's own value.
            Shadow.Obj.transform.position = new Vector3( Shadow.FollowX ? transform.position.x : Shadow.Obj.transform.position.x, Shadow.FollowY ? transform.position.y : Shadow.Obj.transform.position.y, Shadow.FollowZ ? transform.position.z : Shadow.Obj.transform.position.z );
        }
    }
}
