using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the intro (the Animator's "Intro" bool), then moves on to the game.
/// </summary>
public class PlayerIntro : MonoBehaviour
{
    private const float IntroTime = 2.0f;

    void Start()
    {
        StartCoroutine( RunIntro() );
    }

    IEnumerator RunIntro()
    {
        Animator anim = GetComponent<Animator>();
        anim.SetBool( "Intro", true );

        yield return new WaitForSeconds( IntroTime );

        anim.SetBool( "Intro", false );
        EventManager.FireGame();
    }
}
