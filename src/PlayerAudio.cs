using Crystal;
using UnityEngine;

/// <summary>
/// The player's own sounds, played through its own AudioSource from animation events.
/// </summary>
public class PlayerAudio : MonoBehaviour
{
    private AudioSource Src;

    void Awake()
    {
        Src = gameObject.AddComponent<AudioSource>();
    }

    // Animation event
    public void Wriggle()
    {
        Src.volume = AudioBank.Get.WriggleVol;
        AudioWrap.Play( AudCat.Sfx, Src, AudioBank.Get.Wriggle );
    }
}
