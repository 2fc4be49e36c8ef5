using System;
using UnityEngine;
using Xunit;
public class SmokeTests : SceneTest
{
    [Fact]
    public void StartFetchesServerTime()
    {
        new GameObject("GM").AddComponent<GameManager>();
        for (int i = 0; i < 50 && !Settings.IsServerTime(); i++) { System.Threading.Thread.Sleep(20); }
        Assert.True(Settings.IsServerTime());
        Assert.True(Math.Abs((Settings.StartupTime - DateTime.UtcNow).TotalSeconds) < 2);
    }
}
