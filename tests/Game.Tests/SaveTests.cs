/*
 * Checks that saved data lasts across app runs. Restart stands for a fresh run on the same
 * persistent folder by resetting the engine and the static state. The FlagModel and UserData
 * values are read back after a restart. XPlayerPrefs is tested for writing typed values, deleting
 * them, checking its file against changes, falling back to a backup kept in PlayerPrefs and saving
 * on pause, focus loss and quit. The last test covers the ReaderWriterLockSlim helpers.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using com.norriria.gameworks;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    // A new app run on the same persistent folder.
    static void Restart() { EngineHost.Reset(); GameScene.ResetStatics(); }

    [Fact]
    public void FlagsAndProgressSurviveRestartAndAllDeleteClears()
    {
        FlagModel.SetFlag(FlagModel.Key.GetItemShovel1, true);
        FlagModel.SetFlag(FlagModel.Key.GameClear, true);
        // The flag is set and then cleared, so what lasts through the restart is the later false.
        FlagModel.SetFlag(FlagModel.Key.GameClear, false);
        UserData.SetFlag("TutorialFinish");
        UserData.SetItemNumber(2, 7);
        Restart();
        Assert.True(FlagModel.GetFlag(FlagModel.Key.GetItemShovel1));
        Assert.False(FlagModel.GetFlag(FlagModel.Key.GameClear));
        Assert.True(UserData.GetFlag("TutorialFinish"));
        Assert.Equal(7, UserData.GetItemNumber(2));
        // AllDelete clears flags at once, and the clear still holds after the next restart.
        FlagModel.AllDelete();
        Assert.False(FlagModel.GetFlag(FlagModel.Key.GetItemShovel1));
        Restart();
        Assert.False(FlagModel.GetFlag(FlagModel.Key.GetItemShovel1));
    }

    [Fact]
    public void XPlayerPrefsWritesTypedValuesAndReadsThemBack()
    {
        XPlayerPrefs.SetInt("score", 7);
        XPlayerPrefs.SetFloat("speed", 1.5f);
        XPlayerPrefs.SetBool("sound", true);
        XPlayerPrefs.SetString("name", "hana");
        XPlayerPrefs.SetVector2("v2", new Vector2(1, 2));
        XPlayerPrefs.SetVector3("v3", new Vector3(1, 2, 3));
        // Save writes the values to the file that the restart then reads back.
        XPlayerPrefs.Save();
        Restart();
        Assert.Equal(7, XPlayerPrefs.GetInt("Score"));
        Assert.Equal(1.5f, XPlayerPrefs.GetFloat("speed"));
        Assert.True(XPlayerPrefs.HasKey("sound"));
        Assert.Equal("hana", XPlayerPrefs.GetString("name"));
        Assert.Equal(new Vector2(1, 2), XPlayerPrefs.GetVector2("v2"));
        Assert.Equal(new Vector3(1, 2, 3), XPlayerPrefs.GetVector3("v3"));
        XPlayerPrefs.Save();
        XPlayerPrefs.DeleteKey("name");
        XPlayerPrefs.Save();
        Restart();
        Assert.False(XPlayerPrefs.HasKey("name"));
        XPlayerPrefs.Save();
        // DeleteAll followed by a restart leaves no keys behind.
        XPlayerPrefs.DeleteAll();
        Restart();
        Assert.False(XPlayerPrefs.HasKey("score"));
    }

    [Fact]
    public void XPlayerPrefsCrcRefusesChangedFileAndBackupSteppingIn()
    {
        XPlayerPrefs.SetInt("score", 7);
        XPlayerPrefs.Save();
        string file = Path.Combine(PersistentDir, "xplayerprefs.sav");
        byte[] changed = File.ReadAllBytes(file);
        // Latin-1 maps each byte to one char, so the string index is the byte index;
        // IndexOf(":7}") + 1 points at the '7', which becomes '8'.
        changed[Encoding.Latin1.GetString(changed).IndexOf(":7}") + 1] = (byte)'8';
        File.WriteAllBytes(file, changed);
        Restart();
        // The check refuses the changed file and the load falls back to the backup copy.
        Assert.Equal(7, XPlayerPrefs.GetInt("score"));     // file refused, the backup read
        File.WriteAllBytes(file, changed);
        // Overwrites the backup in PlayerPrefs with the same changed bytes, so neither source
        // passes and the default 0 comes back.
        PlayerPrefs.SetString("xplayerprefs.sav_bkdata", Convert.ToBase64String(changed));
        Restart();
        Assert.Equal(0, XPlayerPrefs.GetInt("score"));     // both refused
    }

    [Fact]
    public void SaveModelIsLoadedAfterAGoodOrMissingFile()
    {
        XPlayerPrefs.SetInt("score", 7);
        XPlayerPrefs.Save();
        // Loading from an existing file and from a file that does not exist both leave the model
        // loaded.
        foreach (string name in new[] { "xplayerprefs.sav", "none.sav" })
        {
            var model = new XPlayerPrefsSaveModel();
            model.LoadFromData(PersistentDir, name);
            Assert.True(model.IsLoaded);
        }
    }

    [Fact]
    public void AppListenerSavesOnPauseAndQuit()
    {
        string file = Path.Combine(PersistentDir, "xplayerprefs.sav");
        XPlayerPrefs.SetInt("a", 1);
        // Pause followed by focus loss writes the file before any restart.
        EngineHost.Pause(true);
        EngineHost.Focus(false);
        Assert.True(File.Exists(file));
        EngineHost.Pause(false);
        EngineHost.Focus(true);
        XPlayerPrefs.SetInt("a", 2);
        EngineHost.Focus(false);   // Android takes the focus away before it pauses
        EngineHost.Pause(true);
        Restart();
        Assert.Equal(2, XPlayerPrefs.GetInt("a"));
        XPlayerPrefs.SetInt("a", 3);
        // Quitting saves the last value, 3, which the next run reads.
        EngineHost.Quit();
        Restart();
        Assert.Equal(3, XPlayerPrefs.GetInt("a"));
    }

    [Fact]
    public void LockHelpersReturnAndReleaseOnThrow()
    {
        var rw = new ReaderWriterLockSlim();
        // The read-lock helper returns what its delegate returns.
        Assert.Equal(3, rw.PerformUsingReadLock(() => 3));
        Assert.Throws<InvalidOperationException>(() => rw.PerformUsingWriteLock(() => throw new InvalidOperationException()));
        // The write lock is released even though the delegate threw.
        Assert.False(rw.IsWriteLockHeld);
        rw.PerformUsingUpgradeableReadLock(() => rw.PerformUsingWriteLock(() => { }));
        // A write lock taken inside an upgradeable read lock is released along with it, leaving no
        // upgrade held.
        Assert.Equal(0, rw.RecursiveUpgradeCount);
    }
}
