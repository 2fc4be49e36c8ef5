using Crystal;
using UnityEngine;

/// <summary>
/// The shield the player runs with: active when Shields spent one on this play, until consumed.
/// </summary>
public class PlayerShield : MonoBehaviour
{
    private AudioSource Src;
    private bool Consumed;

    // Read when needed, so it does not matter whether Shields heard the play before or after this
    // was added.
    public bool ShieldActive { get { return Shields.Spent && !Consumed; } }

    void Awake()
    {
        Src = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Breaks the shield, with its sound unless silent.
    /// </summary>
    public void Consume( bool silent )
    {
        if ( !silent )
            AudioWrap.Play( AudCat.Sfx, Src, AudioBank.Get.ShieldBreak );

        Consumed = true;
    }
}
