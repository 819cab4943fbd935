using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part for the first scene and no more. Creates the boot objects,
/// gives the BlackOut prefab's placeholder the components the prefab holds, and drives frames.
/// A quit the game asks for (while the scene's objects wake, or in a frame) takes effect at the end
/// of that frame, as on the device. With these stand-ins it always is asked: WelletecRec's purchase
/// set-up runs the anti-tamper check, which refuses.
/// </summary>
public static class Program
{
    public static int Main()
    {
        new GameObject("Initializer").AddComponent<Initializer>();
        new GameObject("BootManager").AddComponent<BootManager>();
        new GameObject("WelletecRec").AddComponent<WelletecRec>();

        for (int frame = 0; frame < 600; frame++)
        {
            EngineHost.Frame();
            GameObject blackOut = GameObject.Find("BlackOut(Clone)");
            if (blackOut != null && blackOut.GetComponent<BlackOutController>() == null)
            {
                blackOut.AddComponent<SpriteRenderer>();
                blackOut.AddComponent<BlackOutController>();
            }
            if (EngineHost.QuitRequested)
            {
                Console.WriteLine("[host] the game asked to quit (scene \"" + SceneManager.GetActiveScene().name + "\"); stopping.");
                return 0;
            }
            if (SceneManager.GetActiveScene().name == "TitleScene")
            {
                // The title scene's objects: TitleManager with its sound toggle images and popup layer.
                TitleManager title = new GameObject("TitleManager").AddComponent<TitleManager>();
                title.soundON = new GameObject("soundON");
                title.soundOFF = new GameObject("soundOFF");
                title.popup = new GameObject("popup");
                EngineHost.RunFrames(2);
                Console.WriteLine("[host] title up: play count " + UserData.GetPlayCount() + ", OpenStage " + UserData.GetInt("OpenStage"));
                return 0;
            }
        }
        Console.WriteLine("[host] the title scene was not reached.");
        return 1;
    }
}
