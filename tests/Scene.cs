using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine is one global player loop: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh stand-in, and the game's statics back at their start values.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        Settings.Mode = GameMode.Normal;
        Settings.TimeServer = Ntp.Addr;
        Crystal.Loc.SetLanguage(Crystal.Language.enUS);
        TutorialMove.Autorun = false;
        DebugInput.MoveNorm = DebugInput.MoveSlow = false;
        Difficulty.Curr = Diff.Easy;
        Ntp.Start();
    }

    /// <summary>An inactive object: add its components and inspector values, then SetActive(true), as a scene loads.</summary>
    protected static GameObject Off(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        if (parent != null) { g.transform.SetParent(parent.transform, false); }
        return g;
    }

    /// <summary>Adds a component and sets its inspector values from name/value pairs.</summary>
    protected static T Add<T>(GameObject g, params object[] fields) where T : Component
    {
        T c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) { Host.Set(c, (string)fields[i], fields[i + 1]); }
        return c;
    }

    protected static bool Logged(string part)
    {
        lock (Host.Logs) { return Host.Logs.Exists(l => l.Contains(part)); }
    }
}

/// <summary>An NTP responder on loopback: answers each request with this machine's clock.</summary>
public static class Ntp
{
    public const string Addr = "127.0.0.1";
    static Thread Server;

    public static void Start()
    {
        if (Server != null) { return; }
        UdpClient udp;
        try { udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123)); }
        catch (SocketException) { return; } // taken: README's chrony answers there instead
        Server = new Thread(() =>
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                byte[] req = udp.Receive(ref from);
                var reply = new byte[48];
                reply[0] = 0x1C;
                ulong ms = (ulong)(DateTime.UtcNow - Crystal.ServerTime.NtpBase).TotalMilliseconds;
                BitConverter.GetBytes((uint)IPAddress.HostToNetworkOrder((int)(uint)(ms / 1000))).CopyTo(reply, 40);
                BitConverter.GetBytes((uint)IPAddress.HostToNetworkOrder((int)(uint)((ms % 1000) * 0x100000000UL / 1000))).CopyTo(reply, 44);
                udp.Send(reply, reply.Length, from);
            }
        }) { IsBackground = true };
        Server.Start();
    }
}
