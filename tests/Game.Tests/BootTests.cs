using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The boot scene's objects, as the host makes them, run through the first frame.</summary>
public class BootTests : GameTest
{
    [Fact]
    public void BootSetsUpLastingObjectsAndLoadsTitleWhileTheAntiTamperCheckAsksToQuit()
    {
        new GameObject("Initializer").AddComponent<Initializer>();
        new GameObject("BootManager").AddComponent<BootManager>();
        new GameObject("WelletecRec").AddComponent<WelletecRec>();
        // WelletecRec.Awake reaches GameworkPaymentAndroidMgr.Init, whose check always refuses.
        Assert.True(EngineHost.QuitRequested);

        EngineHost.Frame();
        Assert.True(Initializer.isInitialized);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        foreach (string n in new[] { "AdController", "VideoScript", "BlackOut(Clone)", "Sound", "WelletecRec" })
            Assert.NotNull(GameObject.Find(n));
        Assert.NotNull(GameObject.Find("AdController").GetComponent<AdController>());
        Assert.Null(Object.FindObjectOfType(typeof(BootManager)));   // removed itself once the load was asked

        // a later copy of the boot scene's Initializer removes itself and makes nothing again
        Initializer again = new GameObject("Initializer").AddComponent<Initializer>();
        EngineHost.Frame();
        Assert.True(again == null);
    }
}
