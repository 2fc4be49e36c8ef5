// Stand-in for an Android permission plug-in: the device's answer (host-settable) comes back through the callback.
using System;
using UnityEngine;

public enum Permission { CAMERA, RECORD_AUDIO }

public class NoodlePermissionGranter : MonoBehaviour
{
    /// <summary>Host: the answer the device gives to every request.</summary>
    public static bool Grant = true;
    public static event Action<bool> PermissionRequestCallback;

    public static void GrantPermission(Permission p)
    {
        if (PermissionRequestCallback != null) { PermissionRequestCallback(Grant); }
    }

    internal static void HostReset() { Grant = true; }
}
