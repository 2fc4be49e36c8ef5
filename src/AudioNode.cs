/*
 * Wraps one AudioSource tagged with an audio category: it is stopped on Awake, played on Start
 * unless PlayOnStart is off, and listens to global events only while enabled. Mute events for its
 * category zero the volume and later restore the saved level. Pause and unpause are skipped while
 * settings mute its category. Time-scale changes scale the pitch by the ratio of the new scale to
 * the old one.
 */
using Crystal;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioNode : MonoBehaviour {
  [SerializeField]
  private AudCat Cat;
  public bool PlayOnStart = true;

  // Components
  private AudioSource Src;
  /// <summary>
  /// Volume to restore on unmute; it starts at 1, so an unmute that arrives before any mute sets
  /// full volume.
  /// </summary>
  private float RunVol = 1;

  private void Awake() {
    Src = GetComponent<AudioSource>();
    Stop();
  }

  private void OnEnable() {
    EventManager.OnMute += Mute;
    EventManager.OnPause += Pause;
    EventManager.OnUnpause += Unpause;
    EventManager.OnTimeScale += TimeScale;
  }
  private void OnDisable() {
    EventManager.OnMute -= Mute;
    EventManager.OnPause -= Pause;
    EventManager.OnUnpause -= Unpause;
    EventManager.OnTimeScale -= TimeScale;
  }

  private void Start() {
    if (PlayOnStart) {
      Play();
    }
  }

  private void Mute(MuteEventArgs e) {
    if (Cat == e.Cat) {
      if (e.Mute) {
        // A second mute in a row keeps the volume saved by the first.
        if (Src.volume != 0) {
          RunVol = Src.volume;
        }
        Src.volume = 0;
      } else {
        Src.volume = RunVol;
      }
    }
  }

  public void Play() {
    AudioWrap.Play(Cat, Src, Src.clip);
  }
  private void Stop() {
    AudioWrap.Stop(Src);
  }

  public void ModifyPitch(float mult) {
    Src.pitch *= mult;
  }

  public void SkipTo(float normalisedTime) {
    if (Src.clip == null) {
      LogWrap.LogError("No clip linked on " + name);
      return;
    }
    Src.time = normalisedTime * Src.clip.length;
  }

  private void Pause() {
    if (!IsMute()) {
      Src.Pause();
    }
  }
  private void Unpause(UnpauseEventArgs e) {
    if (!IsMute()) {
      Src.UnPause();
    }
  }
  private void TimeScale(TimeScaleEventArgs e) {
    // Skipping zero avoids dividing by zero; for example From 1 to To 0.5 halves the pitch, and
    // 0.5 back to 1 doubles it again.
    if (e.From != 0 && e.To != 0) {
      ModifyPitch(e.To / e.From);
    }
  }

  public bool IsMute() {
    return Cat == AudCat.Sfx && Settings.GetMuteSfx() || Cat == AudCat.Music && Settings.GetMuteMusic();
  }
}
