using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a machine that has loaded nothing: the engine's static state, the scripts'
/// main-thread queues and the ads config read fresh, and the log captured.
/// </summary>
public abstract class LevelTest
{
    private readonly StringWriter log = new StringWriter();

    protected LevelTest()
    {
        Engine.Reset();
        foreach (Type script in new[] { typeof(BannerAd), typeof(GameOver), typeof(InterstitialAdManager) })
        {
            ((Queue<Action>)script.GetField("executeOnMainThreadQueue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        }
        typeof(AdsHelper).GetField("adsParams", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Console.SetOut(log);
    }

    protected static AdsParams Config => AdsHelper.GetAdsParams();

    protected static LevelScene Level => LevelScene.current;

    protected string Log => log.ToString();

    protected int Count(string text)
    {
        return Log.Split(text).Length - 1;
    }
}
