/*
 * Keyboard debug shortcuts for play sessions. Single key presses cycle the language and the
 * simulated safe-area device, hide the UI and lock the cursor, toggle slow motion, blank the
 * player camera's world view, and advance whatever menu is showing. Held keys set the static
 * MoveNorm and MoveSlow flags, which other code reads through IsMove, but only while automation is
 * off and gameplay is active. The player camera's culling mask and background color are captured
 * in Awake so the world toggle can restore them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Crystal;

public class DebugInput : MonoBehaviour {
  [SerializeField]
  private CanvasGroup GrpMainCanvas;

  private Camera CamPlayer;
  /// <summary>
  /// Original mask, saved so ToggleWorld can restore it after setting the mask to zero.
  /// </summary>
  private int CamPlayerCull;
  private Color CamBgCol;

  [SerializeField]
  private KeyCode KeyLang = KeyCode.L;

  [SerializeField]
  private KeyCode KeyMoveNorm = KeyCode.Space;

  [SerializeField]
  private KeyCode KeyMoveSlow = KeyCode.LeftShift;

  [SerializeField]
  private KeyCode KeyNext = KeyCode.N;

  [SerializeField]
  private KeyCode KeyUi = KeyCode.U;

  [SerializeField]
  private KeyCode KeySafeArea = KeyCode.A;

  [SerializeField]
  private KeyCode KeySlowMo = KeyCode.S;

  [SerializeField]
  private KeyCode KeyWorld = KeyCode.W;

  [SerializeField]
  [Range(0.1f, 1)]
  private float SlowMoScale = 0.5f;

  /// <summary>
  /// Public and static, so other code can poll these flags without a reference to this component.
  /// </summary>
  public static bool MoveNorm;
  public static bool MoveSlow;
  
  public static bool IsMove {
    get { return MoveSlow || MoveNorm; }
  }

  private void Awake() {
    CamPlayer = GameObject.FindWithTag("PlayerCamera").GetComponent<Camera>();
    CamPlayerCull = CamPlayer.cullingMask;
    CamBgCol = CamPlayer.backgroundColor;
  }

  private void Update() {
    if (Input.GetKeyDown(KeyLang)) {
      ToggleLanguage();
    }

    if (Input.GetKeyDown(KeyUi)) {
      ToggleUi();
    }

    if (Input.GetKeyDown(KeySafeArea)) {
      ToggleSafeArea();
    }

    if(Input.GetKeyDown(KeySlowMo)) {
      ToggleSlowMo();
    }

    if (Input.GetKeyDown(KeyWorld)) {
      ToggleWorld();
    }

    // Acts on key release rather than key press.
    if (Input.GetKeyUp(KeyNext)) {
      Next();
    }

    ProcessMove();
  }

  private void ProcessMove() {
    // When automation is on or gameplay is inactive, the flags keep whatever value they last had.
    if (!DebugAutomation.IsEnabled && Settings.IsGameplay) {
      MoveNorm = Input.GetKey(KeyMoveNorm);
      MoveSlow = Input.GetKey(KeyMoveSlow);
    }
  }

  /// <summary>
  /// Performs one "next" action on the first target found, in priority order: pop a back-stack
  /// menu, press play or buy, press skip, unpause, dismiss revive, then restart after game over.
  /// Nothing happens while a video ad is showing, and a log line is written only if a target was
  /// found.
  /// </summary>
  public void Next() {
    // dont skip if showing ad
    if (!AdManager.IsVideoShowing()) {
      
      string name = null;
      if (MainCanvas.GetBackCount() > 0) {
        MainCanvas.PopBackMenu();
        name = "BackStack";
      }
      else {

        // playbuy
        var playBuy = GameObject.FindWithTag("PlayBuy");
        if (playBuy != null) {
          playBuy.GetComponent<PlayBuy>().ClkPlayBuy();
          name = playBuy.name;
        }
        else {

          // skip
          var skip = GameObject.FindWithTag("Skip");
          if (skip != null) {
            // Invokes the button's click listeners directly, as a press would.
            skip.GetComponent<Button>().onClick.Invoke();
            name = skip.name;
          }
          else {

            // pause menu
            var pauseMenu = GameObject.FindWithTag("PauseMenu");
            if (pauseMenu != null) {
              pauseMenu.GetComponent<PauseMenu>().ClkUnpause();
              name = pauseMenu.name;
            }
            else {

              // revive menu
              var reviveMenu = GameObject.FindWithTag("ReviveMenu");
              if (reviveMenu != null) {
                reviveMenu.GetComponent<ReviveMenu>().Deactivate();
                name = reviveMenu.name;
              }
              else {

                // gameover menu
                var gameoverMenu = GameObject.FindWithTag("GameOver");
                if (gameoverMenu != null) {
                  gameoverMenu.GetComponent<GameOverMenu>().ClkRestart();
                  name = gameoverMenu.name;
                }
              }
            }
          }
        }
      }

      if (!string.IsNullOrEmpty(name)) {
        LogWrap.LogFormat(LogCat.Game, "Clicked next on {0} with '{1}'", name, KeyNext);
      }
    }
  }

  private void ToggleLanguage() {
    // Cycles through the Language values in declaration order and wraps from last to first; with
    // three values, index 1 goes to 2 and index 2 goes to 0.
    var arr = (Language[])Enum.GetValues(typeof(Language));
    var index = Array.IndexOf(arr, Loc.GetLanguage());
    if (index >= arr.Length - 1) {
      index = 0;
    }
    else if (index >= 0) {
      index++;
    }
    else {
      // IndexOf returns -1 when the current language is not among the values; this is logged and
      // no language is set.
      LogWrap.LogErrorFormat("Invalid array index {0} for language {1}", index, Loc.GetLanguage());
    }
    if (index >= 0) {
      Loc.SetLanguage(arr[index]);
      LogWrap.LogFormat(LogCat.Game, "Switched to language {0} with debug key '{1}'", arr[index], KeyLang);
    }
  }

  private void ToggleUi() {
    // Alpha flips between 1 and 0, and any other value, such as 0.5, becomes 1.
    GrpMainCanvas.alpha = GrpMainCanvas.alpha == 1 ? 0 : 1;
    // A visible UI frees and shows the cursor, and a hidden UI locks and hides it.
    Cursor.lockState = GrpMainCanvas.alpha == 1 ? CursorLockMode.None : CursorLockMode.Locked;
    Cursor.visible = GrpMainCanvas.alpha == 1 ? true : false;
    LogWrap.LogFormat(LogCat.Game, "Toggled GUI and cursor with '{0}'", KeyUi);
  }

  private void ToggleSafeArea() {
    // Same wrap-around cycle as ToggleLanguage, over the simulated device values.
    var arr = (SafeArea.SimDevice[])Enum.GetValues(typeof(SafeArea.SimDevice));
    var index = Array.IndexOf(arr, SafeArea.Sim);
    if (index >= arr.Length - 1) {
      index = 0;
    }
    else if (index >= 0) {
      index++;
    }
    else {
      LogWrap.LogErrorFormat("Invalid array index {0} for sim device {1}", index, SafeArea.Sim);
    }
    if (index >= 0) {
      SafeArea.Sim= arr[index];
      LogWrap.LogFormat(LogCat.Game, "Switched to sim device {0} with debug key '{1}'", arr[index], KeySafeArea);
    }
  }

  private void ToggleSlowMo() {
    float oldValue = TimeScale.Get();
    // Only a scale of exactly 1 drops to SlowMoScale; any other scale returns to 1.
    float newValue = TimeScale.Get() == 1 ? SlowMoScale : 1;
    TimeScale.Set(newValue);
    EventManager.FireTimeScale(new TimeScaleEventArgs(oldValue, newValue));
    LogWrap.LogFormat(LogCat.Game, "Toggled slow mo with '{0}'", KeySlowMo);
  }

  private void ToggleWorld() {
    // Does nothing while the player camera is inactive.
    if (CamPlayer.isActiveAndEnabled) {
      // A zero culling mask marks the blanked state; leaving it restores the mask, clear flags and
      // color captured in Awake.
      if (CamPlayer.cullingMask == 0) {
        CamPlayer.cullingMask = CamPlayerCull;
        CamPlayer.clearFlags = CameraClearFlags.Skybox;
        CamPlayer.backgroundColor = CamBgCol;
      }
      else {
        CamPlayer.cullingMask = 0;
        // A solid clear color replaces the skybox while nothing is culled in.
        CamPlayer.clearFlags = CameraClearFlags.SolidColor;
        CamPlayer.backgroundColor = new Color32(0x3a, 0x9e, 0x00, 0x00);
      }
    }
  }
}
