/*
 * Drives a black sprite used as a fade overlay. Awake stores the object, renderer and component in
 * statics and hides the object, so the static calls work only after that Awake has run. ToBlack
 * fades alpha up over 14 frames, runs a callback and leaves the overlay shown. FromBlack holds
 * full black for three frames, fades down and hides it. DirectBlack snaps to black, and
 * ForceDisable stops both fades and hides at once. isBlackOuting is true from a fade-out or
 * DirectBlack until a fade-in finishes or ForceDisable runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BlackOutController:MonoBehaviour{
    static GameObject GO;
    static SpriteRenderer SR;
    static BlackOutController blackOutController;

    static Coroutine blackOutCoroutine=null;

    const float fadeFrameCount = 14.0f;

    public static bool isBlackOuting;

    void Awake()
    {
        GO = this.gameObject;
        SR = GetComponent<SpriteRenderer>();
        blackOutController = GetComponent<BlackOutController>();
        GO.SetActive(false);
    }

    static Coroutine blackInCoroutine = null;

    public static void ToBlack(Action finishAction)
    {
        SR.color = new Color(0, 0, 0, 0);
        GO.SetActive(true);
        blackOutCoroutine = blackOutController.StartCoroutine(
            blackOutController.BlackOutCoroutine(finishAction)
        );
    }

    IEnumerator BlackOutCoroutine(Action finishAction)
    {   
        isBlackOuting = true;
        // Alpha runs 1/14, 2/14 … 14/14, so the last frame before the callback is fully opaque.
        for (float i = 1; i <= fadeFrameCount; i++)
        {
            SR.color = new Color(0, 0, 0, i / fadeFrameCount);
            yield return null;
        }
        finishAction();
    }

    public static void DirectBlack()
    {   
        SR.color=new Color(0,0,0,1);
        GO.SetActive(true);
        isBlackOuting = true;

    }

    public static void FromBlack()
    {
        SR.color = new Color(0, 0, 0, 1);
        GO.SetActive(true);
        blackInCoroutine = blackOutController.StartCoroutine(
            blackOutController.BlackInCoroutine()
        );
    }

    IEnumerator BlackInCoroutine()
    {   
        yield return null;
        yield return null;
        yield return null;
        // i is an int but fadeFrameCount is a float, so 1 - i / fadeFrameCount divides as floats:
        // 13/14, 12/14 … 0.
        for (int i = 1; i <= fadeFrameCount; i++)
        {
            SR.color = new Color(0, 0, 0, 1 - i / fadeFrameCount);
            yield return null;
        }
        isBlackOuting = false;
        GO.SetActive(false);
    }

    public static void ForceDisable()
    {   
        if (blackOutCoroutine != null)
        {
            blackOutController.StopCoroutine(blackOutCoroutine);
        }
        if (blackInCoroutine != null)
        {
            blackOutController.StopCoroutine(blackInCoroutine);
        }
        isBlackOuting = false;
        GO.SetActive(false);
    }
}
