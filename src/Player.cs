/*
 * Builds the player up in stages driven by game events. OnPlay adds audio, shield and shadow
 * casting, and OnIntro adds the intro behaviour. OnGame adds a rigidbody and capsule, configures
 * them and moves the player to the start pose, then adds the control, movement and ragdoll
 * components. OnRestart destroys the object. The subscriptions are made in OnEnable and removed in
 * OnDisable, so a disabled player stops receiving these events.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    ///////////
    // MEMBERS
    public AvatarDef Definition;


    ///////////
    // STATIC

    public static Vector3 StartPos      { get { return new Vector3( -4.25f, 0.01f, 0.0f ); } }
    public static Quaternion StartRot   { get { return Quaternion.Euler( 0.0f, 90.0f, 0.0f ); } }


    /////////////
    // MONOBEH

    void Awake()
    {
        // ForceKnockout finds the player by this tag.
        tag = "Player";
    }

    void OnEnable()
    {
        EventManager.OnPlay    += InitPlay;
        EventManager.OnIntro   += InitIntro;
        EventManager.OnGame    += InitGame;
        EventManager.OnRestart += Deactivate;
    }

    void OnDisable()
    {
        EventManager.OnPlay    -= InitPlay;
        EventManager.OnIntro   -= InitIntro;
        EventManager.OnGame    -= InitGame;
        EventManager.OnRestart -= Deactivate;
    }


    ///////////
    // METHODS

    void InitPlay()
    {
        gameObject.AddComponent<PlayerAudio>();
        gameObject.AddComponent<PlayerShield>();

        InitShadows();
    }

    void InitIntro()
    {
        gameObject.AddComponent<PlayerIntro>();
    }

    void InitGame()
    {
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<CapsuleCollider>();

        // Must come after both components are added, because it fetches them with GetComponent.
        InitPhysics();

        gameObject.AddComponent<PlayerControl>();
        gameObject.AddComponent<PlayerMovement>();
        gameObject.AddComponent<PlayerRagdoll>();
    }

    void InitPhysics()
    {
        Rigidbody rbody     = GetComponent<Rigidbody>();
        CapsuleCollider col = GetComponent<CapsuleCollider>();

        rbody.mass          = 50.0f;
        rbody.drag          = 1.0f;
        rbody.interpolation = RigidbodyInterpolation.None;
        rbody.isKinematic   = false;
        // Rotation is frozen so collisions cannot tip the capsule over.
        rbody.freezeRotation= true;

        col.center          = new Vector3( 0.0f, 0.6f, 0.0f );
        col.radius          = 0.2f;
        col.height          = 1.2f;

        transform.position  = Player.StartPos;
        transform.rotation  = Player.StartRot;
        transform.localScale= Vector3.one;
    }

    void InitShadows()
    {
        GetComponentInChildren<SkinnedMeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
    }

    void Deactivate()
    {
        Destroy( gameObject );
    }

    /// <summary>
    /// Does nothing when no Player-tagged object exists or the player is already ragdolled.
    /// Otherwise an active shield is spent first, then both knockout events fire with the reason
    /// lowercased.
    /// </summary>
    public static void ForceKnockout( string reason )
    {
        GameObject plrObj = GameObject.FindWithTag( "Player" );
        if ( plrObj != null )
        {
            PlayerRagdoll plrRagdoll    = plrObj.GetComponent<PlayerRagdoll>();
            PlayerShield plrShield      = plrObj.GetComponent<PlayerShield>();

            if ( !plrRagdoll.IsRagdolled )
            {
                if ( plrShield != null && plrShield.ShieldActive )
                    plrShield.Consume( false );

                EventManager.FireKnockout();
                EventManager.FireKnockoutDetailed( new KnockoutEventArgs( reason.ToLower() ) );
            }
        }
    }
}
