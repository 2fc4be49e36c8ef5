/*
 * Tracks the results of Android runtime permission requests in static flags. Request records which
 * permission was asked and passes it to NoodlePermissionGranter, whose callback Result handles
 * while this component is enabled. Result sets Camera or RecordAudio from the boolean, logs it and
 * fires a permit event. Results are matched to the most recent Request, so requests need to be
 * made one at a time.
 */
using Crystal;
using UnityEngine;

public class Permit : MonoBehaviour {
    /// <summary>
    /// Defaults to RECORD_AUDIO, so a callback that arrives before any Request updates RecordAudio.
    /// </summary>
    private static Permission LastRequest = Permission.RECORD_AUDIO;

    public static bool Camera, RecordAudio;

    private void Awake() {
        gameObject.AddComponent<NoodlePermissionGranter>();
    }

    void OnEnable() {
        NoodlePermissionGranter.PermissionRequestCallback += Result;
    }

    void OnDisable() {
        NoodlePermissionGranter.PermissionRequestCallback -= Result;
    }

    public static bool IsRequired() {
        return Application.platform == RuntimePlatform.Android;
    }

    public static void Request(Permission p) {
        LastRequest = p;
        NoodlePermissionGranter.GrantPermission(p);
    }

    void Result(bool granted) {
        switch (LastRequest) {
            case Permission.CAMERA:
                Camera = granted;
                break;
            case Permission.RECORD_AUDIO:
                RecordAudio = granted;
                break;
            default:
                LogWrap.LogError("Unknown permission type granted: " + LastRequest);
                break;
        }
        LogWrap.LogFormat(LogCat.Game, "Granted permission ID {0}={1}", LastRequest, granted);
        EventManager.FirePermit(new PermitEventArgs(LastRequest, granted));
    }
}
