using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class: a fresh engine (no objects, time 0, no pending scene) and a fresh
/// temporary persistent-data folder for PlayerPrefs and save files.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string PersistentDir;

    protected GameTest()
    {
        PersistentDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(PersistentDir);
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", PersistentDir);
        EngineHost.Reset();
        GameScene.ResetStatics();
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
        try { Directory.Delete(PersistentDir, true); } catch (IOException) { }
    }
}
