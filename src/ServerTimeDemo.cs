/*
 * Requests server time once at start and logs times before, right after and five seconds later;
 * SetServerTime runs on the worker thread ServerTime starts.
 */
using UnityEngine;
using System.Collections;
using System;

public class ServerTimeDemo : MonoBehaviour {

    [SerializeField] private bool UseTcp;
    /// <summary>
    /// Default DateTime equals MinValue, so IsValid reports false until the callback fires.
    /// </summary>
    private DateTime SVT;

	IEnumerator Start () {
        LogTimes();
        if (UseTcp) { Crystal.ServerTime.UseTcp = true; }
        Crystal.ServerTime.Get(SetServerTime);
        LogTimes();
        yield return new WaitForSeconds(5);
        LogTimes();
    }

    private void SetServerTime(DateTime svt)
    {
        SVT = svt;
        Debug.LogFormat("ServerTime (UTC) = {0}, IsValid = {1}", SVT.ToString(), Crystal.ServerTime.IsValid(SVT));
    }

    private void LogTimes()
    {
        Debug.LogFormat("Unity Time.time = {0}, ServerTime (UTC) = {1}, IsValid = {2}", Time.time, SVT.ToString(), Crystal.ServerTime.IsValid(SVT));
    }

    // Shutdown thread on application quit
    private void OnApplicationQuit()
    {
        Debug.Log("Shutting down all server time fetch threads");
        // Sets the flag the fetch loops check, so a pending fetch returns without calling back.
        Crystal.ServerTime.Shutdown();
    }
}
