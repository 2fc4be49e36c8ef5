/*
 * Preview scene for character animations. It loads one avatar model under a spawn point, strips
 * its gameplay components, binds it to the timeline's first output and plays from the start. Keys
 * cycle through avatars with wrap-around and move the timeline by three seconds, kept within its
 * length. Another key switches the game camera between its inspector viewport and full screen, and
 * another fires the knockout event.
 */
using UnityEngine;
using UnityEngine.Playables;

public class DebugAnim : MonoBehaviour {
  [SerializeField]
  private PlayableDirector Dir;

  [SerializeField]
  private Transform SptAvatar;

  [SerializeField]
  private int AvatarId;

  [SerializeField]
  private Camera CamGame;

  private bool GameFullscreen;
  /// <summary>
  /// Viewport captured in Awake so the fullscreen toggle can restore it.
  /// </summary>
  private Rect GameRect;

  [SerializeField]
  private KeyCode KeyAvPrev = KeyCode.DownArrow;

  [SerializeField]
  private KeyCode KeyAvNext = KeyCode.UpArrow;

  [SerializeField]
  private KeyCode KeyTimeRewind = KeyCode.LeftArrow;

  [SerializeField]
  private KeyCode KeyTimeForward = KeyCode.RightArrow;

  [SerializeField]
  private KeyCode KeyGame = KeyCode.Space;

  [SerializeField]
  private KeyCode KeyRagdoll = KeyCode.R;

  private void Awake() {
    GameRect = CamGame.rect;
    Settings.Init();
    LoadAvatar();
  }

  private void Update() {
    if (Input.GetKeyDown(KeyAvPrev)) {
      AvatarId--;
      // Wraps around, so stepping back from 0 with GetTotal of 5 selects avatar 4.
      if (AvatarId < 0) {
        AvatarId = Avatars.GetTotal() - 1;
      }
      LoadAvatar();
    }
    else if (Input.GetKeyDown(KeyAvNext)) {
      AvatarId++;
      if (AvatarId >= Avatars.GetTotal()) {
        AvatarId = 0;
      }
      LoadAvatar();
    }
    else if (Input.GetKeyDown(KeyTimeRewind)) {
      // Steps back three seconds but never below zero, so a time of 1.5 becomes 0.
      Dir.time = System.Math.Max(Dir.time - 3, 0);
    }
    else if (Input.GetKeyDown(KeyTimeForward)) {
      Dir.time = System.Math.Min(Dir.time + 3, Dir.duration);
    }
    else if (Input.GetKeyDown(KeyGame)) {
      if (GameFullscreen) {
        CamGame.rect = GameRect;
      } else {
        // Normalized viewport rectangle covering the whole screen.
        CamGame.rect = new Rect(0, 0, 1, 1);
      }
      GameFullscreen = !GameFullscreen;
    }
    else if (Input.GetKeyDown(KeyRagdoll)) {
      EventManager.FireKnockout();
    }
  }

  private void LoadAvatar() {
    // delete old model
    if (SptAvatar.childCount > 0) {
      // Only the first child is removed, which is the previously loaded model when the spawn point
      // holds nothing else.
      Destroy(SptAvatar.GetChild(0).gameObject);
    }

    // copy new model
    var root = Instantiate(Avatars.GetRscModel(AvatarId), SptAvatar.position, SptAvatar.rotation * Quaternion.Euler(0, 90, 0), SptAvatar);
  
    // strip player ability
    Destroy(root.GetComponent<Player>());
    Destroy(root.GetComponent<PhotonView>());
    // Clearing the controller stops the Animator's own state machine from playing alongside the
    // timeline.
    root.GetComponent<Animator>().runtimeAnimatorController = null;
    var rb = root.AddComponent<Rigidbody>();
    root.AddComponent<CapsuleCollider>();
    root.AddComponent<PlayerAudio>();
    // Gives the model receivers for the animation event names its clips call.
    root.AddComponent<DebugAnimEvents>();
    // Kinematic so that physics does not move the model while the timeline animates it.
    rb.isKinematic = true;

    // link timeline to model
    var bindings = Dir.playableAsset.outputs;
    var i = 0;
    foreach (var output in bindings) {
      // Only the first output of the playable asset is rebound to the new model; the other outputs
      // are left as they are.
      if (i == 0) {
        Dir.SetGenericBinding(output.sourceObject, root);
      }
      i++;
    }
    Dir.time = 0;
    Dir.Play();
  }
}
