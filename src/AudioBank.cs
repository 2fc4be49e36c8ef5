/*
 * Holds the audio mixer, its mixer groups and a few shared clips as one asset. Init loads it from
 * Resources into the static Get, so Get stays null until Init has run.
 */
using Crystal;
using UnityEngine;
using UnityEngine.Audio;

[CreateAssetMenu(fileName = "AudioBank", menuName = "Obstacles/Audio Bank")]
public class AudioBank : ScriptableObject {
  public static AudioBank Get;
  public AudioMixer AudMixer;
  public AudioMixerGroup GrpAvatar;
  public AudioMixerGroup GrpMusic;
  public AudioMixerGroup GrpObstacle;
  public AudioMixerGroup GrpSfx;
  public AudioMixerGroup GrpUI;
  public AudioClip ButtonDown;
  public AudioClip ButtonUp;
  public AudioClip ShieldBreak;
  public AudioClip Wriggle;
  [Range(0, 1)] public float WriggleVol = 1;

  public static void Init() {
    Get = (AudioBank)Util.LoadResourceSO("Audio/Bank/AudioBank");
  }
}
