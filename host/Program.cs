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
        }
        Console.WriteLine("[host] the game did not ask to quit.");
        return 1;
    }
}
