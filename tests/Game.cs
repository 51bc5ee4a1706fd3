using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scene through Host.Start, in a save folder of the test's own; weights, when
/// given, replace every world's RNGWeight before the scene wakes, so that the encounters are known.
/// </summary>
public static class Game
{
    public static string Play(double[] weights, string folder = null)
    {
        folder = folder ?? Directory.CreateTempSubdirectory("grog").FullName;
        Host.Start(folder, () =>
        {
            GameScene.Build();
            foreach (World world in UnityEngine.Object.FindObjectsOfType<World>())
            {
                world.RNGWeight = weights;
            }
        });
        return folder;
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static readonly double[] NormalOnly = { 1001, 1001 };
    public static readonly double[] BossOnly = { 0, 1001 };
}
